using System.Collections.Generic;

/// <summary>
/// The strings that the parser and the site parsers ask for by id
/// </summary>
internal static class StringDecoder
{
    private static readonly Dictionary<int, string> strings = new Dictionary<int, string>
    {
        { -840774552, "ParserThread" },
        { -840776006, "Length: " },
    };

    internal static string DecodeString(int id)
    {
        return strings[id];
    }
}
