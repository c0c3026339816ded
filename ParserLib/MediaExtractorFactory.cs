/*
 * Maps the host part of a page address to a new IMediaExtractor. It uses a host-to-index table
 * that is built on the first call and kept in NameIndex.indexes for later calls. Hosts missing
 * from the table get FallbackMediaParser.
 */
using System;
using System.Collections.Generic;

internal sealed class NameIndex
{
    internal static Dictionary<string, int> indexes;
}

/// <summary>
/// Chooses the parser for the host of a page address
/// </summary>
internal static class MediaExtractorFactory
{
    internal static IMediaExtractor getSimpleParser(string url)
    {
        if (NameIndex.indexes == null)
        {
            Dictionary<string, int> indexes = new Dictionary<string, int>();
            indexes.Add("directlink.example", 0);
            indexes.Add("encryptedurl.example", 1);
            indexes.Add("formatlist.example", 2);
            indexes.Add("probing.example", 3);
            indexes.Add("segmented.example", 4);
            indexes.Add("thumbnaillookup.example", 5);
            indexes.Add("titlefallback.example", 6);
            indexes.Add("channel.example", 7);
            NameIndex.indexes = indexes;
        }

        int index;
        if (!NameIndex.indexes.TryGetValue(new Uri(url).Host, out index))
            return new FallbackMediaParser();

        switch (index)
        {
            case 0: return new DirectLinkMediaParser();
            case 1: return new EncryptedUrlMediaParser();
            case 2: return new FormatListMediaParser();
            case 3: return new ProbingMediaParser();
            case 4: return new SegmentedMediaParser();
            case 5: return new ThumbnailLookupMediaParser();
            case 6: return new TitleFallbackMediaParser();
            // Any index other than 0 to 6, which in the table means only 7, gives
            // ChannelMediaParser.
            default: return new ChannelMediaParser();
        }
    }
}
