/*
 * Holds penalty-out settings as a count filter and a list of command filters, each a PenaltyOut
 * pairing a command with a limit, with one flag per filter kind. countFilter starts null, while
 * the list starts empty.
 */
using System.Collections.Generic;

namespace DalvoDex.player.data {
    /// <summary>
    /// ペナルティアウトの条件（コマンドと上限コメント数）
    /// </summary>
    public class PenaltyOut {
        #region [プロパティ]
        public string command { get; set; }
        public int limitCount { get; set; }
        #endregion
        #region [メソッド]
        /// <summary>
        /// MemberwiseClone makes a shallow copy. The members are only a string and an int, so the
        /// copy shares nothing that can be changed.
        /// </summary>
        public PenaltyOut clone() {
            return (PenaltyOut)MemberwiseClone();
        }
        #endregion
    }

    /// <summary>
    /// ペナルティアウトの設定（コメント数フィルタとコマンドフィルタ）
    /// </summary>
    public class PenaltyOutOption {
        #region [プロパティ]
        public bool isCountFilter { get; set; }
        public PenaltyOut countFilter { get; set; }
        public bool isCommandFilter { get; set; }
        public List<PenaltyOut> commandFilterList { get; set; }
        #endregion
        public PenaltyOutOption() {
            commandFilterList = new List<PenaltyOut>();
        }
    }
}
