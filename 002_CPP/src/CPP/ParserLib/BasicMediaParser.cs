sealed class BasicMediaParser : IMediaExtractor
{
    public BasicMediaParser() : base() { }
}
