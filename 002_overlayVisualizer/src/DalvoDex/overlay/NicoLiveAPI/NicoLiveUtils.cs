/*
 * Converts between DateTime values and Unix-time seconds.
 */
using System;

namespace DalvoDex.overlay.NicoLiveAPI
{
	#region ツール
	public class NicoLiveUtils
	{
		// UNIX時間の開始の日付
		private static DateTime UNIX_EPOCH = new DateTime( 1970, 1, 1, 0, 0, 0, 0 );

		public static long getUnixTime( DateTime dateTime )
		{
			dateTime = dateTime.ToUniversalTime();
			TimeSpan timeSpan = dateTime - UNIX_EPOCH;
			// The cast cuts off fractions of a second.
			return ( long ) timeSpan.TotalSeconds;
		}

		public static DateTime getUnixDateTime( long lvalue )
		{
			// Starts at 09:00 rather than midnight, so the result is the Unix time shifted nine
			// hours ahead: 0 gives 1970-01-01 09:00.
			DateTime dt = new DateTime(1970, 1, 1, 9, 0, 0);
			dt = dt.AddSeconds(lvalue);
			return dt;
		}
	}//ニコ生ツール
	#endregion
}
