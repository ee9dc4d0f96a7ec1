/*
 * Checks how the authentication adapter builds its requests without any network. FormClient
 * records the form body of a token request and throws for every other call, and Fields parses a
 * form or query string back into decoded values. One test refreshes a token and checks that
 * reserved characters in the token and client credentials survive the round trip; the other checks
 * that the sign-in address keeps the query already on the auth address and adds scope and client
 * id.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Linq;
using ClrLib.Rest;
using weldavik.format.external.bcf.bcfVersionHandling;
using weldavik.format.external.bcf.protocol.rest;
using weldavik.format.external.bcf.protocol.rest.Authentication;
using Xunit;

public class AuthenticationAdapterTests
{
    /// <summary>Keeps the form body of the token request instead of sending it.</summary>
    private class FormClient : IRequestClient
    {
        public string Form;
        /// <summary>
        /// Returns an empty JSON object so the adapter has a response to read.
        /// </summary>
        public string CallAuthenticationTokenRequestPost(Uri uri, string formBody) { Form = formBody; return "{}"; }
        public string CallRequestGet(Uri uri) => throw new NotSupportedException();
        public string CallRequestGet(Uri uri, X509Certificate2 certificate) => throw new NotSupportedException();
        public string CallRequestGet(Uri uri, AuthenticationScheme scheme, string token) => throw new NotSupportedException();
        public byte[] CallRequestGetBytes(Uri uri, AuthenticationScheme scheme, string token) => throw new NotSupportedException();
        public StreamResult CallRequestGetStream(Uri uri, AuthenticationScheme scheme, string token) => throw new NotSupportedException();
        public string CallRequestPost(Uri uri, AuthenticationScheme scheme, string token, string body, string contentType = "application/json") => throw new NotSupportedException();
        public string CallRequestPost(Uri uri, AuthenticationScheme scheme, string token, byte[] data, string fileName, string contentType) => throw new NotSupportedException();
        public string CallRequestPut(Uri uri, AuthenticationScheme scheme, string token, string body) => throw new NotSupportedException();
        public void CallRequestDelete(Uri uri, AuthenticationScheme scheme, string token) => throw new NotSupportedException();
    }

    /// <summary>Reads a form or query string as a server does: '+' is a space, %XX a byte.</summary>
    private static Dictionary<string, string> Fields(string form)
    {
        // "?" is trimmed so Uri.Query parses like a form body; each field splits at its first '='
        // only, so '=' inside a value stays; for a repeated key the first value wins; a field
        // without '=' gives an empty value. '+' becomes a space before percent decoding, so
        // "x=a%2Bb+c" gives x = "a+b c".
        return form.TrimStart('?').Split('&').Select(f => f.Split(new[] { '=' }, 2))
            .GroupBy(f => f[0]).ToDictionary(g => g.Key, g => Uri.UnescapeDataString((g.First().Length > 1 ? g.First()[1] : "").Replace('+', ' ')));
    }

    /// <summary>
    /// The auth address already has a query (tenant=bridge), which the sign-in test expects to be
    /// kept.
    /// </summary>
    private static readonly AuthenticationInfo Info = new AuthenticationInfo("http://127.0.0.1/oauth2/auth?tenant=bridge", "http://127.0.0.1/oauth2/token", null, true);

    [Fact]
    public void RefreshSendsTokenAndClientCredentialsAsTheyAre()
    {
        var client = new FormClient();

        new AuthenticationAdapter(new AuthenticationAdapterUriFactory(new List<IVersionSpecific>()), client)
            .RefreshToken(Info, null, "a+b/c==", "weldavik 30", "s&c=t%");

        var form = Fields(client.Form);
        // Together these values hold '+', '/', '=', '&', '%' and a space, so they only come back
        // unchanged if the form body escapes them.
        Assert.Equal(("refresh_token", "a+b/c==", "weldavik 30", "s&c=t%"), (form["grant_type"], form["refresh_token"], form["client_id"], form["client_secret"]));
    }

    [Fact]
    public void SignInAddressCarriesTheScopeWhenTheAuthAddressHasAQuery()
    {
        var uri = new AuthenticationAdapterUriFactory(new List<IVersionSpecific>())
            .CreateClientRequestUri(Info, "weldavik-30", "s1", "openid", "http://127.0.0.1/oauth2code");

        var query = Fields(uri.Query);
        // scope is read through ContainsKey so a missing scope fails the assertion instead of
        // throwing KeyNotFoundException.
        Assert.Equal(("bridge", "openid", "weldavik-30"), (query["tenant"], query.ContainsKey("scope") ? query["scope"] : null, query["client_id"]));
    }
}
