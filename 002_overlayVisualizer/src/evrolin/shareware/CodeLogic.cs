/*
 * Issues and checks share codes made of four five-character base-36 groups, and trial codes that
 * hide a date. codePublish packs app id, major and minor version and user code, with random shifts
 * and sign flags, into four integers. The fourth integer repeats the other fields so it acts as a
 * checksum. codeAnalyze parses the groups, splits them back into fields, rebuilds the fourth group
 * to compare, then removes the shifts. trialCodePublish and getTrialDate undo each other only when
 * given the same trialParam.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

using evrolin.shareware.utils;
using evrolin.shareware.data;

namespace evrolin.shareware
{
    public class CodeLogic
    {
        private const string regCodePattern = @"^(?<code1>[0-9A-Z]{5})-(?<code2>[0-9A-Z]{5})-(?<code3>[0-9A-Z]{5})-(?<code4>[0-9A-Z]{5})$";
        private static Regex regExCode = new Regex(regCodePattern);

        #region シェアコード

        public AnalyzeInfo codeAnalyze(string shareCode)
        {
            // 23 is four groups of five characters plus three dashes.
            if (shareCode == null || shareCode.Length != 23)
            {
                throw new Exception("不正なシェアウェアコードです。");
            };

            AnalyzeInfo analyzeInfo = new AnalyzeInfo();

            Match m = regExCode.Match(shareCode);
            if (!m.Success)
            {
                throw new Exception("不正なシェアウェアコードです。");
            }

            string code1 = m.Groups["code1"].ToString();
            string code2 = m.Groups["code2"].ToString();
            string code3 = m.Groups["code3"].ToString();
            string code4 = m.Groups["code4"].ToString();

            int c1 = CodeUtils.NToInt(code1, 36);
            int c2 = CodeUtils.NToInt(code2, 36);
            int c3 = CodeUtils.NToInt(code3, 36);
            int c4 = CodeUtils.NToInt(code4, 36);

            // Each group is split by decimal position: the digit at 10^7 is a flag sum, and the
            // remainder holds two values at 10^5 and below.
            int t1 = c1 % 10000000;
            int t2 = c2 % 10000000;
            int t3 = c3 % 10000000;

            int flagCode = c1 / 10000000;

            // The local appShiftCode holds what codePublish wrote as securityAppId, and appId_t1
            // holds securityMajorVersion.
            int appShiftCode = t1 / 100000;
            t1 = t1 % 100000;
            int appId_t1 = t1 / 1000;
            analyzeInfo.minorVersion = t1 % 1000;

            int flagCode2 = c2 / 10000000;

            analyzeInfo.appShiftCode = t2 / 100000;
            int userCode_t2 = t2 % 100000;

            int flagCode3 = c3 / 10000000;

            analyzeInfo.majorShiftCode = t3 / 100000;
            analyzeInfo.userShiftCode = t3 % 100000;

            // The three flag digits are 3a+2m, 3m+2u and 3u+2a. These weighted sums invert them
            // exactly. For example, a=1, m=0, u=1 gives digits 3, 2 and 5, and (27-12+20)/35 = 1
            // for the app flag.
            analyzeInfo.appFlagCode = (flagCode * 9 - flagCode2 * 6 + flagCode3 * 4) / 35;
            analyzeInfo.majorFlagCode = (flagCode * 4 + flagCode2 * 9 - flagCode3 * 6) / 35;
            analyzeInfo.userFlagCode = (-1 * flagCode * 6 + flagCode2 * 4 + flagCode3 * 9) / 35;

            // Rebuilds the fourth group in the same layout codePublish uses for part4. Any
            // mismatch rejects the code.
            int c4test = (analyzeInfo.appFlagCode * 2 + analyzeInfo.userFlagCode * 2 + analyzeInfo.majorFlagCode) * 10000000
                       + appId_t1 * 100000 + appShiftCode * 10000 + analyzeInfo.minorVersion * 1000
                       + userCode_t2;

            if (c4test != c4)
            {
                throw new Exception("不正なシェアウェアコードです。");
            };

            // A flag of 1 means codePublish added a non-negative shift, so the shift is subtracted
            // back. Otherwise the stored absolute value is added.
            if (analyzeInfo.appFlagCode == 1)
            {
                analyzeInfo.appId = appShiftCode - analyzeInfo.appShiftCode;
            }
            else
            {
                analyzeInfo.appId = appShiftCode + analyzeInfo.appShiftCode;
            }

            if (analyzeInfo.majorFlagCode == 1)
            {
                analyzeInfo.majorVersion = appId_t1 - analyzeInfo.majorShiftCode;
            }
            else
            {
                analyzeInfo.majorVersion = appId_t1 + analyzeInfo.majorShiftCode;
            }

            if (analyzeInfo.userFlagCode == 1)
            {
                analyzeInfo.userCode = userCode_t2 - analyzeInfo.userShiftCode;
            }
            else
            {
                analyzeInfo.userCode = userCode_t2 + analyzeInfo.userShiftCode;
            }

            return analyzeInfo;
        }

        /// <summary>
        /// Each value is offset by a random shift that keeps it between 1 and 99, or between 1 and
        /// 99999 for the user code. The sign of each shift becomes a 0/1 flag, and only the shift's
        /// absolute value is stored. The largest part1, 59999999, still fits in five base-36
        /// characters (36^5 = 60466176).
        /// </summary>
        public string codePublish(CodeInfo codeInfo)
        {
            string publishCode = "";

            int appShiftCode = createAppShiftCode(codeInfo.appInfo.appId);
            int majorVersionShiftCode = createMajorVersionShiftCode(codeInfo.appInfo.majorVersion);
            int userCodeShiftCode = createUserShiftCode(codeInfo.userCode);

            int securityAppId = codeInfo.appInfo.appId + appShiftCode;
            int securityMajorVersion = codeInfo.appInfo.majorVersion + majorVersionShiftCode;
            int securityUserCode = codeInfo.userCode + userCodeShiftCode;

            int appIdIsPositive = 1;
            if (appShiftCode < 0)
            {
                appIdIsPositive = 0;
                appShiftCode = Math.Abs(appShiftCode);
            }
            int majorVersionIsPositive = 1;
            if (majorVersionShiftCode < 0)
            {
                majorVersionIsPositive = 0;
                majorVersionShiftCode = Math.Abs(majorVersionShiftCode);
            }
            int userCodeIsPositive = 1;
            if (userCodeShiftCode < 0)
            {
                userCodeIsPositive = 0;
                userCodeShiftCode = Math.Abs(userCodeShiftCode);
            }

            // The flag digit is 3×app flag + 2×major flag, and this pattern rotates through part2
            // and part3 so codeAnalyze can solve for each flag.
            int part1 = (appIdIsPositive * 3 + majorVersionIsPositive * 2) * 10000000
                      + securityAppId * 100000 + securityMajorVersion * 1000 + codeInfo.appInfo.minorVersion;

            int part2 = (majorVersionIsPositive * 3 + userCodeIsPositive * 2) * 10000000
                      + appShiftCode * 100000 + securityUserCode;

            int part3 = (userCodeIsPositive * 3 + appIdIsPositive * 2) * 10000000
                      + majorVersionShiftCode * 100000 + userCodeShiftCode;

            int part4 = (appIdIsPositive * 2 + userCodeIsPositive * 2 + majorVersionIsPositive) * 10000000
                      + securityMajorVersion * 100000 + securityAppId * 10000 + codeInfo.appInfo.minorVersion * 1000 + securityUserCode;

            publishCode = CodeUtils.IntToN(part1, 36);
            publishCode = publishCode + "-" + CodeUtils.IntToN(part2, 36);
            publishCode = publishCode + "-" + CodeUtils.IntToN(part3, 36);
            publishCode = publishCode + "-" + CodeUtils.IntToN(part4, 36);

            publishCode = publishCode.ToUpper();
            return publishCode;
        }

        /// <summary>
        /// A random byte is redrawn until it falls in [0, width], then shifted by minNumber. For
        /// example, appId 1 gives width 98, and byte 40 gives shift 40 and a securityAppId of 41.
        /// </summary>
        private int createAppShiftCode(int appId)
        {
            int minNumber = -1 * appId + 1;
            int maxNumber = 99 - appId;

            byte[] bytes = new byte[1];

            int width = (maxNumber - minNumber);

            int shiftCode = -1;

            RNGCryptoServiceProvider rngCrypto = new RNGCryptoServiceProvider();
            while (shiftCode < 0 || shiftCode > width)
            {
                rngCrypto.GetBytes(bytes);
                shiftCode = (int)bytes[0];
            }
            shiftCode = shiftCode + minNumber;
            return shiftCode;
        }

        /// <summary>
        /// Same sampling as the app shift, keeping majorVersion plus shift between 1 and 99.
        /// </summary>
        private int createMajorVersionShiftCode(int majorVersion)
        {
            int minNumber = -1 * majorVersion + 1;
            int maxNumber = 99 - majorVersion;

            byte[] bytes = new byte[1];

            int width = (maxNumber - minNumber);

            int shiftCode = -1;

            RNGCryptoServiceProvider rngCrypto = new RNGCryptoServiceProvider();
            while (shiftCode < 0 || shiftCode > width)
            {
                rngCrypto.GetBytes(bytes);
                shiftCode = (int)bytes[0];
            }
            shiftCode = shiftCode + minNumber;
            return shiftCode;
        }

        /// <summary>
        /// Draws 32-bit random values until one falls in [0, width]. This keeps userCode plus shift
        /// between 1 and 99999, so it fits below the 10^5 position.
        /// </summary>
        private int createUserShiftCode(int userCode)
        {
            int minNumber = -1 * userCode + 1;
            int maxNumber = 99999 - userCode;

            byte[] bytes = new byte[4];

            int width = (maxNumber - minNumber);

            int shiftCode = -1;

            RNGCryptoServiceProvider rngCrypto = new RNGCryptoServiceProvider();
            while (shiftCode < 0 || shiftCode > width)
            {
                rngCrypto.GetBytes(bytes);
                shiftCode = BitConverter.ToInt32(bytes, 0);
            }
            shiftCode = shiftCode + minNumber;
            return shiftCode;
        }

        #endregion

        #region トライアルコード
        
        /// <summary>
        /// Random.Next excludes the upper bound, so the result is in [10001, 65534]. The same value
        /// must be kept for getTrialDate.
        /// </summary>
        public int createTrialParam()
        {
            Random r = new Random();
            int trialParam = r.Next(10001, 65535);
            return trialParam;
        }

        /// <summary>
        /// Splits unixTime into quotient m1 and remainder m2 by trialParam, then splits each into
        /// base-256 digits. These are repacked and multiplied by trialParam, and the digit sum is
        /// added as a checksum below trialParam. For example, 1000000 with 10001 gives m1=99 and
        /// m2=9901, so a1=0, a2=99, b1=38, b2=173 and the checksum is 310.
        /// </summary>
        public string trialCodePublish(DateTime trialDate, int trialParam)
        {
            long unixTime = CodeUtils.getUnixTime(trialDate);

            long m1 = unixTime / trialParam;
            long m2 = unixTime - trialParam * m1;

            long a1 = m1 / 256;
            long a2 = m1 - a1 * 256;

            long b1 = m2 / 256;
            long b2 = m2 - b1 * 256;

            long code = ((a2 * 256 + b1) * 500000 + b2 * 1000 + a1) * trialParam + a1 + a2 + b1 + b2;

            string trialCode = CodeUtils.longToN(code, 36);
            return trialCode;
        }

        /// <summary>
        /// Reverses trialCodePublish step by step. Decoding relies on a1 staying below 1000, so
        /// unixTime divided by trialParam must be under 256000. A wrong trialParam almost always
        /// fails the checksum and throws.
        /// </summary>
        public DateTime getTrialDate(string trialCode, int trialParam)
        {
            long code = CodeUtils.NToLong(trialCode, 36);

            long c1 = code / trialParam;
            long c2 = code - c1 * trialParam;

            long d1 = c1 / 500000;
            long d2 = c1 - d1 * 500000;

            long e1 = d1 / 256;
            long e2 = d1 - e1 * 256;

            long f1 = d2 / 1000;
            long f2 = d2 - f1 * 1000;

            long m = f2 * 256 + e1;
            long m1 = e2 * 256 + f1;

            if (c2 != (f2 + e1 + e2 + f1))
            {
                throw new Exception("不正なトライアルコードです。");
            }

            long unixTime = m * trialParam + m1;

            DateTime trialDate = CodeUtils.getDateTime(unixTime);
            return trialDate;
        }
        #endregion
    }
}
