/*
 * Converts between integers and text in base sp, using the digits 0-9 followed by lowercase
 * letters, and between DateTime and Unix seconds. The int conversions pass through BitConverter
 * byte arrays. Encoding reads them as unsigned 32-bit, and decoding keeps only the low 32 bits.
 * Decoding lowercases its input, so upper- and lowercase digits parse alike.
 */
using System;
using System.Text;

namespace evrolin.shareware.utils
{
    public sealed class CodeUtils
    {
        private static DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, 0);

        #region 数値⇔Nで対となるメソッド
        /// <summary>
        /// Left-pads with '0' to at least keta characters. A longer result is not cut.
        /// </summary>
        public static string IntToN(int a, int sp, int keta)
        {
            string code = ByteToN(BitConverter.GetBytes(a), sp);
            while (code.Length < keta)
            {
                code = "0" + code;
            }
            return code;
        }

        public static string IntToN(int a, int sp)
        {
            string code = ByteToN(BitConverter.GetBytes(a), sp);
            return code;
        }

        public static string longToN(long a, int sp)
        {
            string code = LongByteToN(BitConverter.GetBytes(a), sp);
            return code;
        }

        /// <summary>
        /// 符号無し整数から変換
        /// </summary>
        /// <param name="b"></param>
        /// <param name="sp"></param>
        /// <returns></returns>
        public static string ByteToN(byte[] b, int sp)
        {
            long uiVal = BitConverter.ToUInt32(b, 0);
            long amari = uiVal;

            char[] mojiArr = getChar(sp);
            string rtn = String.Empty;
            long shou = 0;
            while (true)
            {
                //割り切れない場合はループを抜ける
                if (amari < sp)
                {
                    rtn = mojiArr[amari] + rtn;
                    break;
                }
                shou = amari % sp;
                amari = amari / sp;

                rtn = mojiArr[shou] + rtn;
            }
            return rtn;
        }

        /// <summary>
        /// Same division loop on a signed long. It expects a non-negative value, because a negative
        /// one would index the digit table below zero.
        /// </summary>
        public static string LongByteToN(byte[] b, int sp)
        {
            long l = BitConverter.ToInt64(b, 0);
            long amari = l;

            char[] mojiArr = getChar(sp);
            string rtn = String.Empty;
            long shou = 0;
            while (true)
            {
                //割り切れない場合はループを抜ける
                if (amari < sp)
                {
                    rtn = mojiArr[amari] + rtn;
                    break;
                }
                shou = amari % sp;
                amari = amari / sp;

                rtn = mojiArr[shou] + rtn;
            }
            return rtn;
        }

        /// <summary>
        /// 進数から整数値に返す
        /// </summary>
        /// <param name="s"></param>
        /// <param name="sp"></param>
        /// <returns></returns>
        public static int NToInt(string s, int sp)
        {
            return BitConverter.ToInt32(NToByte(s, sp), 0);
        }

        public static long NToLong(string s, int sp)
        {
            return BitConverter.ToInt64(NToLongByte(s, sp), 0);
        }

        /// <summary>
        /// 進数からByte配列に返す
        /// </summary>
        /// <param name="s"></param>
        /// <param name="sp"></param>
        /// <returns></returns>
        public static byte[] NToByte(string s, int sp)
        {
            s = s.ToLower();
            char[] mojiArr = getChar(sp);

            long shou = 0;

            int keta = 0;
            for (int i = s.Length - 1; i >= 0; i--)
            {
                keta = s.Length - i - 1;
                char moji = s[i];
                int idx = Array.IndexOf(mojiArr, moji);
                if (idx < 0)
                {
                    throw new IndexOutOfRangeException();
                }
                shou += idx * ((long)Math.Pow((double)sp, (double)keta));
            }
            uint uiVal = (uint)(shou & 0x00000000ffffffff);
            byte[] rev = BitConverter.GetBytes(uiVal);
            return rev;
        }

        /// <summary>
        /// Same as NToByte but accumulates into a ulong and keeps all 64 bits.
        /// </summary>
        public static byte[] NToLongByte(string s, int sp)
        {
            s = s.ToLower();
            char[] mojiArr = getChar(sp);

            ulong shou = 0;
            int keta = 0;
            for (int i = s.Length - 1; i >= 0; i--)
            {
                keta = s.Length - i - 1;
                char moji = s[i];
                int idx = Array.IndexOf(mojiArr, moji);
                if (idx < 0)
                {
                    throw new IndexOutOfRangeException();
                }
                shou += (ulong)idx * ((ulong)Math.Pow((double)(sp), (double)keta));
            }
            byte[] rev = BitConverter.GetBytes(shou);
            return rev;

        }
        #endregion

        /// <summary>
        /// 文字配列を返すメソッド
        /// 
        /// </summary>
        /// <param name="count">進数</param>
        /// <returns></returns>
        public static char[] getChar(int count)
        {
            char[] rtn = new char[count];

            //0～9
            for (int i = 0; i < 10 && i < count; i++)
            {
                rtn[i] = (char)((ushort)0x30 + (ushort)i);
            }

            //a～
            if (count > 10)
            {
                for (int i = 0; i < (count - 10); i++)
                {
                    rtn[i + 10] = (char)((ushort)0x61 + (ushort)i);
                }
            }

            return rtn;
        }

        /// <summary>
        /// Converts to UTC and truncates to whole seconds, so a round trip through getDateTime
        /// drops the fraction of a second.
        /// </summary>
        public static long getUnixTime(DateTime dateTime)
        {
            dateTime = dateTime.ToUniversalTime();
            TimeSpan span = (dateTime - UNIX_EPOCH);
            return (long)span.TotalSeconds;
        }

        /// <summary>
        /// Adds the seconds to the UTC epoch and returns local time.
        /// </summary>
        public static DateTime getDateTime(long unixTime)
        {
            DateTime rtn = UNIX_EPOCH.AddSeconds(unixTime);
            rtn = rtn.ToLocalTime();
            return rtn;
        }
    }
}
