/*
 * Decides whether a name counts as valid by checking it against a fixed set of site address
 * prefixes declared as constants.
 */
using System;

namespace DalvoDex.player
{
	class FileUtils
	{
		public const String nicovideo_uri = "http://www.nicovideo.jp";
		public const String nicodvd_uri = "http://dvd.nicovideo.jp";
		public const String saymove_uri = "http://say-move.org/";
		public const String momovideo_uri = "http://momovideo.net/";
        public const String himawari_uri = "http://himado.in/";
 
        /// <summary>
        /// Returns false for null, empty or whitespace-only input. Otherwise it returns true only
        /// when the untrimmed string starts with one of the five prefixes, compared
        /// case-sensitively, so leading spaces make every prefix test fail.
        /// </summary>
        public static Boolean validateFileName(String stFileName)
		{
			if ( (stFileName == null) || (stFileName.Trim().Length == 0) )
			{
				return false;
			}

			if ( stFileName.StartsWith(nicovideo_uri) )
			{
				return true;
			}
			if ( stFileName.StartsWith(saymove_uri) )
			{
				return true;
			}
            if (stFileName.StartsWith(nicodvd_uri))
            {
                return true;
            }
            if (stFileName.StartsWith(momovideo_uri))
            {
                return true;
            }
            if (stFileName.StartsWith(himawari_uri))
            {
                return true;
            }
					
			//判定失敗

			return false;
		}
	}
}
