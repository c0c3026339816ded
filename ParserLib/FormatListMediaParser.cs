/*
 * Rebuilds the page URL from the input's host and a path matched in the input, downloads that page
 * and raises LoginException on login pages. It then finds a video id, a thumbnail, a server taken
 * from the thumbnail URL and a title, each by a regex with a marker-based fallback. A content
 * check on a URL built from the server and id decides between one MP4 entry built from a page hash
 * and five candidate URLs built from format strings. Every exception raised inside is caught and
 * dropped.
 */
using System;
using System.Linq;
using WebProcessor;
using CommonLib;
using System.Net;
using System.Text.RegularExpressions;

sealed class FormatListMediaParser : IMediaExtractor
{
    public FormatListMediaParser():base()
    {
    }

    public void Extract(ref MediaInfo info)
    {
        // All the work below runs inside this try. The handlers at the end swallow every
        // exception, including those from buildPageUrl, so Extract returns normally and info may
        // be only partly filled.
        try
        {
            string pageUrl = buildPageUrl(info.PageUrl);
            string html = null;
            CookieContainer cookies = info.Cookie.Cookies;
            if (!DownloadProcessor.requestSource(pageUrl, info.Proxy.ProxyUrl, info.Proxy.ProxyLogin, info.Proxy.ProxyPassword, null, ref cookies, ref html))
                throw new ParsingException();

            info.Cookie.Cookies = cookies;

            if (html.Contains(StringDecoder.DecodeString(-840776558)) || html.Contains(StringDecoder.DecodeString(-840776458)))
                throw new LoginException();

            Match match_id = Regex.Match(html, StringDecoder.DecodeString(-840776493));
            string videoId = null;
            if (match_id.Success)
            {
                videoId = match_id.Groups[1].ToString();
            }
            else if (!WebParser.getHtmlElement(html, StringDecoder.DecodeString(-840776651), StringDecoder.DecodeString(-840776665), out videoId) || string.IsNullOrEmpty(videoId))
            {
                // Without an id no media URL can be built, so RedirectUrl is cleared and no
                // entries are added.
                info.RedirectUrl = null;
                return;
            }

            Match match_thumb = Regex.Match(html, StringDecoder.DecodeString(-840776658));
            if (match_thumb.Success)
            {
                info.ThumbUrl = match_thumb.Groups[1].ToString().Replace(StringDecoder.DecodeString(-840773972), StringDecoder.DecodeString(-840773993));
            }
            else
            {
                string thumbUrl = null;
                if (WebParser.getHtmlElement(html, StringDecoder.DecodeString(-840776699), StringDecoder.DecodeString(-840776665), out thumbUrl) && !string.IsNullOrEmpty(thumbUrl))
                    info.ThumbUrl = thumbUrl.Replace(StringDecoder.DecodeString(-840776586), StringDecoder.DecodeString(-840773993));
            }

            string server = null;
            // The server is taken from the thumbnail URL. If info.ThumbUrl is still null here,
            // Regex.Match throws and the catch-all below ends extraction.
            Match match_server = Regex.Match(info.ThumbUrl, StringDecoder.DecodeString(-840776581));
            if (match_server.Success)
                server = match_server.Groups[1].ToString();

            Match match_title = Regex.Match(html, StringDecoder.DecodeString(-840776593));
            string title = null;
            if (match_title.Success)
            {
                title = match_title.Groups[1].ToString();
                // The same variable serves as both input and output, so title holds the converted
                // text before it is stored.
                HexProcessor.fromUTF8toString(title, out title);
                info.Title = title;
            }
            else if (WebParser.getHtmlElement(html, StringDecoder.DecodeString(-840776633), StringDecoder.DecodeString(-840776665), out title))
            {
                HexProcessor.fromUTF8toString(title, out title);
                info.Title = title;
            }

            // When the check on the first format-string URL fails, a single MP4 URL is built from
            // a hash captured in the page instead.
            if (!DownloadProcessor.checkVideoContent(string.Format(StringDecoder.DecodeString(-840776259), server, videoId), info.Proxy.ProxyUrl, info.Proxy.ProxyLogin, info.Proxy.ProxyPassword, info.Cookie.Cookies))
            {
                string mediaUrl = null;
                Match match_hash = Regex.Match(html, StringDecoder.DecodeString(-840776277));
                if (match_hash.Success)
                {
                    string hash = match_hash.Groups[1].ToString();
                    // server is still null when the thumbnail pattern did not match. In that case
                    // this Replace throws, and the catch-all ends extraction without adding any
                    // entries.
                    server = server.Replace(StringDecoder.DecodeString(-840776307), StringDecoder.DecodeString(-840776196));
                    // The URL joins the rewritten server, a fixed string, the id, the hash and a
                    // fixed suffix, with no delimiter between the id and the hash.
                    mediaUrl = server + StringDecoder.DecodeString(-840773993) + videoId + hash + StringDecoder.DecodeString(-840776221);

                    QualityInfo qualityInfo = new QualityInfo();
                    qualityInfo.MediaUrl = mediaUrl;
                    qualityInfo.ContainetType = ContainerType.MP4;
                    info.QualityInfos.Add(qualityInfo);
                }
                else
                    throw new ParsingException();
            }
            else
            {
                // Five entries are added from five format strings, all filled with the same server
                // and id. The first, third, fourth and fifth are FLV and the second is MP4; none
                // of them gets a QualityType or a size lookup.
                QualityInfo qualityInfo = new QualityInfo();
                qualityInfo.MediaUrl = string.Format(StringDecoder.DecodeString(-840776259), server, videoId);
                qualityInfo.ContainetType = ContainerType.FLV;
                info.QualityInfos.Add(qualityInfo);

                qualityInfo = new QualityInfo();
                qualityInfo.MediaUrl = string.Format(StringDecoder.DecodeString(-840776239), server, videoId);
                qualityInfo.ContainetType = ContainerType.MP4;
                info.QualityInfos.Add(qualityInfo);

                qualityInfo = new QualityInfo();
                qualityInfo.MediaUrl = string.Format(StringDecoder.DecodeString(-840776253), server, videoId);
                qualityInfo.ContainetType = ContainerType.FLV;
                info.QualityInfos.Add(qualityInfo);

                qualityInfo = new QualityInfo();
                qualityInfo.MediaUrl = string.Format(StringDecoder.DecodeString(-840776391), server, videoId);
                qualityInfo.ContainetType = ContainerType.FLV;
                info.QualityInfos.Add(qualityInfo);

                qualityInfo = new QualityInfo();
                qualityInfo.MediaUrl = string.Format(StringDecoder.DecodeString(-840776425), server, videoId);
                qualityInfo.ContainetType = ContainerType.FLV;
                info.QualityInfos.Add(qualityInfo);
            }
        }
        catch (InputArgumentException)
        {
        }
        catch (LoginException)
        {
        }
        catch (ParsingException)
        {
        }
        catch
        {
        }
    }

    /// <summary>
    /// Builds the URL to download by joining a fixed prefix, the host of pageUrl, a fixed string
    /// and the whole regex match (Groups[0]) as the path. Null or empty input throws
    /// InputArgumentException, and a missing match throws ParsingException; Extract catches both.
    /// </summary>
    private string buildPageUrl(string pageUrl)
    {
        if (string.IsNullOrEmpty(pageUrl))
            throw new InputArgumentException();

        string path = null;
        Match match = Regex.Match(pageUrl, StringDecoder.DecodeString(-840776435));
        if (match.Success)
            path = match.Groups[0].ToString();

        if (string.IsNullOrEmpty(path))
            throw new ParsingException();

        // new Uri throws if pageUrl cannot be parsed as an absolute URI, and that exception also
        // ends up in Extract's catch-all.
        return StringDecoder.DecodeString(-840776337) + new Uri(pageUrl).Host + StringDecoder.DecodeString(-840773993) + path;
    }
}
