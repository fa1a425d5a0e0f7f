/*
 * Builds string ids for favorites and favorite groups. Each id is a fixed prefix, the current Unix
 * time in seconds, and a per-kind counter padded to five digits. The counters are static, so ids
 * stay distinct within one process only while the counters keep increasing. For example, prefix
 * "TCF", time 1000 and counter 1 give "TCF100000001".
 */
using System;

namespace DalvoDex.player.utils
{
    public class IdUtils
    {


        #region id作成

        /// <summary>
        /// お気に入りに使用するIDを生成する
        /// </summary>
        /// <returns></returns>
        public static string makeFavoriteId()
        {
            // The counter increments before use, so the first id ends in 00001. "d5" is only a
            // minimum width, so counts above 99999 make the suffix longer.
            favorite_number++;
            long lUnixTime = getUnixTime(DateTime.Now);
            string ret = prefix_favorite + lUnixTime.ToString() + favorite_number.ToString("d5");
            return ret;
        }

        /// <summary>
        /// お気に入りグループに使用するIDを生成する
        /// </summary>
        /// <returns></returns>
        public static string makeGroupId()
        {
            group_number++;
            long lUnixTime = getUnixTime(DateTime.Now);
            string ret = prefix_group + lUnixTime.ToString() + group_number.ToString("d5");
            return ret;
        }



        /// <summary>
        /// Converts to UTC and takes whole seconds since the epoch. Any fraction of a second is
        /// truncated.
        /// </summary>
        public static long getUnixTime(DateTime dateTime)
        {
            dateTime = dateTime.ToUniversalTime();
            TimeSpan span = (dateTime - UNIX_EPOCH);
            return (long)span.TotalSeconds;
        }
        #endregion

        public static int favorite_number = 0;
        public static int group_number = 0;
        static string prefix_favorite = "TCF";
        static string prefix_group    = "TCG";
        /// <summary>
        /// The Kind is Unspecified, but DateTime subtraction ignores Kind, so the epoch acts as UTC
        /// midnight against the converted value.
        /// </summary>
        static DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, 0);
    }
}
