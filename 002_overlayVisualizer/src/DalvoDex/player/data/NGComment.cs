/*
 * One NG rule that tests either a comment's text or its user id, as a substring or as a regular
 * expression, and sets the comment's ngFlag to the result. The Regex is built on first use and
 * dropped whenever commentValue changes.
 */
using System;
using DalvoDex.player.core;
using System.Text.RegularExpressions;

namespace DalvoDex.player.data {
    public class NGComment {
        private const String target_comment = "comment";
        private const String target_id = "id";
        /// <summary>
        /// target values: 1 tests comment.comment, 0 tests comment.user_id; any other value matches
        /// nothing.
        /// </summary>
        private const int target_comment_value = 1;
        private const int target_id_value = 0;
        private int nTarget;
        private int nRegexp;
        /// <summary>
        /// Built from stCommentValue in NGCheck when null; null means it must be rebuilt.
        /// </summary>
        private Regex reg;
        private String stCommentValue = "";
        #region [プロパティ]
        /// <summary>
        /// NGリストの対象を指定するためのプロパティ（読み書き両用）
        /// </summary>
        public int target {
            get { return nTarget; }
            set { nTarget = value; }
        }
        /// <summary>
        /// comment要素を従うかどうかを指定するプロパティ（読み書き両用）
        /// </summary>
        public int regexp {
            get { return nRegexp; }
            set { nRegexp = value; }
        }
        /// <summary>
        /// NGリストの値（読み書き両用）
        /// </summary>
        public String commentValue {
            get { return stCommentValue; }
            set {
                stCommentValue = value;
                // Dropping the cached Regex makes the next check compile the new value.
                this.reg = null;
            }

        }
        /// <summary>
        /// target値のテキスト表現を返す（読み取り専用）
        /// </summary>
        public String targetString {
            // Gives "comment" for 1, "id" for 0 and an empty string for anything else.
            get {
                switch (nTarget) {
                    case target_comment_value:
                        return target_comment;
                    case target_id_value:
                        return target_id;
                    default:
                        return "";
                }
            }
        }
        #endregion
        #region [メソッド]
        /// <summary>
        /// コメントデータが指定されたNGリストに載っているかどうか返す
        /// </summary>
        public Boolean NGCheck(nicoComment comment) {
            String stComment = null;
            switch (nTarget) {
                case target_comment_value:
                    stComment = comment.comment;
                    break;
                case target_id_value:
                    stComment = comment.user_id;
                    break;
            }
            // A null text, from an unmapped target or a missing field, never matches.
            if (stComment == null) {
                comment.ngFlag = false;
                return false;
            }
            Boolean result = false;
            // regexp 1 uses Regex.IsMatch; any other value uses a culture-sensitive IndexOf, e.g.
            // value "abc" on "xxabcxx" finds index 2 and matches, and an empty value matches every
            // non-null text.
            if (nRegexp == 1) {
                if (reg == null) {
                    this.reg = new Regex(stCommentValue);
                }
                if (reg.IsMatch(stComment)) {
                    result = true;
                } else {
                    result = false;
                }

            } else {
                if (stComment.IndexOf(stCommentValue) != -1) {
                    result = true;
                } else {
                    result = false;
                }
            }
            // ngFlag is overwritten on every call, as in the null-text case above.
            comment.ngFlag = result;
            return result;

        }
        #endregion
    }
}
