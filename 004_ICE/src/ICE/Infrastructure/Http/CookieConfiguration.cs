/*
 * Cookie settings. Domain, expiry and max age are optional, Secure and HttpOnly are off unless
 * set, the path defaults to the root, and SameSite defaults to unspecified.
 */
using System;

namespace ICE.Infrastructure.Http
{
    public class CookieConfiguration
    {
        public string Domain { get; set; }


        public DateTimeOffset? Expires { get; set; }


        public bool Secure { get; set; }


        public bool HttpOnly { get; set; }


        public TimeSpan? MaxAge { get; set; }


        public string Path { get; set; } = "/";


        public CookieSameSiteMode SameSite { get; set; } = CookieSameSiteMode.Unspecified;
    }
}
