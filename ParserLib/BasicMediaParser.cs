/*
 * Fetches a page and fills MediaInfo from its Open Graph meta tags: the title, the thumbnail, an
 * optional duration and at most one media entry labelled LOW. If the page download fails, a
 * ParsingException is thrown. The cookie container is passed by ref and then written back to info,
 * so the size lookup below uses the same container the download left behind.
 */
using WebProcessor;
using CommonLib;
using System.Net;

sealed class BasicMediaParser : IMediaExtractor
{
    public BasicMediaParser() : base() { }

    public void Extract(ref MediaInfo info)
    {
        string html = string.Empty;
        CookieContainer cookies = info.Cookie.Cookies;
        if (!DownloadProcessor.requestSource(info.PageUrl, info.Proxy.ProxyUrl, info.Proxy.ProxyLogin, info.Proxy.ProxyPassword, null, ref cookies, ref html))
            throw new ParsingException();

        info.Cookie.Cookies = cookies;

        string title = string.Empty;
        WebParser.getHtmlElement(html, "meta property=\"og:title\" content=\"", "\"", out title);
        info.Title = title;

        string thumbUrl = string.Empty;
        WebParser.getHtmlElement(html, "meta property=\"og:image\" content=\"", "\"", out thumbUrl);
        info.ThumbUrl = thumbUrl;

        string duration = string.Empty;
        if (WebParser.getHtmlElement(html, "meta property=\"video:duration\" content=\"", "\"", out duration))
            info.Duration = (int)WebParser.totalSeconds(duration);

        string mediaUrl = string.Empty;
        if (WebParser.getHtmlElement(html, "meta property=\"og:video\" content=\"", "\"", out mediaUrl) && !string.IsNullOrEmpty(mediaUrl))
        {
            QualityInfo qualityInfo = new QualityInfo();
            // Picks FLV when the URL contains ".flv" anywhere, for example "clip.flv?x=1";
            // otherwise it picks MP4.
            qualityInfo.ContainetType = mediaUrl.Contains(".flv") ? ContainerType.FLV : ContainerType.MP4;
            qualityInfo.QualityType = "LOW";
            qualityInfo.MediaUrl = mediaUrl;
            int size = 0;
            // FileSize stays unset when the size lookup fails, but the entry is still added.
            if (DownloadProcessor.getMediaSize(mediaUrl, info.Proxy.ProxyUrl, info.Proxy.ProxyLogin, info.Proxy.ProxyPassword, info.Cookie.Cookies, out size))
                qualityInfo.FileSize = size;
            info.QualityInfos.Add(qualityInfo);
        }
    }
}
