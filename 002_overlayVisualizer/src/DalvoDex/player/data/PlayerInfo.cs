/*
 * Plain data types for the player: window and column sizes with volume, the startup-mode and
 * media-type enums, and the command-line values that Main fills and shares.
 */
namespace DalvoDex.player.data {
    /// <summary>
    /// プレイヤーウィンドウの状態（位置・サイズ・列幅・音量）
    /// </summary>
    public class PlayerInfo {
        #region [プロパティ]
        public int left { get; set; }
        public int top { get; set; }
        public int width { get; set; }
        public int height { get; set; }
        public int rightWidth { get; set; }
        public int playTimeWidth { get; set; }
        public int commentWidth { get; set; }
        public int commentDateWidth { get; set; }
        public int volume { get; set; }
        public int groupListWidth { get; set; }
        #endregion
        #region [メソッド]
        /// <summary>
        /// Only groupListWidth gets a default here. The position, the other widths, the height and
        /// the volume all start at 0.
        /// </summary>
        public PlayerInfo() {
            // 連続再生リストの幅の既定値（画面の初期値と同じ）
            groupListWidth = 150;
        }
        #endregion
    }

    /// <summary>
    /// プレイヤーの起動モード
    /// </summary>
    public enum PlayerMode {
        /// <summary>
        /// Main parses args[0] against these names case-insensitively, so their spelling is the
        /// command-line syntax.
        /// </summary>
        MEDIA, GROUP, FAVORITE, TCPEDIT
    }

    /// <summary>
    /// 再生するメディアの種類
    /// </summary>
    public enum PlayerMediaType {
        LOCAL, DVD
    }

    /// <summary>
    /// コマンドライン引数情報
    /// </summary>
    public class CommandLineInfo {
        #region [プロパティ]
        public PlayerMode playerMode { get; set; }
        public string fileName { get; set; }
        public string favoriteId { get; set; }
        public string groupId { get; set; }
        public int tcpPort { get; set; }
        #endregion
    }
}
