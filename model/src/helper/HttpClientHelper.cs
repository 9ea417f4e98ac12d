using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using model;

namespace helper
{
    /// <summary>
    /// HTTP calls to the login, permission and signing services; each returns the response body.
    /// </summary>
    public static class HttpClientHelper
    {
        public static string HttpPost(string url, string body, string contentType)
        {
            return HttpPost(url, body, null, contentType);
        }

        /// <summary>
        /// POSTs body (UTF-8) with the given headers. An error status throws a WebException.
        /// </summary>
        public static string HttpPost(string url, string body, Hashtable headers, string contentType)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = contentType;
            if (headers != null)
            {
                foreach (DictionaryEntry header in headers)
                {
                    request.Headers[header.Key.ToString()] = header.Value?.ToString();
                }
            }
            byte[] data = Encoding.UTF8.GetBytes(body ?? string.Empty);
            request.ContentLength = data.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Asks the permission service of the region ("us", otherwise the eu one) for the pages the
        /// logged-in session may use; the session goes in the ssoSession header.
        /// </summary>
        public static string CheckUserAuthority(string session, string region)
        {
            string url = region == "us" ? URIs.usAuthorityURL : URIs.enAuthorityURL;
            return HttpPost(url, "{}", new Hashtable { { "ssoSession", session } }, "application/json");
        }
    }
}
