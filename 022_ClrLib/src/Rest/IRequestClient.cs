/*
 * REST calls by HTTP method, most taking an authentication scheme and a token for the
 * Authorization header. GET returns text, bytes or a stream, POST and PUT return the answer text,
 * and DELETE returns nothing. RequestClient implements it over HttpWebRequest.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace ClrLib.Rest
{
    public interface IRequestClient
    {
        string CallRequestGet(Uri uri);
        string CallRequestGet(Uri uri, X509Certificate2 certificate);
        string CallRequestGet(Uri uri, AuthenticationScheme scheme, string token);
        byte[] CallRequestGetBytes(Uri uri, AuthenticationScheme scheme, string token);
        StreamResult CallRequestGetStream(Uri uri, AuthenticationScheme scheme, string token);
        string CallRequestPost(Uri uri, AuthenticationScheme scheme, string token, string body, string contentType = "application/json");
        string CallRequestPost(Uri uri, AuthenticationScheme scheme, string token, byte[] data, string fileName, string contentType);
        string CallRequestPut(Uri uri, AuthenticationScheme scheme, string token, string body);
        void CallRequestDelete(Uri uri, AuthenticationScheme scheme, string token);
        /// <summary>
        /// Posts a form body with no Authorization header.
        /// </summary>
        string CallAuthenticationTokenRequestPost(Uri uri, string formBody);
    }
}
