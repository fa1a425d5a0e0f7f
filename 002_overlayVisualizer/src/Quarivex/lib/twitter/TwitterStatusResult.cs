using System;
using System.Collections.Generic;
using Quarivex.lib.twitter;

namespace Quarivex.lib.twitter
{
    /**
     * Twitter投稿データ結果格納クラス.<br />
     */
    public class TwitterStatusResult
    {
        /** 投稿一覧 */
        public List<TwitterStatus> resultList { get; set; }
        /** レート制限（Public API）とtimelineメソッド> 時間あたりの HTTP リクエスト数の制限 */
        public DateTime ResetTime { get; set; }
        /** Twitterによる許可が残っている count */
        public int RemainCount { get; set; }

        /**
         * 初期化処理
         */
        public TwitterStatusResult()
        {
            
        }
    }
}
