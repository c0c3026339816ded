/*
 * Downloads the page and reads the title, the runtime and the og:image thumbnail. It then decrypts
 * the media URL, taking the first cdnfiles value as the IV and the first cdnfilesht value as the
 * ciphertext; both are URL-unescaped before AesCrypto.decrypt runs. The result becomes one LOW
 * entry, and sizes are looked up for every entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WebProcessor;
using CommonLib;
using System.Net;
using Aes;

sealed class EncryptedUrlMediaParser : IMediaExtractor
{
    public EncryptedUrlMediaParser():base()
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
        WebParser.getHtmlElement(html, "<strong >Runtime:</strong>", "<", out duration);
        // Unlike the duration in BasicMediaParser, this value is converted without first checking
        // that the runtime marker was found.
        info.Duration = (int)WebParser.totalSeconds(duration);

        string thumbUrl = string.Empty;
        // The start marker includes five leading tabs, so it matches only when the meta tag is
        // indented exactly that way.
        WebParser.getHtmlElement(html, "\t\t\t\t\t<meta property=\"og:image\" content=\"", "\"", out thumbUrl);
        info.ThumbUrl = Uri.UnescapeDataString(thumbUrl);

        string mp4Url = string.Empty;
        string cryptedIv = string.Empty;

        WebParser.getHtmlElement(html, "cdnfiles\":[\"", "\",", out cryptedIv);
        WebParser.getHtmlElement(html, "cdnfilesht\":[\"", "\",", out mp4Url);

        cryptedIv = Uri.UnescapeDataString(cryptedIv);
        mp4Url = Uri.UnescapeDataString(mp4Url);

        AesCrypto aes = new AesCrypto();
        mp4Url = aes.decrypt(mp4Url, cryptedIv, 256);

        QualityInfo qualityInfo = new QualityInfo();

        // The .flv test looks at the decrypted text before that text is unescaped a second time on
        // the lines below.
        qualityInfo.ContainetType = mp4Url.Contains(".flv") ? ContainerType.FLV : ContainerType.MP4;
        qualityInfo.QualityType = "LOW";
        qualityInfo.MediaUrl = Uri.UnescapeDataString(mp4Url);
        info.QualityInfos.Add(qualityInfo);

        // get filesize for each quality
        foreach(QualityInfo qualityInfo2 in info.QualityInfos)
        {
            // Removing an entry and breaking right away stops enumeration from continuing over a
            // changed collection; entries after the removed one get no size.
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
