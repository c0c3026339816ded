using System.Collections.Generic;

internal sealed class NameIndex
{
    internal static Dictionary<string, int> indexes;
}
