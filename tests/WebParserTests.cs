/*
 * Tests WebParser's text, XML and duration helpers on a short anchor string and a temporary XML
 * file. Each test checks both the return value and what the helper writes to its out or ref
 * argument.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using WebProcessor;
using Xunit;

public class WebParserTests
{
    private const string Doc = "<a id=\"5\">Clip</a>";

    [Fact]
    public void GetHtmlElementReadsBetweenStartAndEnd()
    {
        string element;
        // The markers themselves are left out, so the text between ">" and the next "<" is Clip.
        Assert.True(WebParser.getHtmlElement(Doc, ">", "<", out element));
        Assert.Equal("Clip", element);
        // A null start reads from the beginning, so the element runs up to the first ">".
        Assert.True(WebParser.getHtmlElement(Doc, null, ">", out element));
        Assert.Equal("<a id=\"5\"", element);
        Assert.True(WebParser.getHtmlElement(Doc, "</", null, out element));
        Assert.Equal("a>", element);
        Assert.False(WebParser.getHtmlElement(Doc, "<b>", "<", out element));
        Assert.False(WebParser.getHtmlElement(Doc, ">", "<b>", out element));
    }

    [Fact]
    public void GetHtmlElementGivesEndPositionAndAddsPos()
    {
        string element = null;
        int position = 0;
        Assert.True(WebParser.getHtmlElement(Doc, ">", "<", ref element, ref position));
        // position is the index of the end marker: the "<" after Clip is character 14.
        Assert.Equal(("Clip", 14), (element, position));
        // The extra 2 takes two more characters past that index: 14 + 2 = 16, so the text is
        // Clip</.
        Assert.True(WebParser.getHtmlElement(Doc, ">", "<", 2, ref element, ref position));
        Assert.Equal("Clip</", element);
        Assert.True(WebParser.getHtmlElement(Doc, null, "C", 1, ref element));
        // With a null start and 1 added, the text ends one past the C at index 10, giving the
        // first 11 characters.
        Assert.Equal("<a id=\"5\">C", element);
    }

    [Fact]
    public void IsExpressionExistFindsTheWholeExpression()
    {
        bool exists = false;
        Assert.True(WebParser.isExpressionExist(Doc, "id=\"5\"", ref exists));
        Assert.True(exists);
        // The ref flag is written on a miss too, so a false return leaves exists false.
        Assert.False(WebParser.isExpressionExist(Doc, "id=\"6\"", ref exists));
        Assert.False(exists);
    }

    [Fact]
    public void ParseXmlReadsAttributesAndValues()
    {
        string xml = Path.GetTempFileName();
        File.WriteAllText(xml, "<media><video id=\"7\" title=\"Clip\"/><size>16</size><size>24</size></media>");

        Hashtable values = new Hashtable();
        Assert.True(WebParser.parseXML(xml, "video", new List<string> { "id", "title" }, ref values));
        Assert.Equal("Clip", values["title"]);
        values = new Hashtable();
        // Every listed attribute must be present; width is missing, so the call fails.
        Assert.False(WebParser.parseXML(xml, "video", new List<string> { "id", "width" }, ref values));
        values = new Hashtable();
        Assert.False(WebParser.parseXML(xml, "size", new List<string> { "id" }, ref values));

        values = null;
        // values goes in as null and comes back filled, so the method creates the Hashtable; only
        // the first size, 16, is read.
        Assert.True(WebParser.parseXmlValues(xml, new List<string> { "size" }, ref values));
        Assert.Equal("16", values["size"]);
        values = null;
        Assert.False(WebParser.parseXmlValues(xml, new List<string> { "duration" }, ref values));

        values = null;
        // The index list picks the second size element, while index 2 is past the two that exist.
        Assert.True(WebParser.parseXmlValues(xml, new List<string> { "size" }, new List<int> { 1 }, ref values));
        Assert.Equal("24", values["size"]);
        values = null;
        Assert.False(WebParser.parseXmlValues(xml, new List<string> { "size" }, new List<int> { 2 }, ref values));
        File.Delete(xml);
    }

    [Theory]
    [InlineData("125 Duration", true, "125")]
    [InlineData("2PT0H 5PT0M", true, "125")]
    [InlineData("soon", false, "soon")]
    public void ParseSecReadsSeconds(string duration, bool read, string seconds)
    {
        // When read, the string is replaced by the seconds; otherwise, as with soon, it is left as
        // it was.
        Assert.Equal(read, WebParser.parseSec(ref duration));
        Assert.Equal(seconds, duration);
    }

    [Theory]
    [InlineData("PT0:02:05", 125)]
    [InlineData("1:02:03", 3723)]
    [InlineData("90", 90)]
    [InlineData("PT4M13S", 253)]
    [InlineData("125 Duration", 125)]
    public void TotalSecondsReadsDurations(string duration, long seconds)
    {
        // PT0:02:05 is 2*60+5 = 125, 1:02:03 is 3600+120+3 = 3723 and PT4M13S is 4*60+13 = 253.
        Assert.Equal(seconds, WebParser.totalSeconds(duration));
    }
}
