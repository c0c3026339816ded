/*
 * Downloads the page and reads a title, a thumbnail taken from inside a wider block, and one media
 * URL, which is stored unescaped as a single MP4 entry. Sizes are then looked up. The markers and
 * the quality label come from StringDecoder.
 */
using System;
using System.Collections.Generic;
using WebProcessor;
using CommonLib;
using System.Net;

sealed class ThumbnailLookupMediaParser : IMediaExtractor
{
    public ThumbnailLookupMediaParser():base()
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
        // If the first end marker is not found, the title is read again with the same start marker
        // and a second end marker.
        if (!WebParser.getHtmlElement(html, StringDecoder.DecodeString(-840773890), StringDecoder.DecodeString(-840776097), out title))
            WebParser.getHtmlElement(html, StringDecoder.DecodeString(-840773890), StringDecoder.DecodeString(-840773908), out title);
        info.Title = title;

        string thumbBlock = string.Empty;
        WebParser.getHtmlElement(html, StringDecoder.DecodeString(-840776118), StringDecoder.DecodeString(-840775766), out thumbBlock);
        // The thumbnail is cut out in two steps: first a block between two markers, then the URL
        // inside that block. ThumbUrl is left as it was when the block is empty.
        if (!string.IsNullOrEmpty(thumbBlock))
        {
            // The inner result overwrites thumbBlock, so ThumbUrl gets whatever this second
            // extraction leaves there.
            WebParser.getHtmlElement(thumbBlock, StringDecoder.DecodeString(-840775805), StringDecoder.DecodeString(-840774250), out thumbBlock);
            info.ThumbUrl = thumbBlock;
        }

        string mp4 = string.Empty;
        WebParser.getHtmlElement(html, StringDecoder.DecodeString(-840774674), StringDecoder.DecodeString(-840776076), out mp4);

        QualityInfo qualityInfo = new QualityInfo();
        qualityInfo.ContainetType = ContainerType.MP4;
        qualityInfo.QualityType = StringDecoder.DecodeString(-840774114);
        qualityInfo.MediaUrl = Uri.UnescapeDataString(mp4);
        info.QualityInfos.Add(qualityInfo);

        // get filesize for each quality
        foreach(QualityInfo qualityInfo2 in info.QualityInfos)
        {
            // The entry above has an empty URL, and is removed here, when the media marker was not
            // found. The break stops the loop once the collection changes, so any later entries
            // get no size.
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
