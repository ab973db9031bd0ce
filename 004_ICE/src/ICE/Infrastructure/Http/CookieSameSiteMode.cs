namespace ICE.Infrastructure.Http
{
    /// <summary>
    /// Same-site cookie modes. Unspecified is -1, so 0 means None and not unset.
    /// </summary>
    public enum CookieSameSiteMode
    {
        // Summary:
        //     No SameSite field will be set, the client should follow its default cookie policy.
        Unspecified = -1,
        //
        // Summary:
        //     Indicates the client should disable same-site restrictions.
        None = 0,
        //
        // Summary:
        //     Indicates the client should send the cookie with "same-site" requests, and with
        //     "cross-site" top-level navigations.
        Lax = 1,
        //
        // Summary:
        //     Indicates the client should only send the cookie with "same-site" requests.
        Strict = 2,

    }
}
