/*
 * Maps fixed integer ids to the literal strings, URL patterns, regular expressions and format
 * templates that the parsers look up, grouped by the comments inside the table.
 */
using System.Collections.Generic;

/// <summary>
/// The strings that the parser and the site parsers ask for by id
/// </summary>
internal static class StringDecoder
{
    /// <summary>
    /// Built once, when the class is first used. The collection initializer calls Add, so a
    /// repeated id would throw there and leave the whole class unusable. The same text under two
    /// ids, such as "&amp;", is allowed.
    /// </summary>
    private static readonly Dictionary<int, string> strings = new Dictionary<int, string>
    {
        { -840774552, "ParserThread" },
        { -840776006, "Length: " },
        // FormatListMediaParser
        { -840776435, @"watch/\d+\.html" },
        { -840776337, "http://" },
        { -840773993, "/" },
        { -840776558, "loginForm" },
        { -840776458, "Please log in" },
        { -840776493, @"""video_id"":""(\w+)""" },
        { -840776651, "video_id=" },
        { -840776665, "&" },
        { -840776658, @"""thumbnail_url"":""(.*?)""" },
        { -840773972, @"\/" },
        { -840776699, "thumbnail_url=" },
        { -840776586, "%2F" },
        { -840776581, "^(http://[^/]+)/" },
        { -840776593, @"""title"":""(.*?)""" },
        { -840776633, "title=" },
        { -840776259, "{0}/videos/{1}.flv" },
        { -840776239, "{0}/videos/{1}.mp4" },
        { -840776253, "{0}/videos/{1}_low.flv" },
        { -840776391, "{0}/videos/{1}_mid.flv" },
        { -840776425, "{0}/videos/{1}_hd.flv" },
        { -840776277, @"""hash"":""(\w+)""" },
        { -840776307, "cdn" },
        { -840776196, "secure" },
        { -840776221, ".mp4" },
        // ThumbnailLookupMediaParser and TitleFallbackMediaParser
        { -840773890, "<title>" },
        { -840773908, "</title>" },
        { -840776097, " - Thumbnail Lookup</title>" },
        { -840776118, "<div class=\"thumb\">" },
        { -840775766, "</div>" },
        { -840775805, "<img src=\"" },
        { -840774250, "\"" },
        { -840774674, "file=" },
        { -840776076, "&" },
        { -840774114, "LOW" },
        { -840775953, " | Title Fallback</title>" },
        { -840775975, "<span class=\"duration\">" },
        { -840776147, "</span>" },
        { -840776168, "image=" },
        { -840776072, "_small" },
        { -840776088, "_large" },
    };

    internal static string DecodeString(int id)
    {
        // The indexer throws KeyNotFoundException for an id that is not in the table rather than
        // returning null, so every id a caller passes must be listed above.
        return strings[id];
    }
}
