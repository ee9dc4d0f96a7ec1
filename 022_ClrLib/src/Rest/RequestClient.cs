/*
 * Builds one HttpWebRequest per call, sends it and turns the answer or the failure into a result.
 * Each public method starts with create, which sets the method, Accept and Authorization. Then
 * either CallRequestWithBody writes a body first, or the request goes straight to readText or
 * download. All calls reach the server through send, the one place where a WebException is mapped
 * to an exception by its status code. The class holds no fields, so nothing is kept between calls.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace ClrLib.Rest
{
    /// <summary>
    /// HTTP client for REST servers. Bodies are sent and read as UTF-8. A 401 answer throws
    /// AuthenticationException, a 404 EntityNotFoundException, any other failure
    /// RestCallException.
    /// </summary>
    public class RequestClient : IRequestClient
    {
        /// <summary>
        /// The trimmed text as an absolute http or https address; anything else throws
        /// UriFormatException.
        /// </summary>
        public static Uri SanitizeUrl(string url)
        {
            var uri = new Uri(url.Trim(), UriKind.Absolute);
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
            {
                throw new UriFormatException("Not an http or https address: " + url);
            }
            return uri;
        }

        public string CallRequestGet(Uri uri)
        {
            return readText(create(uri, "GET", AuthenticationScheme.None, null));
        }

        /// <summary>
        /// The certificate authenticates this client to the server.
        /// </summary>
        public string CallRequestGet(Uri uri, X509Certificate2 certificate)
        {
            HttpWebRequest request = create(uri, "GET", AuthenticationScheme.None, null);
            // Added before readText calls GetResponse, so the certificate is in place when the
            // connection is made.
            request.ClientCertificates.Add(certificate);
            return readText(request);
        }

        public string CallRequestGet(Uri uri, AuthenticationScheme scheme, string token)
        {
            return readText(create(uri, "GET", scheme, token));
        }

        public byte[] CallRequestGetBytes(Uri uri, AuthenticationScheme scheme, string token)
        {
            // The response is disposed on leaving this block, which is why download first copies
            // the body into memory.
            using (HttpWebResponse response = send(create(uri, "GET", scheme, token)))
            {
                return download(response).ToArray();
            }
        }

        public StreamResult CallRequestGetStream(Uri uri, AuthenticationScheme scheme, string token)
        {
            using (HttpWebResponse response = send(create(uri, "GET", scheme, token)))
            {
                // Size comes from the copied buffer, not from a Content-Length header, so it is
                // set even when the server sends no length.
                MemoryStream stream = download(response);
                return new StreamResult { Size = stream.Length, Stream = stream, Type = response.ContentType };
            }
        }

        private static MemoryStream download(HttpWebResponse response)
        {
            var stream = new MemoryStream();
            response.GetResponseStream().CopyTo(stream);
            // Rewinds after the copy; without it, a caller would read zero bytes from the returned
            // stream.
            stream.Position = 0;
            return stream;
        }

        public string CallRequestPost(Uri uri, AuthenticationScheme scheme, string token, string body, string contentType = "application/json")
        {
            return CallRequestWithBody(create(uri, "POST", scheme, token), Encoding.UTF8.GetBytes(body), contentType);
        }

        /// <summary>
        /// Uploads the bytes as the body, with the file name in a Content-Disposition header.
        /// </summary>
        public string CallRequestPost(Uri uri, AuthenticationScheme scheme, string token, byte[] data, string fileName, string contentType)
        {
            HttpWebRequest request = create(uri, "POST", scheme, token);
            request.Headers["Content-Disposition"] = "attachment; filename=\"" + fileName + "\"";
            return CallRequestWithBody(request, data, contentType);
        }

        public string CallRequestPut(Uri uri, AuthenticationScheme scheme, string token, string body)
        {
            // PUT always sends JSON; unlike POST, there is no content type parameter.
            return CallRequestWithBody(create(uri, "PUT", scheme, token), Encoding.UTF8.GetBytes(body), "application/json");
        }

        public void CallRequestDelete(Uri uri, AuthenticationScheme scheme, string token)
        {
            // The answer text is read and dropped; it still goes through send, so an error status
            // throws as it does for the other calls.
            readText(create(uri, "DELETE", scheme, token));
        }

        /// <summary>
        /// Posts an OAuth2 token request form; the client's credentials are part of the form.
        /// </summary>
        public string CallAuthenticationTokenRequestPost(Uri uri, string formBody)
        {
            return CallRequestWithBody(create(uri, "POST", AuthenticationScheme.None, null), Encoding.UTF8.GetBytes(formBody), "application/x-www-form-urlencoded");
        }

        private string CallRequestWithBody(HttpWebRequest request, byte[] body, string contentType)
        {
            // Content type and length must be set before GetRequestStream, because the headers can
            // no longer change once the stream is open.
            request.ContentType = contentType;
            // The length is counted in bytes, not characters: the body "é" is 2 UTF-8 bytes, so
            // ContentLength is 2.
            request.ContentLength = body.Length;
            // The whole body is written and the stream closed before readText asks for the
            // response.
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            return readText(request);
        }

        private static HttpWebRequest create(Uri uri, string method, AuthenticationScheme scheme, string token)
        {
            var request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = method;
            request.Accept = "application/json, */*";
            // A null or empty token leaves the header off, whatever the scheme.
            if (!string.IsNullOrEmpty(token))
            {
                switch (scheme)
                {
                    case AuthenticationScheme.Basic:
                        token = "Basic " + token;
                        break;
                    case AuthenticationScheme.OAuth2:
                        token = "Bearer " + token;
                        break;
                }
                // None has no case, so its token is sent unchanged: token abc gives "abc" with
                // None, "Basic abc" with Basic and "Bearer abc" with OAuth2.
                request.Headers[HttpRequestHeader.Authorization] = token;
            }
            return request;
        }

        private static string readText(HttpWebRequest request)
        {
            using (HttpWebResponse response = send(request))
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        private static HttpWebResponse send(HttpWebRequest request)
        {
            try
            {
                // GetResponse throws WebException for error statuses, so only successful answers
                // return here.
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e)
            {
                // No response at all means a failure such as a refused connection or a timeout,
                // reported with only the method, the address and the exception text.
                var response = e.Response as HttpWebResponse;
                if (response == null)
                {
                    throw new RestCallException(request.Method + " " + request.RequestUri + ": " + e.Message, e);
                }
                string message;
                // The error body is read before the response is disposed, so the server's detail
                // ends up in the message.
                using (response)
                using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    message = request.Method + " " + request.RequestUri + ": " + (int)response.StatusCode + " " + response.StatusDescription + " " + reader.ReadToEnd();
                }
                switch (response.StatusCode)
                {
                    // AuthenticationException does not derive from RestCallException, so a catch
                    // for RestCallException alone does not take a 401.
                    case HttpStatusCode.Unauthorized:
                        throw new AuthenticationException(message, e);
                    case HttpStatusCode.NotFound:
                        // EntityNotFoundException derives from RestCallException, so a general
                        // RestCallException catch also takes a 404.
                        throw new EntityNotFoundException(message, e);
                    default:
                        throw new RestCallException(message, e);
                }
            }
        }
    }
}
