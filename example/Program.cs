/*
 * Parses the page address given as the first argument, optionally with a proxy and a ping host,
 * polls the parser every 100 ms until it reports STOPED, then prints its error and any media
 * details and quality entries.
 */
using System;
using System.Threading;
using CommonLib;
using ParserLib;

// Example: dotnet run --project example -- <page address> [proxy address] [host to ping]
public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 2)
            Constants.PING_HOST = args[2];

        Parser parser = new Parser();
        if (args.Length > 1)
            parser.setProxyAddress(args[1]);
        // With no arguments, args[0] throws IndexOutOfRangeException.
        parser.parse(args[0]);
        while (parser.getParserState() != ParserState.STOPED)
            Thread.Sleep(100);

        // Printed unconditionally, before the null check on the media info.
        Console.WriteLine("Error: " + parser.getError());
        MediaInfo info = parser.getMediaInfo();
        if (info == null)
            return;
        Console.WriteLine("Title: " + info.Title);
        Console.WriteLine("Duration: " + info.Duration + " s");
        Console.WriteLine("Thumbnail: " + info.ThumbUrl);
        Console.WriteLine("Redirect: " + info.RedirectUrl);
        foreach (QualityInfo quality in info.QualityInfos)
            Console.WriteLine(quality.MediaUrl + " " + quality.ContainetType + " " + quality.QualityType + " " + quality.FileSize + " bytes");
    }
}
