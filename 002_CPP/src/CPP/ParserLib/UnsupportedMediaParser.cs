sealed class UnsupportedMediaParser : IMediaExtractor
{
    public UnsupportedMediaParser():base()
    {
    }
}
