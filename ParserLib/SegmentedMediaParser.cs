/*
 * Downloads the page and reads a title, a duration, a thumbnail and a media URL plus its hash from
 * flashvars assignments. The URL and hash are combined into a single LOW MP4 entry, and sizes are
 * then looked up for every quality entry.
 */
using System;
using System.Collections.Generic;
using WebProcessor;
using CommonLib;
using System.Net;


sealed class SegmentedMediaParser : IMediaExtractor
{
    public SegmentedMediaParser():base()
    {
    }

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

        string duration = string.Empty;
        WebParser.getHtmlElement(html, "durationVideo\">\\n", "<", out duration);
        // The first result is narrowed again from a second start marker, reusing the same
        // variable. parseSec then rewrites it in place and reports success, and only then is it
        // converted to an int.
        WebParser.getHtmlElement(duration, StringDecoder.DecodeString(-840776006), null, out duration);
        if (WebParser.parseSec(ref duration))
            info.Duration = Convert.ToInt32(duration);

        string thumbUrl = string.Empty;
        // The markers contain literal tab characters, so the spacing in the page must match
        // exactly.
        WebParser.getHtmlElement(html, "flashvars.image_url \t= '", "'", out thumbUrl);
        info.ThumbUrl = thumbUrl;

        string url = string.Empty;
        string url_hash = string.Empty;
        WebParser.getHtmlElement(html, "flashvars.media_0\t= '", "'", out url);
        WebParser.getHtmlElement(html, "flashvars.media_0_hash\t= '", "'", out url_hash);

        QualityInfo qualityInfo = new QualityInfo();
        qualityInfo.ContainetType = ContainerType.MP4;
        qualityInfo.QualityType = "LOW";
        // The URL always contains "&hash=", so even when both values are missing this entry is
        // non-empty and the loop below never removes it. For example, url "a?b=1" and hash "x"
        // give "a?b=1&hash=x".
        qualityInfo.MediaUrl = url + "&hash=" + url_hash;
        info.QualityInfos.Add(qualityInfo);

        // get filesize for each quality
        foreach(QualityInfo quality in info.QualityInfos)
        {
            if (string.IsNullOrEmpty(quality.MediaUrl))
            {
                info.QualityInfos.Remove(quality);
                break;
            }
            int size = 0;
            if (DownloadProcessor.getMediaSize(quality.MediaUrl, info.Proxy.ProxyUrl, info.Proxy.ProxyLogin, info.Proxy.ProxyPassword, info.Cookie.Cookies, out size))
                quality.FileSize = size;
        }

    }
}
