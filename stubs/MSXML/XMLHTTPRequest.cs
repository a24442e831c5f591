// Stand-in for the MSXML COM coclass XMLHTTPRequest (Windows only), used by the HttpRequest function.
// Only the members the tree calls (those of 006's MSXML.IXMLHttpRequest), done for real on HttpWebRequest,
// synchronous like the function's open(..., false, ...): as MSXML, an HTTP error status still gives its body.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace MSXML
{
    public class XMLHTTPRequest : IXMLHttpRequest
    {
        private HttpWebRequest _request;
        private WebHeaderCollection _responseHeaders;
        private string _responseText;

        public void open(string bstrMethod, string bstrUrl, object varAsync = null, object bstrUser = null, object bstrPassword = null)
        {
            _request = (HttpWebRequest)WebRequest.Create(bstrUrl);
            _request.Method = bstrMethod;
            if (!string.IsNullOrEmpty(bstrUser as string))
                _request.Credentials = new NetworkCredential((string)bstrUser, bstrPassword as string);
            _responseHeaders = null;
            _responseText = null;
        }

        public void setRequestHeader(string bstrHeader, string bstrValue)
        {
            if (string.Equals(bstrHeader, "Content-Type", StringComparison.OrdinalIgnoreCase))
                _request.ContentType = bstrValue;
            else
                _request.Headers[bstrHeader] = bstrValue;
        }

        public void send(object varBody = null)
        {
            string body = varBody as string;
            // like a browser's XMLHttpRequest, GET and HEAD send no body
            if (!string.IsNullOrEmpty(body) && _request.Method != "GET" && _request.Method != "HEAD")
            {
                byte[] data = Encoding.UTF8.GetBytes(body);
                using (Stream stream = _request.GetRequestStream())
                    stream.Write(data, 0, data.Length);
            }

            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)_request.GetResponse();
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse)
            {
                response = (HttpWebResponse)ex.Response;
            }

            using (response)
            {
                _responseHeaders = response.Headers;
                Encoding encoding = Encoding.UTF8;
                string contentType = response.ContentType ?? string.Empty;
                int pos = contentType.IndexOf("charset=", StringComparison.OrdinalIgnoreCase);
                if (pos >= 0)
                    encoding = Encoding.GetEncoding(contentType.Substring(pos + 8).Split(';')[0].Trim(' ', '"'));
                using (var reader = new StreamReader(response.GetResponseStream(), encoding, true))
                    _responseText = reader.ReadToEnd();
            }
        }

        public string getAllResponseHeaders()
        {
            var sb = new StringBuilder();
            foreach (string name in _responseHeaders.AllKeys)
                sb.Append(name).Append(": ").Append(_responseHeaders[name]).Append("\r\n");
            return sb.ToString();
        }

        public string responseText => _responseText;
    }
}
