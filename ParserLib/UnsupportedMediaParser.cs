/*
 * Always throws HostNotSupportedException; FallbackMediaParser calls it when BasicMediaParser
 * finds no media.
 */
using CommonLib;

sealed class UnsupportedMediaParser : IMediaExtractor
{
    public UnsupportedMediaParser():base()
    {
    }

    public void Extract(ref MediaInfo info)
    {
        throw new HostNotSupportedException();
    }
}
