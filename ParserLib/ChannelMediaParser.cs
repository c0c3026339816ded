/*
 * Downloads the page, stores the text inside its title element as the title and the first iframe's
 * src value as RedirectUrl, and adds no quality entries. A failed download throws
 * ParsingException.
 */
using WebProcessor;
using CommonLib;
using System.Net;

sealed class ChannelMediaParser : IMediaExtractor
{
    public ChannelMediaParser() : base() { }

    public void Extract(ref MediaInfo info)
    {
        string html = string.Empty;
        CookieContainer cookies = info.Cookie.Cookies;
        if (!DownloadProcessor.requestSource(info.PageUrl, info.Proxy.ProxyUrl, info.Proxy.ProxyLogin, info.Proxy.ProxyPassword, null, ref cookies, ref html))
            throw new ParsingException();

        info.Cookie.Cookies = cookies;

        string title = string.Empty;
        WebParser.getHtmlElement(html, "<title>", "</title>", out title);
        info.Title = title;

        string redirectUrl = string.Empty;
        WebParser.getHtmlElement(html, "<iframe src=\"", "\"", out redirectUrl);
        info.RedirectUrl = redirectUrl;
    }
}
