/*
 * Keeps four static CookieContainer properties shared across the process; MomoVideo.login creates
 * momoCookie on first use and reuses it.
 */
using System.Net;

namespace DalvoDex.player.core {
    public class CookieControl {
        public static CookieContainer nicoCookie { get; set; }
        public static CookieContainer sayMoveCookie { get; set; }
        public static CookieContainer himawariCookie { get; set; }
        public static CookieContainer momoCookie { get; set; }
    }
}
