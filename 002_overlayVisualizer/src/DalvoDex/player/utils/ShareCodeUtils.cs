/*
 * Decides which feature levels the user may use. A decoded share code is checked when present, and
 * trial dates are used when it is not. shareCodeAnalyze decodes through CodeLogic and rejects
 * codes for another app id or a major version below minMajorVersion. The isShareLevel5 and
 * isShareLevel6 overloads accept either OptionInfo or its separate parts, and a null analysis
 * always falls back to isTrial.
 */
using evrolin.shareware;
using evrolin.shareware.data;
using System;
using DalvoDex.player.data;

namespace DalvoDex.player.utils
{
    public class ShareCodeUtils
    {
        public const int allowAppId = 1;
        public const int minMajorVersion = 5;
        public const int trialLimitDay = 14;

        /// <summary>
        /// CodeLogic.codeAnalyze already throws on malformed codes. This method adds the app id and
        /// minimum-version checks and throws the same message for both.
        /// </summary>
        public static AnalyzeInfo shareCodeAnalyze(string shareCode)
        {
            CodeLogic logic = new CodeLogic();
            AnalyzeInfo analyzeInfo = logic.codeAnalyze(shareCode);

            if (analyzeInfo.appId != allowAppId)
            {
                throw new Exception("不正なシェアウェアコードです。");
            }
            if (analyzeInfo.majorVersion < minMajorVersion)
            {
                throw new Exception("不正なシェアウェアコードです。");
            }
            return analyzeInfo;
        }

        /// <summary>
        /// Uses orderStartDate as the start date. Its null branch gives the same result as the
        /// three-argument overload.
        /// </summary>
        public static bool isShareLevel5(OptionInfo optionInfo)
        {
            if (optionInfo.shareCodeAnalyze == null)
            {
                if (isTrial(optionInfo.trialDate, optionInfo.orderStartDate))
                {
                    return true;
                }
                return false;
            }

            return isShareLevel5(optionInfo.shareCodeAnalyze, optionInfo.trialDate, optionInfo.orderStartDate);
        }

        public static bool isShareLevel5(AnalyzeInfo analyzeinfo, DateTime trialDate, DateTime startDate)
        {
            if (analyzeinfo == null)
            {
                if (isTrial(trialDate, startDate))
                {
                    return true;
                }
                return false;
            }

            if (analyzeinfo.appId != allowAppId)
            {
                return false;
            }
            // A code with major version 6 or higher also passes, so level 6 implies level 5.
            if (analyzeinfo.majorVersion >= 5)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same as isShareLevel5(OptionInfo), but with the caller's startDate in place of
        /// orderStartDate.
        /// </summary>
        public static bool isShareLevel5(OptionInfo optionInfo, DateTime startDate)
        {
            return isShareLevel5(optionInfo.shareCodeAnalyze, optionInfo.trialDate, startDate);
        }

        public static bool isShareLevel6(OptionInfo optionInfo, DateTime startDate)
        {
            return isShareLevel6(optionInfo.shareCodeAnalyze, optionInfo.trialDate, startDate);
        }

        public static bool isShareLevel6(OptionInfo optionInfo)
        {
            return isShareLevel6(optionInfo.shareCodeAnalyze, optionInfo.trialDate, optionInfo.orderStartDate);
        }

        public static bool isShareLevel6(AnalyzeInfo analyzeinfo, DateTime trialDate, DateTime startDate)
        {
            if (analyzeinfo == null)
            {
                return isTrial(trialDate, startDate);
            }

            // Both conditions are needed: the right app id and a major version of at least 6.
            return analyzeinfo.appId == allowAppId && analyzeinfo.majorVersion >= 6;
        }

        /// <summary>
        /// True while trialDate is now or later. Also true after it has passed if startDate is on
        /// or before trialDate. For example, a trialDate three days ahead gives true, and a past
        /// trialDate with an earlier startDate still gives true.
        /// </summary>
        public static bool isTrial(DateTime trialDate, DateTime startDate)
        {
            //トライアル期間中？
            if ((trialDate - DateTime.Now).TotalMilliseconds >= 0)
            {
                return true;
            }

            //起動日が購入前でトライアル期間が含まれている？
            if ((trialDate - startDate).TotalMilliseconds >= 0)
            {
                return true;
            }
            return false;
        }
    }
}
