/*
 * Holds the player's window layout, volume, TCP port, start folders, graph window settings and
 * regex pattern texts, with defaults set in the constructors and stored in TCPlayer.ini in the
 * startup folder. IniFileInfo.loadFromFile reads its own keys and then has GraphViewIniInfo and
 * RegExpIniInfo read their sections from the same file; saveToFile hands FileSave to
 * SaveFileUtils, and FileSave writes the three parts in the same order. When the ini file is
 * absent nothing is read and every value keeps its constructor default. createPlayerInfo turns the
 * loaded layout into a PlayerInfo.
 */
using System;
using System.Text;
using System.IO;
using DalvoDex.player.utils;

namespace DalvoDex.player.data {
    /// <summary>
    /// iniファイルの値を扱うクラス
    /// </summary>
    public class IniFileInfo {
        /// <summary>
        /// Joined to TenUtils.getStartupPath() with a backslash in both loadFromFile and
        /// saveToFile, so load and save use the same path.
        /// </summary>
        private const String iniFileName = "TCPlayer.ini";
        /// <summary>
        /// Used by the constructor and also passed as the fallback of each integer read, so a
        /// missing key gives the same value as a missing file.
        /// </summary>
        private const int default_left = 0;
        private const int default_top = 0;
        private const int default_width = 800;
        private const int default_height = 600;
        private const int default_rightWidth = 250;
        private const int default_playTimeWidth = 50;
        private const int default_commentWidth = 160;
        private const int default_commentDateWidth = 150;
        private const int default_volume = 50;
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
        /// <summary>
        /// Has no default constant: it stays 0 until read, and 0 is also its read fallback.
        /// </summary>
        public int mainTcpPort { get; set; }
        /// <summary>
        /// Null means not set; FileSave writes no key for a null directory.
        /// </summary>
        public String movieDirectory { get; set; }
        public String commentDirectory { get; set; }
        /// <summary>
        /// Created in the constructor so loading and saving can call into it without null checks.
        /// </summary>
        public GraphViewIniInfo graphViewIniInfo { get; set; }
        public RegExpIniInfo regExpIniInfo { get; set; }
        #endregion
        #region [メソッド]
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public IniFileInfo() {
            // Directories stay null here and are set only when the ini has a non-empty value.
            left = default_left;
            top = default_top;
            width = default_width;
            height = default_height;
            rightWidth = default_rightWidth;
            playTimeWidth = default_playTimeWidth;
            commentWidth = default_commentWidth;
            commentDateWidth = default_commentDateWidth;
            volume = default_volume;
            movieDirectory = null;
            commentDirectory = null;
            graphViewIniInfo = new GraphViewIniInfo();
            regExpIniInfo = new RegExpIniInfo();
        }

        /// <summary>
        /// Reads only when the file exists; otherwise every property keeps the value it already
        /// has.
        /// </summary>
        public void loadFromFile() {
            String iniFile = TenUtils.getStartupPath() + @"\" + iniFileName;
            // iniファイルが存在すればiniの情報を読み込む
            if (File.Exists(iniFile) == true) {
                // Each integer read passes the matching default_ constant as its fallback.
                left = WinApiUtils.GetPrivateProfileInt("location", "left", default_left, iniFile);
                top = WinApiUtils.GetPrivateProfileInt("location", "top", default_top, iniFile);
                width = WinApiUtils.GetPrivateProfileInt("location", "width", default_width, iniFile);
                height = WinApiUtils.GetPrivateProfileInt("location", "height", default_height, iniFile);
                rightWidth = WinApiUtils.GetPrivateProfileInt("commentBox", "rightWidth", default_rightWidth, iniFile);
                playTimeWidth = WinApiUtils.GetPrivateProfileInt("commentBox", "playTimeWidth", default_playTimeWidth, iniFile);
                commentWidth = WinApiUtils.GetPrivateProfileInt("commentBox", "commentWidth", default_commentWidth, iniFile);
                commentDateWidth = WinApiUtils.GetPrivateProfileInt("commentBox", "commentDateWidth", default_commentDateWidth, iniFile);
                volume = WinApiUtils.GetPrivateProfileInt("mediaplayer", "volume", default_volume, iniFile);
                mainTcpPort = WinApiUtils.GetPrivateProfileInt("main", "tcpPort", 0, iniFile);
                // Only volume is clamped to 0..100 after reading, e.g. 150 becomes 100 and -5
                // becomes 0; the other numbers are kept as read.
                if (volume < 0) {
                    volume = 0;
                }
                if (volume > 100) {
                    volume = 100;
                }

                // String keys use a 1024-character buffer with a null fallback; a positive return
                // length means a value was found, otherwise the directory keeps its earlier value.
                StringBuilder sb = new StringBuilder(1024);
                int iReturn = (int)WinApiUtils.GetPrivateProfileString("initDirectory", "moviePath", null, sb, 1024, iniFile);
                if (iReturn > 0) {
                    movieDirectory = sb.ToString();
                }

                // The builder is cleared and reused for the next key.
                sb.Clear();
                iReturn = (int)WinApiUtils.GetPrivateProfileString("initDirectory", "commentPath", null, sb, 1024, iniFile);
                if (iReturn > 0) {
                    commentDirectory = sb.ToString();
                }
                // グラフウィンドウのロード
                graphViewIniInfo.loadIniInfo(iniFile);

                // 正規表現のロード
                regExpIniInfo.loadIniInfo(iniFile);
            }
        }

        /// <summary>
        /// iniファイルのウィンドウ情報からプレイヤー情報を作成する
        /// </summary>
        public PlayerInfo createPlayerInfo() {
            // Copies only the layout and volume; mainTcpPort, the directories and the nested graph
            // and regex settings are not carried over.
            PlayerInfo playerInfo = new PlayerInfo();
            playerInfo.left = left;
            playerInfo.top = top;
            playerInfo.width = width;
            playerInfo.height = height;
            playerInfo.rightWidth = rightWidth;
            playerInfo.playTimeWidth = playTimeWidth;
            playerInfo.commentWidth = commentWidth;
            playerInfo.commentDateWidth = commentDateWidth;
            playerInfo.volume = volume;
            return playerInfo;
        }

        public void saveToFile() {
            // Same path loadFromFile reads; the writing itself happens in FileSave, which
            // SaveFileUtils calls with the file name to use.
            String iniFile = TenUtils.getStartupPath() + @"\" + iniFileName;
            string title = "iniファイル";
            SaveFileUtils.saveToFile(title, iniFile, FileSave);
        }

        /// <summary>
        /// iniファイルの保存（保存の実行）
        /// </summary>
        /// <param name="stFileName"></param>
        private void FileSave(String stFileName) {
            // Writes every numeric key unconditionally, under the same sections and key names
            // loadFromFile reads, so a saved file loads back to the same values.
            WinApiUtils.WritePrivateProfileString("location", "left", left.ToString(), stFileName);
            WinApiUtils.WritePrivateProfileString("location", "top", top.ToString(), stFileName);
            WinApiUtils.WritePrivateProfileString("location", "width", width.ToString(), stFileName);
            WinApiUtils.WritePrivateProfileString("location", "height", height.ToString(), stFileName);
            WinApiUtils.WritePrivateProfileString("commentBox", "rightWidth", rightWidth.ToString(), stFileName);
            WinApiUtils.WritePrivateProfileString("commentBox", "playTimeWidth", playTimeWidth.ToString(), stFileName);
            WinApiUtils.WritePrivateProfileString("commentBox", "commentWidth", commentWidth.ToString(), stFileName);
            WinApiUtils.WritePrivateProfileString("commentBox", "commentDateWidth", commentDateWidth.ToString(), stFileName);
            WinApiUtils.WritePrivateProfileString("mediaplayer", "volume", volume.ToString(), stFileName);
            WinApiUtils.WritePrivateProfileString("main", "tcpPort", mainTcpPort.ToString(), stFileName);
            // Directories are written only when set.
            if (movieDirectory != null) {
                WinApiUtils.WritePrivateProfileString("initDirectory", "moviePath", movieDirectory, stFileName);
            }
            if (commentDirectory != null) {
                WinApiUtils.WritePrivateProfileString("initDirectory", "commentPath", commentDirectory, stFileName);
            }
            // グラフウィンドウのセーブ
            graphViewIniInfo.fileSave(stFileName);

            // 正規表現のセーブ
            regExpIniInfo.fileSave(stFileName);
        }
        #endregion
    }

    /// <summary>
    /// グラフウィンドウのiniファイル情報
    /// </summary>
    public class GraphViewIniInfo {
        /// <summary>
        /// Defaults for the graphView section, used by the constructor and as read fallbacks in
        /// loadIniInfo.
        /// </summary>
        private const int default_left = 0;
        private const int default_top = 0;
        private const int default_width = 800;
        private const int default_height = 200;
        #region [プロパティ]
        /// <summary>
        /// These four names also appear in FavoriteInfo.graphWindowNames and are read and written
        /// there by reflection, so renaming one breaks bookmark option loading.
        /// </summary>
        public int left { get; set; }
        public int top { get; set; }
        public int width { get; set; }
        public int height { get; set; }
        /// <summary>
        /// Null unless set; fileSave skips it when null, and FavoriteInfo writes it as the path
        /// attribute only when set.
        /// </summary>
        public String graphImageDirectory { get; set; }
        #endregion
        #region [メソッド]
        /// <summary>
        /// Constractor
        /// </summary>
        public GraphViewIniInfo() {
            // Same defaults that loadIniInfo falls back to for missing keys.
            left = default_left;
            top = default_top;
            width = default_width;
            height = default_height;
            graphImageDirectory = null;
        }

        /// <summary>
        /// iniファイルから情報を読み込む
        /// </summary>
        /// <param name="iniFileName"></param>
        public void loadIniInfo(String iniFileName) {
            // Reads the graphView section; a missing key gives the matching default, and
            // graphImageDirectory is replaced only when a non-empty value comes back.
            left = WinApiUtils.GetPrivateProfileInt("graphView", "left", default_left, iniFileName);
            top = WinApiUtils.GetPrivateProfileInt("graphView", "top", default_top, iniFileName);
            width = WinApiUtils.GetPrivateProfileInt("graphView", "width", default_width, iniFileName);
            height = WinApiUtils.GetPrivateProfileInt("graphView", "height", default_height, iniFileName);
            StringBuilder sb = new StringBuilder(1024);
            int iReturn = (int)WinApiUtils.GetPrivateProfileString("graphView", "graphImagePath", null, sb, 1024, iniFileName);
            if (iReturn > 0) {
                graphImageDirectory = sb.ToString();
            }
        }

        public GraphViewIniInfo clone() {
            // MemberwiseClone makes a shallow copy; the fields are ints and an immutable string,
            // so changing the copy's properties does not affect the original.
            return (GraphViewIniInfo)MemberwiseClone();
        }

        public void fileSave(String iniFileName) {
            // Uses the same section and keys as loadIniInfo.
            WinApiUtils.WritePrivateProfileString("graphView", "left", left.ToString(), iniFileName);
            WinApiUtils.WritePrivateProfileString("graphView", "top", top.ToString(), iniFileName);
            WinApiUtils.WritePrivateProfileString("graphView", "width", width.ToString(), iniFileName);
            WinApiUtils.WritePrivateProfileString("graphView", "height", height.ToString(), iniFileName);
            if (graphImageDirectory != null) {
                WinApiUtils.WritePrivateProfileString("graphView", "graphImagePath", graphImageDirectory, iniFileName);
            }
        }
        #endregion
    }

    /// <summary>
    /// 正規表現を登録するためのiniファイル情報
    /// </summary>
    public class RegExpIniInfo {
        #region [プロパティ]
        /// <summary>
        /// Pattern text for each key of the regExpression section, given built-in defaults in the
        /// constructor.
        /// </summary>
        public String himawariGroupId { get; set; }
        public String himawariGetKey { get; set; }
        public String momoGetCount { get; set; }
        public String momoGetComment { get; set; }
        public String momoTagPattern { get; set; }
        public String nicoPlayer { get; set; }
        public String sayMoveCount { get; set; }
        public String sayMoveTagInfo { get; set; }
        public String sayMoveTagPattern { get; set; }
        #endregion
        #region [メソッド]
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RegExpIniInfo() {
            // 通常パターン
            himawariGroupId     = "\\<input\\s+type=\"hidden\"\\s+name=\"group_id\"\\s+value=\"(?<groupId>[0-9,]*)\"\\>";
            // These defaults are repeated word for word as fallbacks in loadIniInfo, so a pattern
            // changed here must be changed there too for missing keys to give the same text.
            himawariGetKey      = "\\<input\\s+type=\"hidden\"\\s+name=\"key\"\\s+value=\"(?<key>[0-9]*)\">";
            momoGetCount        = @"閲覧数：</b>(?<playCount>[0-9]+)";
            momoGetComment      = @"コメント数：</b>(?<commentCount>[0-9]+)";
            momoTagPattern      = "<a href=\"http://momovideo.net/lists/search/video/tagword[^\"]*\\\">(?<tag>[^<]*)</a>";
            nicoPlayer          = @"http://res.nimg.jp/swf/player/nicoplayer.swf\?ts=(?<playerId>[0-9]+)";
            sayMoveCount        = @"<b>再生:</b>(?<playCount>[0-9]+)\s+<b>コメント:</b>(?<commentCount>[0-9]+)\s+<b>";
            sayMoveTagInfo      = @"<div\sid=""tag_info""><b>登録タグ:</b>(?<tagInfo>.*)</div><!--\s/tag_info\s-->";
            sayMoveTagPattern   = @"<a\shref=""(?<tagUrl>[^""]*)""\sstyle=""color:#000000;"">(?<tagName>[^<]*)</a>";
        }

        /// <summary>
        /// (loadIniInfo) - iniファイルから正規表現を読み取るメソッド
        /// </summary>
        /// <param name="iniFileName"></param>
        public void loadIniInfo(String iniFileName) {
            // Each key is read with the constructor's pattern as its fallback, and the property is
            // replaced only when the return length is positive.
            int iReturn;
            // Buffer of 4096 characters, larger than the 1024 used for the other ini strings.
            StringBuilder sb = new StringBuilder(1024 * 4);
            iReturn = (int)WinApiUtils.GetPrivateProfileString("regExpression", "himawariGroupId", "\\<input\\s+type=\"hidden\"\\s+name=\"group_id\"\\s+value=\"(?<groupId>[0-9,]*)\"\\>", sb, 1024 * 4, iniFileName);
            if (iReturn > 0) {
                himawariGroupId = sb.ToString(0,iReturn);
            }
            // Cleared before each key so the builder starts empty for the next read.
            sb.Clear();
            iReturn = (int)WinApiUtils.GetPrivateProfileString("regExpression", "himawariGetKey", "\\<input\\s+type=\"hidden\"\\s+name=\"key\"\\s+value=\"(?<key>[0-9]*)\">", sb, 1024 * 4, iniFileName);
            if (iReturn > 0) {
                himawariGetKey = sb.ToString(0,iReturn);
            }
            sb.Clear();
            iReturn = (int)WinApiUtils.GetPrivateProfileString("regExpression", "momoGetCount", @"閲覧数：</b>(?<playCount>[0-9]+)", sb, 1024 * 4, iniFileName);
            if (iReturn > 0) {
                momoGetCount = sb.ToString();
            }
            sb.Clear();
            iReturn = (int)WinApiUtils.GetPrivateProfileString("regExpression", "momoGetComment", @"コメント数：</b>(?<commentCount>[0-9]+)", sb, 1024 * 4, iniFileName);
            if (iReturn > 0) {
                momoGetComment = sb.ToString();
            }
            sb.Clear();
            iReturn = (int)WinApiUtils.GetPrivateProfileString("regExpression", "momoTagPattern", "<a href=\"http://momovideo.net/lists/search/video/tagword[^\"]*\\\">(?<tag>[^<]*)</a>", sb, 1024 * 4, iniFileName);
            if (iReturn > 0) {
                momoTagPattern = sb.ToString();
            }
            sb.Clear();
            iReturn = (int)WinApiUtils.GetPrivateProfileString("regExpression", "nicoPlayer", @"http://res.nimg.jp/swf/player/nicoplayer.swf\?ts=(?<playerId>[0-9]+)", sb, 1024 * 4, iniFileName);
            if (iReturn > 0) {
                nicoPlayer = sb.ToString();
            }
            sb.Clear();
            iReturn = (int)WinApiUtils.GetPrivateProfileString("regExpression", "sayMoveCount", @"<b>再生:</b>(?<playCount>[0-9]+)\s+<b>コメント:</b>(?<commentCount>[0-9]+)\s+<b>", sb, 1024 * 4, iniFileName);
            if (iReturn > 0) {
                sayMoveCount = sb.ToString();
            }
            sb.Clear();
            iReturn = (int)WinApiUtils.GetPrivateProfileString("regExpression", "sayMoveTagInfo", @"<div\sid=""tag_info""><b>登録タグ:</b>(?<tagInfo>.*)</div><!--\s/tag_info\s-->", sb, 1024 * 4, iniFileName);
            if (iReturn > 0) {
                sayMoveTagInfo = sb.ToString();
            }
            sb.Clear();
            iReturn = (int)WinApiUtils.GetPrivateProfileString("regExpression", "sayMoveTagPattern", @"<a\shref=""(?<tagUrl>[^""]*)""\sstyle=""color:#000000;"">(?<tagName>[^<]*)</a>", sb, 1024 * 4, iniFileName);
            if (iReturn > 0) {
                sayMoveTagPattern = sb.ToString();
            }

        }

        /// <summary>
        /// (fileSave) - iniファイルに正規表現を保存するメソッド
        /// </summary>
        /// <param name="iniFileName"></param>
        public void fileSave(String iniFileName) {
            // Writes all nine patterns unconditionally, so after a save every key of the
            // regExpression section is in the file.
            WinApiUtils.WritePrivateProfileString("regExpression", "himawariGroupId", himawariGroupId, iniFileName);
            WinApiUtils.WritePrivateProfileString("regExpression", "himawariGetKey", himawariGetKey, iniFileName);
            WinApiUtils.WritePrivateProfileString("regExpression", "momoGetCount", momoGetCount, iniFileName);
            WinApiUtils.WritePrivateProfileString("regExpression", "momoGetComment", momoGetComment, iniFileName);
            WinApiUtils.WritePrivateProfileString("regExpression", "momoTagPattern", momoTagPattern, iniFileName);
            WinApiUtils.WritePrivateProfileString("regExpression", "nicoPlayer", nicoPlayer, iniFileName);
            WinApiUtils.WritePrivateProfileString("regExpression", "sayMoveCount", sayMoveCount, iniFileName);
            WinApiUtils.WritePrivateProfileString("regExpression", "sayMoveTagInfo", sayMoveTagInfo, iniFileName);
            WinApiUtils.WritePrivateProfileString("regExpression", "sayMoveTagPattern", sayMoveTagPattern, iniFileName);
        }
        #endregion
    }
}
