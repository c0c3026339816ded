/*
 * Downloads the page and reads the title, the runtime and an iframe src that becomes the single
 * LOW MP4 media URL. It then probes for a thumbnail by trying up to 100 candidate image URLs and
 * keeping the first one that downloads. Sizes are then looked up for every quality entry.
 */
using System;
using System.Collections.Generic;
using WebProcessor;
using CommonLib;
using System.Net;

sealed class ProbingMediaParser : IMediaExtractor
{
    public ProbingMediaParser():base()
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
        WebParser.getHtmlElement(html, "Runtime: ", "</div>", out duration);
        info.Duration = (int)WebParser.totalSeconds(duration);

        string mp4 = string.Empty;
        // The src value ends at the first backslash rather than at a quote.
        WebParser.getHtmlElement(html, "<iframe src=", "\\", out mp4);

        string thumbMp4 = string.Empty;
        WebParser.getHtmlElement(html, "num = Math.floor(", ";", out thumbMp4);
        // Each probe is a full request, so a page with no reachable thumbnail costs 100 requests
        // and leaves ThumbUrl unchanged. The probes reuse html and cookies by ref, which
        // overwrites the page text; that text is not read again.
        for (int i = 0; i < 100; i++)
        {
            // The relative path has no leading slash, so it replaces the last segment of the page
            // URL's path. With i = 3 and thumbMp4 "42", that segment becomes "3vid/jpg/42.jpg".
            string thumb = new Uri(new Uri(info.PageUrl), string.Format("{0}vid/jpg/{1}.jpg", i, thumbMp4)).ToString();
            if (DownloadProcessor.requestSource(thumb, info.Proxy.ProxyUrl, info.Proxy.ProxyLogin, info.Proxy.ProxyPassword, null, ref cookies, ref html))
            {
                info.ThumbUrl = thumb;
                break;
            }
        }

        QualityInfo qualityInfo = new QualityInfo();
        qualityInfo.ContainetType = ContainerType.MP4;
        qualityInfo.QualityType = "LOW";
        qualityInfo.MediaUrl = mp4;
        info.QualityInfos.Add(qualityInfo);

        // get filesize for each quality
        foreach(QualityInfo qualityInfo2 in info.QualityInfos)
        {
            // The entry added above has an empty URL when no iframe src was found, and it is
            // removed here before any size request. The break ends the loop as soon as the
            // collection changes.
            if (string.IsNullOrEmpty(qualityInfo2.MediaUrl))
            {
                info.QualityInfos.Remove(qualityInfo2);
                break;
            }

            int size = 0;
            if (DownloadProcessor.getMediaSize(qualityInfo2.MediaUrl, info.Proxy.ProxyUrl, info.Proxy.ProxyLogin, info.Proxy.ProxyPassword, info.Cookie.Cookies, out size))
                qualityInfo2.FileSize = size;
        }

    }
}
