/*
 * Downloads the page and reads the title from og:title, falling back to the title element. It then
 * URL-unescapes the single-quoted playerApi string and pulls up to three media URLs out of its
 * quoted keys, which become HD, LOW and MID entries. The thumbnail comes from a regex capture in
 * the page. Each entry then gets a size lookup.
 */
using System;
using System.Collections.Generic;
using WebProcessor;
using CommonLib;
using System.Net;
using System.Text.RegularExpressions;

sealed class DirectLinkMediaParser : IMediaExtractor
{
    public DirectLinkMediaParser():base()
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
        WebParser.getHtmlElement(html, "meta property=\"og:title\" content=\"", "\"", out title);
        info.Title = title;
        // This checks info.Title, which was just set from og:title. Only when it is empty is title
        // overwritten with the title element's text, and the next line stores whichever value
        // title then holds.
        if(string.IsNullOrEmpty(info.Title))
            WebParser.getHtmlElement(html, "<title>", "</title>", out title);
        info.Title = title;

        string url = string.Empty;
        WebParser.getHtmlElement(html, "var playerApi='", "'", out url);
        // Unescaping turns percent-encoded quotes into literal ones, so the quoted key markers
        // below can match.
        url = Uri.UnescapeDataString(url);

        string mp4_url_hd = string.Empty;
        string mp4_url_low = string.Empty;
        string mp4_url_mid = string.Empty;
        WebParser.getHtmlElement(url, "\"video_further_url\":\"", "\",\"", out mp4_url_hd);
        WebParser.getHtmlElement(url, "\"video_thumb_url\":\"", "\",\"", out mp4_url_low);
        WebParser.getHtmlElement(url, "\"video_thumbnail_url\":\"", null, out mp4_url_mid);

        Match match_thumbs = Regex.Match(html, "chome_thumb_file: '(.*?)'", RegexOptions.Singleline);
        // When the regex finds nothing, Groups[1] is an unsuccessful group, so ThumbUrl becomes an
        // empty string.
        info.ThumbUrl = match_thumbs.Groups[1].ToString();          

        QualityInfo qualityInfoHD = null; 
        if (!string.IsNullOrEmpty(mp4_url_hd))
        {
            qualityInfoHD = new QualityInfo();
            qualityInfoHD.ContainetType = ContainerType.MP4;
            qualityInfoHD.QualityType = "HD";
            qualityInfoHD.MediaUrl = mp4_url_hd;
            info.QualityInfos.Add(qualityInfoHD);
        }

        QualityInfo qualityInfoLow = null;
        if (!string.IsNullOrEmpty(mp4_url_low))
        {
            qualityInfoLow = new QualityInfo();
            // This LOW entry is marked FLV, while the HD and MID entries are MP4.
            qualityInfoLow.ContainetType = ContainerType.FLV;
            qualityInfoLow.QualityType = "LOW";
            qualityInfoLow.MediaUrl = mp4_url_low;
            info.QualityInfos.Add(qualityInfoLow);
        }

        QualityInfo qualityInfoMid = null;
        if (!string.IsNullOrEmpty(mp4_url_mid))
        {
            qualityInfoMid = new QualityInfo();
            qualityInfoMid.ContainetType = ContainerType.MP4;
            qualityInfoMid.QualityType = "MID";
            qualityInfoMid.MediaUrl = mp4_url_mid;
            info.QualityInfos.Add(qualityInfoMid);
        }

        // get filesize for each quality
        foreach(QualityInfo qualityInfo in info.QualityInfos)
        {
            // Entries added above always have non-empty URLs, so this removal can only hit entries
            // already in info.QualityInfos. The break ends enumeration as soon as the collection
            // changes, which leaves any later entries without a size.
            if (string.IsNullOrEmpty(qualityInfo.MediaUrl))
            {
                info.QualityInfos.Remove(qualityInfo);
                break;
            }

            int size = 0;
            if (DownloadProcessor.getMediaSize(qualityInfo.MediaUrl, info.Proxy.ProxyUrl, info.Proxy.ProxyLogin, info.Proxy.ProxyPassword, info.Cookie.Cookies, out size))
                qualityInfo.FileSize = size;
        }
    }
}
