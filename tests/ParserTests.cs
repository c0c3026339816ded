/*
 * Runs the Parser end to end against the local SiteProxy, with one test per sample site, and
 * checks the reported title, duration, thumbnail and qualities. Other tests check the error codes
 * for missing, empty, unreachable and slow input. SitesFixture starts the proxy once, and Parse
 * sets the proxy address, applies optional settings, calls parse and polls until the parser
 * reports STOPED. The tests that change the shared static Constants put them back in finally
 * blocks.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CommonLib;
using ParserLib;
using Xunit;

public class SitesFixture
{
    /// <summary>
    /// Port 0 lets the system pick a free port, and Address reads the one actually bound, so runs
    /// never clash over a fixed port.
    /// </summary>
    public readonly SiteProxy Sites = new SiteProxy(0);

    public SitesFixture()
    {
        // Loopback always answers, so the connection check passes without an outside network.
        // UnreachablePingHostIsNoInternetConnection shows that an unreachable host here gives
        // INTERNET_CONNECTION_ERR.
        Constants.PING_HOST = "127.0.0.1";
    }

    // as a caller does: the settings, parse, then wait until the parser stops
    public Parser Parse(string url, Action<Parser> settings = null)
    {
        Parser parser = new Parser();
        // Set before the settings action runs, so that action can still replace the proxy, as the
        // timeout test does.
        parser.setProxyAddress(Sites.Address);
        if (settings != null)
            settings(parser);
        parser.parse(url);
        WaitUntilStopped(parser);
        return parser;
    }

    public static void WaitUntilStopped(Parser parser)
    {
        // Polls every 10 ms with no limit: a parser that never reaches STOPED hangs the test
        // instead of failing it.
        while (parser.getParserState() != ParserState.STOPED)
            Thread.Sleep(10);
    }
}

// Constants is shared: the parser tests run one at a time
[CollectionDefinition("Parser")]
public class ParserCollection : ICollectionFixture<SitesFixture>
{
}

/// <summary>
/// Puts the class in the Parser collection, so xUnit hands every instance the one shared
/// SitesFixture through the constructor.
/// </summary>
[Collection("Parser")]
public class ParserTests
{
    private readonly SitesFixture sites;

    public ParserTests(SitesFixture sites)
    {
        this.sites = sites;
    }

    [Fact]
    public void ProbingPageGivesItsMedia()
    {
        // The login set here is expected back in info.Login.Login.
        Parser parser = sites.Parse("http://probing.example/video.html", p => { p.setLoign("user"); p.setPassword("secret"); });

        MediaInfo info = parser.getMediaInfo();
        Assert.Equal(CommonLib.Error.OK, parser.getError());
        Assert.Equal("Probing sample", info.Title);
        Assert.Equal(125, info.Duration);
        Assert.Equal("http://probing.example/2vid/jpg/4521.jpg", info.ThumbUrl);
        Assert.Equal("user", info.Login.Login);
        QualityInfo quality = Assert.Single(info.QualityInfos);
        Assert.Equal("http://probing.example/media/clip.mp4", quality.MediaUrl);
        Assert.Equal(ContainerType.MP4, quality.ContainetType);
        Assert.Equal(16, quality.FileSize);
    }

    [Fact]
    public void DirectLinkPageGivesThreeQualities()
    {
        MediaInfo info = sites.Parse("http://directlink.example/video.html").getMediaInfo();

        Assert.Equal("Direct link sample", info.Title);
        Assert.Equal("http://directlink.example/thumb.jpg", info.ThumbUrl);
        // Assert.Collection checks both the count and the order: HD, then LOW, then MID, each with
        // its URL, container, quality name and size.
        Assert.Collection(info.QualityInfos,
            q => Assert.Equal(("http://directlink.example/media/hd.mp4", ContainerType.MP4, "HD", 32), (q.MediaUrl, q.ContainetType, q.QualityType, q.FileSize)),
            q => Assert.Equal(("http://directlink.example/media/low.flv", ContainerType.FLV, "LOW", 8), (q.MediaUrl, q.ContainetType, q.QualityType, q.FileSize)),
            q => Assert.Equal(("http://directlink.example/media/mid.mp4", ContainerType.MP4, "MID", 16), (q.MediaUrl, q.ContainetType, q.QualityType, q.FileSize)));
    }

    [Fact]
    public void DirectLinkPageWithoutOgTitleTakesTheTitleTag()
    {
        Parser parser = sites.Parse("http://directlink.example/plain.html");

        Assert.Equal(CommonLib.Error.OK, parser.getError());
        Assert.Equal("Plain title sample", parser.getMediaInfo().Title);
    }

    [Fact]
    public void EncryptedUrlPageGivesTheDecryptedAddress()
    {
        MediaInfo info = sites.Parse("http://encryptedurl.example/video.html").getMediaInfo();

        Assert.Equal("Encrypted sample", info.Title);
        // 3723 seconds is 1 hour, 2 minutes and 3 seconds.
        Assert.Equal(3723, info.Duration);
        Assert.Equal("http://encryptedurl.example/thumb.jpg", info.ThumbUrl);
        QualityInfo q = Assert.Single(info.QualityInfos);
        Assert.Equal(("http://encryptedurl.example/media/clip.mp4", ContainerType.MP4, 20), (q.MediaUrl, q.ContainetType, q.FileSize));
    }

    [Fact]
    public void SegmentedPageGivesTheAddressWithItsHash()
    {
        MediaInfo info = sites.Parse("http://segmented.example/video.html").getMediaInfo();

        Assert.Equal("Segmented sample", info.Title);
        Assert.Equal(125, info.Duration);
        Assert.Equal("http://segmented.example/thumb.jpg", info.ThumbUrl);
        QualityInfo q = Assert.Single(info.QualityInfos);
        Assert.Equal(("http://segmented.example/media/clip.mp4?id=7&hash=a9f3", 12), (q.MediaUrl, q.FileSize));
    }

    [Fact]
    public void FormatListPageWithServedVideoGivesFiveFormats()
    {
        MediaInfo info = sites.Parse("http://formatlist.example/watch/101.html?from=list").getMediaInfo();

        Assert.Equal("Caf\u00e9 concert", info.Title);
        Assert.Equal("http://cdn.formatlist.example/thumbs/a1b2c3.jpg", info.ThumbUrl);
        string videos = "http://cdn.formatlist.example/videos/a1b2c3";
        // Compared in order. The five addresses follow the five "{0}/videos/{1}" templates of
        // StringDecoder in their listed order, with the cdn host and a1b2c3 filled in.
        Assert.Equal(new[] { (videos + ".flv", ContainerType.FLV), (videos + ".mp4", ContainerType.MP4), (videos + "_low.flv", ContainerType.FLV), (videos + "_mid.flv", ContainerType.FLV), (videos + "_hd.flv", ContainerType.FLV) },
            info.QualityInfos.ConvertAll(q => (q.MediaUrl, q.ContainetType)));
    }

    [Fact]
    public void FormatListPageWithoutServedVideoGivesTheHashedAddress()
    {
        MediaInfo info = sites.Parse("http://formatlist.example/watch/102.html").getMediaInfo();

        Assert.Equal("Second clip", info.Title);
        Assert.Equal("http://cdn.formatlist.example/thumbs/zz9.jpg", info.ThumbUrl);
        QualityInfo q = Assert.Single(info.QualityInfos);
        // The single address is expected on the secure host rather than cdn, ending in .mp4.
        Assert.Equal(("http://secure.formatlist.example/zz9f00d.mp4", ContainerType.MP4), (q.MediaUrl, q.ContainetType));
    }

    [Fact]
    public void ThumbnailLookupPageGivesItsMedia()
    {
        MediaInfo info = sites.Parse("http://thumbnaillookup.example/video.html").getMediaInfo();

        Assert.Equal("Lookup sample", info.Title);
        Assert.Equal("http://thumbnaillookup.example/thumb.jpg", info.ThumbUrl);
        QualityInfo q = Assert.Single(info.QualityInfos);
        Assert.Equal(("http://thumbnaillookup.example/media/clip.mp4", ContainerType.MP4, "LOW", 10), (q.MediaUrl, q.ContainetType, q.QualityType, q.FileSize));
    }

    [Fact]
    public void TitleFallbackPageGivesItsMedia()
    {
        MediaInfo info = sites.Parse("http://titlefallback.example/video.html").getMediaInfo();

        Assert.Equal("Fallback sample", info.Title);
        Assert.Equal(95, info.Duration);
        // The _large form of the thumbnail is expected, not the _small one.
        Assert.Equal("http://titlefallback.example/thumb_large.jpg", info.ThumbUrl);
        QualityInfo q = Assert.Single(info.QualityInfos);
        Assert.Equal(("http://titlefallback.example/media/clip.mp4", 14), (q.MediaUrl, q.FileSize));
    }

    [Fact]
    public void TitleFallbackPageWithoutSuffixTakesTheWholeTitle()
    {
        Assert.Equal("Plain fallback sample", sites.Parse("http://titlefallback.example/plain.html").getMediaInfo().Title);
    }

    [Fact]
    public void UnlistedHostIsReadFromItsOpenGraphTags()
    {
        MediaInfo info = sites.Parse("http://unlisted.example/og.html").getMediaInfo();

        Assert.Equal("Open Graph sample", info.Title);
        Assert.Equal("http://unlisted.example/thumb.jpg", info.ThumbUrl);
        // 95 seconds is 1 minute 35 seconds.
        Assert.Equal(95, info.Duration);
        QualityInfo quality = Assert.Single(info.QualityInfos);
        Assert.Equal("http://unlisted.example/media/clip.flv", quality.MediaUrl);
        Assert.Equal(ContainerType.FLV, quality.ContainetType);
        Assert.Equal(24, quality.FileSize);
    }

    [Fact]
    public void UnlistedHostWithoutVideoIsNotSupported()
    {
        Parser parser = sites.Parse("http://unlisted.example/none.html");

        // An unlisted host whose page has no video is expected to give this error rather than
        // PARSING_ERR.
        Assert.Equal(CommonLib.Error.HOST_NOT_SUPPORTED_ERR, parser.getError());
    }

    [Fact]
    public void ChannelPageRedirectsToItsVideoPage()
    {
        MediaInfo info = sites.Parse("http://channel.example/channel.html").getMediaInfo();

        Assert.Equal("Channel sample", info.Title);
        // The page only points elsewhere, so RedirectUrl is set and the quality list is expected
        // to be empty, not null.
        Assert.Equal("http://probing.example/video.html", info.RedirectUrl);
        Assert.Empty(info.QualityInfos);
    }

    [Fact]
    public void EmptyAddressIsNotFound()
    {
        Parser parser = sites.Parse("");

        Assert.Equal(CommonLib.Error.MEDIA_NOT_FOUND_ERR, parser.getError());
    }

    [Fact]
    public void UnreachablePingHostIsNoInternetConnection()
    {
        // Names under .invalid never resolve, so the connection check fails without waiting on the
        // network.
        Constants.PING_HOST = "ping.invalid";
        try
        {
            Parser parser = sites.Parse("http://probing.example/video.html");

            Assert.Equal(CommonLib.Error.INTERNET_CONNECTION_ERR, parser.getError());
        }
        finally
        {
            // Restored even when an assert fails, since every later test shares the fixture and
            // its Constants.
            Constants.PING_HOST = "127.0.0.1";
        }
    }

    [Fact]
    public void MissingPageIsParsingError()
    {
        Parser parser = sites.Parse("http://probing.example/missing.html");

        // The proxy answers 404 for a missing file, and that is expected to come back as
        // PARSING_ERR.
        Assert.Equal(CommonLib.Error.PARSING_ERR, parser.getError());

        // the same parser on a good page then reports no error
        parser.parse("http://probing.example/video.html");
        // A second parse on the same parser must clear the earlier error.
        SitesFixture.WaitUntilStopped(parser);
        Assert.Equal(CommonLib.Error.OK, parser.getError());
    }

    [Fact]
    public void PageSlowerThanTheTimeoutIsTimeoutError()
    {
        // a proxy that takes the request and never answers
        TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
        // Started but never accepting before the timeout, so the connection waits in the backlog
        // and no reply ever comes.
        silent.Start();
        // Saved and put back in finally, since other tests read this shared constant and the
        // setting below may change it.
        int timeout = Constants.PARSER_TIMEOUT;
        try
        {
            Parser parser = sites.Parse("http://probing.example/video.html", p =>
            {
                // Runs after Parse has set the SiteProxy address, so this silent listener replaces
                // it.
                p.setProxyAddress("http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port);
                p.setTimeout(300);
            });

            Assert.Equal(CommonLib.Error.PARSER_TIMEOUT_ERR, parser.getError());

            // the request then fails: the parse that timed out keeps its error
            silent.AcceptTcpClient().Close();
            silent.Stop();
            // Gives the failed request time to reach the parser. The error must still be
            // PARSER_TIMEOUT_ERR, not PARSING_ERR.
            Thread.Sleep(500);
            Assert.Equal(CommonLib.Error.PARSER_TIMEOUT_ERR, parser.getError());
        }
        finally
        {
            Constants.PARSER_TIMEOUT = timeout;
            silent.Stop();
        }
    }
}
