sealed class ChannelMediaParser : IMediaExtractor
{
    public ChannelMediaParser() : base() { }
}
