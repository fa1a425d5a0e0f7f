/*
 * Static helpers for the player. They convert 32-bit integers to and from digit strings in any
 * base, turn comment color names or '#rgb'/'#rrggbb' codes into Color values, parse 14-digit
 * timestamps and build default folder paths. Both base conversions use the digit table from
 * getChar, and colorFromStr decodes hex codes by calling NToInt with base 16. The path helpers
 * need initialize() to run first, because execPath stays null until then. A shell launch helper
 * and file dialog filter strings complete the class.
 */
#define DEBUG
using System;
using System.Text;
using System.Diagnostics;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Web;
using Microsoft.Win32;

namespace DalvoDex.player.utils
{
    /// <summary>
    /// Sealed, with a private constructor, so it is used only through its static members.
    /// </summary>
    public sealed class TenUtils
    {
        /// <summary>
        /// Shared by every path helper; it stays null until initialize() runs.
        /// </summary>
        private static String execPath = null;
        private TenUtils()
        {
        }
        /// <summary>
        /// パスなどを初期化
        /// </summary>
        public static void initialize()
        {
            // Application.StartupPath is the folder of the running executable, so later path
            // helpers build on that folder.
            execPath = Application.StartupPath;
        }
        /// <summary>
        /// アプリケーションの初期パスを取得します。
        /// </summary>
        /// <returns></returns>
        public static string getStartupPath()
        {
            // Returns null if initialize() has not run; the default path helpers then yield
            // "\favorite" or "\group", because C# concatenation treats null as empty.
            return execPath;
        }

        /// <summary>
        /// IntからDumpがあらわす数に変換します。
        /// </summary>
        /// <param name="a">数値</param>
        /// <param name="keta">指定桁数</param>
        /// <returns></returns>
        public static string IntToN(int a, int sp, int keta)
        {
            // Pads with leading zeros until the text is at least keta characters long and never
            // truncates it, e.g. IntToN(255, 16, 4) gives "ff" and then "00ff".
            String result = ByteToN( BitConverter.GetBytes( a ), sp );
            for( ; result.Length < keta; result = "0"+result )
            {
            }
            return result;
        }

        /// <summary>
        /// IntからDumpがあらわす数に変換します。
        /// </summary>
        /// <param name="a">数値</param>
        /// <param name="sp">Dump変換の数</param>
        /// <returns></returns>
        public static string IntToN(int a, int sp)
        {
            // Same conversion without padding; the int's bytes are read back as unsigned, so
            // negative values come out as large numbers, e.g. -1 in base 16 gives "ffffffff".
            return ByteToN( BitConverter.GetBytes( a ), sp );
        }

        /// <summary>
        /// BitConverterで変換したbyte列をDumpがあらわす数に変換します。
        /// </summary>
        /// <param name="b">BitConverterで変換したbyte列</param>
        /// <param name="sp">Dump変換の数</param>
        /// <returns></returns>
        public static string ByteToN(byte[] b, int sp)
        {
            // Reads the first four bytes as an unsigned 32-bit value, so the sign bit becomes part
            // of the magnitude; widening to long keeps the division arithmetic non-negative.
            long a = BitConverter.ToUInt32(b,0);
            long ret = a;

            // Digit symbols for the base: '0'-'9' and then 'a' onward, so base 16 uses 0-9a-f.
            char[] s = getChar( sp );

            string retval = String.Empty;
            long x = 0;
            while( true )
            {
                // The last (most significant) digit is prepended and ends the loop; a value of 0
                // yields "0".
                if( ret < sp )
                {
                    retval = ((char)s[ret]) + retval;
                    break;
                }
                else
                {
                    // Repeated division peels off the least significant digit first, so each digit
                    // is prepended. For 255 in base 16: 255 % 16 = 15 gives 'f', 255 / 16 = 15,
                    // and then 15 < 16 adds another 'f', giving "ff".
                    x = ret % sp;
                    ret = ret / sp;
                    retval = ((char)s[x]) + retval;
                }
            }
            return retval;
        }

        /// <summary>
        /// DumpがあらわすStringをIntに変換します。
        /// </summary>
        /// <param name="s">引数のStringはあくまでDumpの数表現 3a のようなものです。</param>
        /// <param name="sp">Dumpの変換の数</param>
        /// <returns></returns>
        public static int NToInt(String s, int sp)
        {
            // Reverses ByteToN: the unsigned value is reinterpreted as a signed int, so "ffffffff"
            // in base 16 returns -1.
            return BitConverter.ToInt32( NToByte( s, sp), 0 );
        }

        /// <summary>
        /// DumpがあらわすStringをbyteの列に変換します。
        /// </summary>
        /// <param name="s">引数のStringはあくまでDumpの数表現 3a のようなものです。</param>
        /// <param name="sp">Dumpの変換の数</param>
        /// <returns></returns>
        public static byte[] NToByte(String s, int sp)
        {
            // Lowercasing lets uppercase hex digits match the lowercase letters that getChar
            // produces.
            s = s.ToLower();

            char[] sp9 = getChar( sp ) ;

            long value9 = 0 ;

            int l = s.Length;
            int power = 0;

            // Walks from the rightmost character, so power counts up from 0 at the least
            // significant digit.
            for( int i = l-1; i >= 0; i-- )
            {
                power = l-i-1;

                char at = s[i];
                int a = Array.IndexOf( sp9, at );
                // Any character outside the digit table for this base (including '#' or
                // whitespace) makes the whole conversion throw IndexOutOfRangeException.
                if ( a < 0 ) throw new IndexOutOfRangeException();
                // Adds digit × base^position, e.g. "3a" in base 16 gives 10×1 + 3×16 = 58.
                value9 += a * (long)Math.Pow( sp, power );
            }

            // Only the low 32 bits are kept, so longer inputs wrap instead of failing.
            UInt32 val = (UInt32)(value9 & 0xffffffff);

            // Four bytes in machine byte order, the same order that BitConverter.ToInt32 reads
            // back in NToInt.
            byte[] bb = BitConverter.GetBytes( val );
            return bb;
        }

        /// <summary>
        /// 指定された数のフォーマット表現をする文字の配列を返します。
        /// </summary>
        /// <param name="count">文字の配列を生成する数</param>
        /// <returns></returns>
        public static char[] getChar(int count)
        {
            // Array length equals count, so it holds exactly one symbol per digit value of the
            // base.
            char[] chr = new char[count];

            // The first ten slots get '0' (0x30) through '9'.
            for( int i = 0; i < 10 && i < count; i ++ )
            {
                chr[i]=(char)((ushort)0x30+(ushort)i);
            }
            // Slots from 10 upward get 'a' (0x61), 'b' and so on, e.g. count 16 ends at 'f'.
            if( count > 10 )
            {
                for( int i = 0; i < count-10; i++ )
                {
                    chr[i+10]=(char)((ushort)0x61+(ushort)i);
                }
            }

            return chr;
        }

        /// <summary>
        /// アマゾンへのジャンプURL
        /// </summary>
        private const string amazonUrl = "http://www.amazon.co.jp/?_encoding=UTF8&camp=247&creative=1211&linkCode=ur2&tag=YOUR_ASSOCIATE_TAG";
        
        /// <summary>
        /// アマゾンにジャンプします。
        /// </summary>
        public static void goToAmazon()
        {
            // Process.Start with a URL string hands it to the shell, which opens the default
            // browser.
            Process.Start( amazonUrl );
        }
        
        /// <summary>
        /// 正規表現
        /// </summary>
        public static Regex regExColor = new Regex( regEx_colorPattern );
        /// <summary>
        /// Captures three to six characters from a-f, A-F, 0-9 and underscore after '#' into the
        /// colorValue group. It is not anchored, so it also finds a code inside longer text.
        /// </summary>
        private const string regEx_colorPattern = "#(?<colorValue>[a-f_A-F_0-9]{3,6})";

        /// <summary>
        /// コメントで使用できる色の一覧
        /// </summary>
        public static string[] colorArray = new string[] { "white" 
                , "red", "pink", "orange"
                , "yellow", "green", "cyan"
                , "blue", "purple", "black"
                };
        /// <summary>
        /// 色のチェック
        /// </summary>
        /// <param name="stColor"></param>
        /// <returns></returns>
        public static bool checkColor( string stColor )
        {
            // An exact, case-sensitive match against colorArray; "Red" or "#ff0000" return false,
            // and so does null.
            bool result = false;

            foreach ( string color in colorArray )
            {
                if ( color.Equals( stColor ) )
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// コメントで使用できる色情報を取得します。
        /// </summary>
        /// <param name="commentColor">コメントの色指定</param>
        /// <returns></returns>
        public static System.Drawing.Color getCommentColor(string commentColor)
        {
            // Unknown names that do not start with '#' fall through to this white default.
            System.Drawing.Color result = System.Drawing.Color.White;
            switch( commentColor )
            {
            case "white":
                result = System.Drawing.Color.White;
                break;
            case "red":
                result = System.Drawing.Color.Red;
                break;
            case "pink":
                result = System.Drawing.Color.Pink;
                break;
            case "orange":
                result = System.Drawing.Color.Orange;
                break;
            case "yellow":
                result = System.Drawing.Color.Yellow;
                break;
            case "green":
                result = System.Drawing.Color.Green;
                break;
            case "cyan":
                result = System.Drawing.Color.Cyan;
                break;
            case "blue":
                result = System.Drawing.Color.Blue;
                break;
            case "purple":
                result = System.Drawing.Color.Purple;
                break;
            case "black":
                // Black is mapped to the near-black RGB (7,7,7) rather than Color.Black.
                result = System.Drawing.Color.FromArgb( 7,7,7 );
                break;
            default:
                // A null commentColor also lands here, where StartsWith throws
                // NullReferenceException.
                if( commentColor.StartsWith( "#" ) )
                {
                    result = colorFromStr( commentColor );
                }
                break;
            }
            
            return result;
        }
        
        /// <summary>
        /// HTMLのカラー表現からColor表現への変換
        /// </summary>
        /// <param name="commentColor"></param>
        /// <returns></returns>
        public static System.Drawing.Color colorFromStr( string commentColor )
        {
            // Any other prefix throws below, so callers must pass a string beginning with '#'.
            if( commentColor.StartsWith( "#" ) )
            {
                string colorVal = commentColor.Substring(1);
                // Only the three-digit form is expanded. Other lengths go on as given.
                if (colorVal.Length == 3)
                {
                    // #rgbの省略形は#rrggbbにする
                    colorVal = new string(new char[] { colorVal[0], colorVal[0], colorVal[1], colorVal[1], colorVal[2], colorVal[2] });
                }
                // Adding "ff" in front makes the alpha byte fully opaque, e.g. "#f80" becomes
                // "ff8800" and then "ffff8800".
                colorVal = "ff" + colorVal;
                // A hex parse through the base conversion helpers; invalid hex characters throw
                // IndexOutOfRangeException here.
                int colorValue = NToInt(colorVal, 16);
                // FromArgb(int) reads the packed value as 0xAARRGGBB, so "ffff8800" is opaque
                // orange (255, 136, 0).
                System.Drawing.Color color = Color.FromArgb( colorValue );
                return color;
            }
            else
            {
                throw new Exception( "不正なコマンドです。" );
            }
        }

        /// <summary>
        /// 日時情報の取得
        /// </summary>
        /// <param name="stValue">yyyyMMddhhmmss</param>
        /// <returns></returns>
        public static DateTime getDateTime( String stValue )
        {
            // Requires exactly 14 characters laid out as year(4), month(2), day(2), hour(2),
            // minute(2) and second(2).
            if( stValue.Length != 14 )
            {
                throw new Exception( "不正な日時です。" );
            }
            string stTmp = stValue.Substring( 0, 4 );
            // Int32.Parse throws FormatException on non-digits in any field.
            int year = Int32.Parse( stTmp );
            stTmp = stValue.Substring( 4, 2 );
            int month = Int32.Parse( stTmp );
            stTmp = stValue.Substring( 6, 2 );
            int day = Int32.Parse( stTmp );
            stTmp = stValue.Substring( 8, 2 );
            int hour = Int32.Parse( stTmp );
            stTmp = stValue.Substring( 10, 2 );
            int minute = Int32.Parse( stTmp );
            stTmp = stValue.Substring( 12, 2 );
            int second = Int32.Parse( stTmp );

            // The DateTime constructor throws ArgumentOutOfRangeException for impossible values
            // such as month 13 or hour 24. Hours are on the 24-hour clock and milliseconds are
            // zero.
            DateTime dt = new DateTime( year, month, day, hour, minute, second, 0 );
            return dt;
        }
        
        /// <summary>
        /// お気に入りファイルの既定の保存先
        /// </summary>
        public static string getDefaultFavoritePath()
        {
            // A subfolder of the startup folder; it relies on initialize() having set execPath.
            return getStartupPath() + @"\favorite";
        }

        /// <summary>
        /// 連続再生リストファイルの既定の保存先
        /// </summary>
        public static string getDefaultGroupPath()
        {
            // Same rule as the favorite path: the "group" subfolder under the startup folder.
            return getStartupPath() + @"\group";
        }

        /// <summary>
        /// ファイルフィルタ
        /// </summary>
        public static string fileFilter = "メディアファイル|*.wmv;*.wma;*.asf;*.mp3;*.avi;*.flv;*.swf;*.mp4;*.mkv;*.ogg|すべてのファイル(*.*)|*.*";
        /// <summary>
        /// 画像でグラフを保存するときのフィルタ
        /// </summary>
        public static string graphImageFileFilter = "GIFファイル|*.gif|JPEGファイル|*.jpg|PNGファイル|*.png|ビットマップファイル|*.bmp|TIFFファイル|*.tiff";
    }
}
