/*
 * Reads the cookies that the WinINet cookie store holds for a URL, through P/Invoke into
 * wininet.dll. getIECookie is the public entry point.
 */
using System;
using System.Runtime.InteropServices; // for DllImport
using System.Text;

namespace DalvoDex.player.utils
{
    class HttpUtils
    {
        /// <summary>
        /// lpdwSize is in/out: it passes in the buffer size and comes back with the size WinINet
        /// needs or used.
        /// </summary>
        [DllImport("wininet.dll", EntryPoint = "InternetGetCookie")]
        static extern bool InternetGetCookie(
            string lpszUrl,
            string lpszCookieName,
            StringBuilder lpCookieData,
            ref UInt32 lpdwSize);

        [DllImport("wininet.dll", EntryPoint = "InternetSetCookie")]
        static extern bool InternetSetCookie(
            string lpszUrl,
            string lpszCookieName,
            string lpszCookieData);

        /// <summary>
        /// Starts with a 4096-character buffer. If WinINet reports a larger required size, the
        /// capacity is grown and the call is repeated. Returns "" when no cookie is found.
        /// Otherwise separators are rewritten, so "a=1; b=2" becomes "a=1, b=2".
        /// </summary>
        public static string getIECookie(string url)
        {
            // Cookieを入れるバッファを確保する
            StringBuilder cookieData = new StringBuilder(new string(' ', 4096), 4096);
            UInt32 size = (UInt32)cookieData.Length;
            bool found = InternetGetCookie(url, null, cookieData, ref size);

            // 必要なバッファーサイズが取得される。
            if (size > 4096)
            {
                cookieData.Capacity = (int)size;
                found = InternetGetCookie(url, null, cookieData, ref size);
            }
            if (!found)
            {
                // Cookieがない
                return "";
            }
            return cookieData.ToString().Replace(";", ",");
        }
    }
}
