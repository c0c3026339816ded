sealed class FallbackMediaParser : IMediaExtractor
{
    public FallbackMediaParser() : base() { }
}
