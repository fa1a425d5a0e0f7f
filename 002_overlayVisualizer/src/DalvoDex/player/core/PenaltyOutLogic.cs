/*
 * Counts comments per user, separately for the general count filter and for each command filter,
 * and adds the user ID to the favorite's NG list once a count reaches its limit. Counts live in
 * this instance, so one instance must see the whole run of comments for the limits to work.
 * ngCount tells how many NG entries this instance has added.
 */
using System;
using System.Collections.Generic;
using DalvoDex.overlay.data;
using DalvoDex.player.data;

namespace DalvoDex.player.core {
    /// <summary>
    /// ペナルティアウト：上限数までコメントしたユーザをお気に入りのNGリストに登録する
    /// </summary>
    public class PenaltyOutLogic {
        private FavoriteInfo favoriteInfo;
        private PenaltyOutOption option;
        private Dictionary<string, int> countList;

        /// <summary>
        /// このチェックでNGリストに追加した件数
        /// </summary>
        public int ngCount { get; private set; }

        public PenaltyOutLogic(FavoriteInfo favoriteInfo, OptionInfo optionInfo) {
            this.favoriteInfo = favoriteInfo;
            this.option = optionInfo.penaltyOutOption;
            countList = new Dictionary<string, int>();
            ngCount = 0;
        }

        /// <summary>
        /// コメントを数え、上限数に達したユーザならNGとする（N個以上でNG）
        /// </summary>
        public bool checkCommentNGCheck(nicoComment comment) {
            // Comments without a user ID are never counted or marked NG.
            if (option == null || comment.user_id == null || comment.user_id.Length == 0) {
                return false;
            }
            // The count filter uses the key "", kept apart from command keys. The method returns
            // at the first limit reached, so later filters do not count that comment.
            if (option.isCountFilter && option.countFilter != null && isOver("", option.countFilter, comment)) {
                return true;
            }
            if (option.isCommandFilter && option.commandFilterList != null) {
                // Commands are the space-separated words of mail, matched exactly and
                // case-sensitively against each filter's command.
                string[] commands = (comment.mail ?? "").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (PenaltyOut filter in option.commandFilterList) {
                    if (Array.IndexOf(commands, filter.command) != -1 && isOver(filter.command, filter, comment)) {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool isOver(string key, PenaltyOut filter, nicoComment comment) {
            // Example keys: "red\tabc" for command "red" and user "abc", and "\tabc" for the count
            // filter.
            key = key + "\t" + comment.user_id;
            int count;
            countList.TryGetValue(key, out count);
            // A missing key starts at 0, and the new count is stored before the comparison. With a
            // limit of 3, the first two comments return false and the third adds the NG entry;
            // with a limit of 0 or 1, the first comment does.
            countList[key] = ++count;
            if (count < filter.limitCount) {
                return false;
            }
            NGInfo ngInfo = new NGInfo();
            ngInfo.ngType = NGInfoType.id;
            ngInfo.text = comment.user_id;
            ngInfo.isPenultyOut = true;
            // The count keeps rising, so each later comment from the same user also reaches this
            // line and calls add again.
            favoriteInfo.ngList.add(ngInfo);
            ngCount++;
            return true;
        }
    }
}
