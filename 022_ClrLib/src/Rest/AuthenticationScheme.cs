namespace ClrLib.Rest
{
    /// <summary>
    /// How a token goes into the Authorization header: None as given, Basic as "Basic token",
    /// OAuth2 as "Bearer token".
    /// </summary>
    public enum AuthenticationScheme
    {
        None,
        Basic,
        OAuth2
    }
}
