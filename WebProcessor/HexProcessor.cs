using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace WebProcessor
{
    /// <summary>
    /// Text escaped as hex bytes
    /// </summary>
    public class HexProcessor
    {
        /// <summary>
        /// Turns \xNN escapes (UTF-8 bytes in hex) back into text, other characters kept
        /// </summary>
        public static bool fromUTF8toString(string source, out string result)
        {
            result = source;
            // For null or empty input, result is the input itself and the method returns false.
            if (string.IsNullOrEmpty(source))
            {
                return false;
            }

            // A whole run of escapes is decoded at once so that multi-byte characters stay
            // together. For example, \xc3\xa9 becomes é, which decoding one byte at a time would
            // not produce.
            result = Regex.Replace(source, @"(\\x[0-9a-fA-F]{2})+", m => Encoding.UTF8.GetString(
                m.Value.Split(new string[] { "\\x" }, StringSplitOptions.RemoveEmptyEntries).Select(hex => Convert.ToByte(hex, 16)).ToArray()));
            return true;
        }
    }
}
