/*
 * Sends HTTP GET and HEAD requests that share a cookie container, optionally through a web proxy
 * with credentials. Each public method builds its request through createRequest. Each one reports
 * any failure as false instead of throwing, so callers learn nothing of the cause. requestSource
 * fills the html, getMediaSize reads the Content-Length header and checkVideoContent tests the
 * Content-Type.
 */
using System;
using System.IO;
using System.Net;

namespace WebProcessor
{
    /// <summary>
    /// Requests to the video sites, through an http proxy when one is given
    /// </summary>
    public class DownloadProcessor
    {
        /// <summary>
        /// GET of a page; the cookies are sent and kept
        /// </summary>
        public static bool requestSource(string url, string proxyUrl, string proxyLogin, string proxyPassword, string referer, ref CookieContainer cookies, ref string html)
        {
            try
            {
                if (cookies == null)
                {
                    // Because cookies is passed by ref, the new container goes back to the caller.
                    // Passing it to the next call sends the cookies this page set again.
                    cookies = new CookieContainer();
                }

                HttpWebRequest request = createRequest(url, "GET", proxyUrl, proxyLogin, proxyPassword, cookies);
                if (!string.IsNullOrEmpty(referer))
                {
                    request.Referer = referer;
                }

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    html = reader.ReadToEnd();
                }

                return true;
            }
            catch
            {
                // Any exception gives false, including the WebException that GetResponse raises
                // for an error status such as 404, and html then keeps whatever value it had.
                return false;
            }
        }

        /// <summary>
        /// HEAD of a media file: its Content-Length
        /// </summary>
        public static bool getMediaSize(string url, string proxyUrl, string proxyLogin, string proxyPassword, CookieContainer cookies, out int size)
        {
            size = 0;
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)createRequest(url, "HEAD", proxyUrl, proxyLogin, proxyPassword, cookies).GetResponse())
                {
                    // ContentLength is -1 when the response has no Content-Length header; that
                    // case counts as a failure and size stays 0.
                    if (response.ContentLength < 0)
                    {
                        return false;
                    }

                    size = (int)response.ContentLength;
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// true when the address answers with a video content type
        /// </summary>
        public static bool checkVideoContent(string url, string proxyUrl, string proxyLogin, string proxyPassword, CookieContainer cookies)
        {
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)createRequest(url, "HEAD", proxyUrl, proxyLogin, proxyPassword, cookies).GetResponse())
                {
                    // Only the prefix is checked, so both "video/mp4" and "video/x-flv" count.
                    return response.ContentType.StartsWith("video/");
                }
            }
            catch
            {
                return false;
            }
        }

        private static HttpWebRequest createRequest(string url, string method, string proxyUrl, string proxyLogin, string proxyPassword, CookieContainer cookies)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.CookieContainer = cookies;
            // Cleared first so that, without a proxy address, the request goes direct rather than
            // through the system's default proxy.
            request.Proxy = null;
            if (!string.IsNullOrEmpty(proxyUrl))
            {
                WebProxy proxy = new WebProxy(proxyUrl);
                if (!string.IsNullOrEmpty(proxyLogin))
                {
                    // The password is sent only together with a non-empty login; without one the
                    // proxy gets no credentials at all.
                    proxy.Credentials = new NetworkCredential(proxyLogin, proxyPassword);
                }
                request.Proxy = proxy;
            }
            return request;
        }
    }
}
