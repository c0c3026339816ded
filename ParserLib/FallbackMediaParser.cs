/*
 * Runs BasicMediaParser first; if that yields no quality entries, runs UnsupportedMediaParser,
 * which throws HostNotSupportedException.
 */
using CommonLib;

sealed class FallbackMediaParser : IMediaExtractor
{
    public FallbackMediaParser() : base() { }

    public void Extract(ref MediaInfo info)
    {
        new BasicMediaParser().Extract(ref info);
        if (info.QualityInfos.Count == 0)
            new UnsupportedMediaParser().Extract(ref info);
    }
}
