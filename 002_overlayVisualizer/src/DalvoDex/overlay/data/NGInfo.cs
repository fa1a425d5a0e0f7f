/*
 * Holds one NG entry: its NGInfoType, its text, the isRegExp and isPenultyOut flags, and an
 * optional compiled Regex. The class is marked serializable.
 */
using System;
using System.Text.RegularExpressions;

namespace DalvoDex.overlay.data
{
    [Serializable]
    public class NGInfo
    {
        public const string type_id = "id";
        public const string type_comment = "comment";

        public NGInfoType ngType { get; set; }
        public string text { get; set; }
        public bool isRegExp { get; set; }
        public Regex regex { get; set; }
        public bool isPenultyOut { get; set; }


        /// <summary>
        /// ハードコピーっぽいもんです。
        /// </summary>
        /// <returns></returns>
        public NGInfo clone()
        {
            // Copies every property except regex, which stays null in the copy, so any code
            // relying on it must rebuild it from text.
            NGInfo ngInfo = new NGInfo();
            ngInfo.ngType = ngType;
            ngInfo.text = text;
            ngInfo.isRegExp = isRegExp;
            ngInfo.isPenultyOut = isPenultyOut;
            return ngInfo;
        }
        public NGInfo()
        {
            // A new entry starts as an id entry with no text and both flags false.
            ngType = NGInfoType.id;
            text = null;
            isRegExp = false;
            isPenultyOut = false;
        }
    }//end of NGInfo
}
