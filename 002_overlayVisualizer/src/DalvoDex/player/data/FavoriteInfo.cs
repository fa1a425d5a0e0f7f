/*
 * Models one node of a bookmark tree and also the single-bookmark file that the player opens and
 * saves. A folder node holds its children in favorList and keeps them in step with a
 * ToolStripMenuItem drop-down, so add, remove, cut and the up/down moves change both the list and
 * the menu. A file node points at a local file or at a DVD drive with tracks, and carries a portal
 * list. clone copies whole subtrees and gives each copied file a new id from the owning
 * FavoriteList. For single-bookmark files, loadFromFile reads a bookmarklist XML through
 * FavoriteList and then parses the same XML again for the NG, window and graph settings, while
 * saveToFile writes the entry back as a one-entry list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DalvoDex.overlay.data;
using DalvoDex.player.core;
using DalvoDex.player.utils;

namespace DalvoDex.player.data {
    public class FavoriteInfo {
        /// <summary>
        /// fileType values: type_folder nodes carry folderName and children, type_file nodes carry
        /// a playable item; ToString, clone, contains and isRealiveUsed branch on them.
        /// </summary>
        public const int type_folder = 0;
        public const int type_file = 1;
        /// <summary>
        /// mediaType values for file nodes; media_dvd maps to PlayerMediaType.DVD on load and back
        /// on save, and every other player type is saved as media_file.
        /// </summary>
        public const int media_file = 0;
        public const int media_dvd = 1;
        public const string comment_url = "url";
        public const string comment_realive = "realive";
        public const string comment_localFile = "localfile";

        public const string filetype_nico = "nico";
        public const string filetype_himawari = "himawari";
        public const string filetype_momo = "momo";
        public const string filetype_nosub = "nosub";

        /// <summary>
        /// Owning list, used for new ids in clone and for mainForm when building menu items;
        /// loadFromFile replaces it with the list it read, and saveToFile creates an empty one if
        /// it is null.
        /// </summary>
        private FavoriteList favoriteList;

        // フォルダとして使用する場合
        public FavoriteInfo(FavoriteList favoriteList, string foldername) {
            // Folder node: only this constructor creates favorList, so the child operations (add,
            // remove, cut, contains, up/down moves) need a node built here; menuItem starts null
            // until a menu is attached.
            this.favoriteList = favoriteList;
            folderName = foldername;
            fileType = type_folder;
            favorList = new List<FavoriteInfo>();
            menuItem = null;
            portalList = new List<CommentUrlInfo>();
        }
        // 動画ファイルとして使用する場合（通常の動画ファイル）
        public FavoriteInfo(FavoriteList favoriteList, string itemname, string filename, string commentColor) {
            // Local-file node: trackList and DVDDrive stay null, so clone takes the fileName
            // branch.
            this.favoriteList = favoriteList;
            itemName = itemname;
            fileName = filename;
            mediaType = media_file;
            trackList = null;
            DVDDrive = null;
            fileType = type_file;
            this.commentColor = commentColor;
            portalList = new List<CommentUrlInfo>();
        }
        // 動画ファイルとして使用する場合（DVDの動画ファイル）
        public FavoriteInfo(FavoriteList favoriteList, string itemname, string dvddrive, List<TrackInfo> trackList, string commentColor) {
            // DVD node: fileName is null and the given trackList is kept by reference, not copied.
            this.favoriteList = favoriteList;
            itemName = itemname;
            DVDDrive = dvddrive;
            fileName = null;
            mediaType = media_dvd;
            this.trackList = trackList;
            fileType = type_file;
            portalList = new List<CommentUrlInfo>();
            this.commentColor = commentColor;
        }

        // お気に入りファイル（1ファイル1お気に入り）として使用する場合
        public FavoriteInfo(string favoriteId, string fileName) : this(fileName) {
            // Chains to the one-argument constructor first, then clears isTmp so saveToFile will
            // write this entry.
            this.favoriteId = favoriteId;
            isTmp = false;
        }
        // 一時お気に入りファイルとして使用する場合（新規再生）
        public FavoriteInfo(string fileName) {
            // Temporary entry for a new playback: it gets a fresh playMediaInfo and ngList, and
            // isTmp stays true so saveToFile returns without writing.
            favoriteFileName = fileName;
            fileType = type_file;
            portalList = new List<CommentUrlInfo>();
            playMediaInfo = new PlayMediaInfo();
            ngList = new NGInfoList();
            isTmp = true;
        }

        #region [プロパティ]
        /// <summary>
        /// Alias of itemName; reading or writing either one touches the same value.
        /// </summary>
        public string favoriteName { get { return itemName; } set { itemName = value; } }
        public string favoriteFileName { get; set; }
        /// <summary>
        /// Set only at the end of loadFromFile, so it stays false if any loading step throws.
        /// </summary>
        public bool isLoad { get; private set; }
        // 読み込んだファイル名（相対パスはカレントフォルダから読み込んだもの）
        private string loadedFileName;
        public bool isTmp { get; set; }
        /// <summary>
        /// Set to true by each saveToFile that writes; nothing in this class resets it.
        /// </summary>
        public bool isFavoriteFileChange { get; set; }
        public bool isPenaltyOutUsed { get; set; }
        public PlayerInfo playerInfo { get; set; }
        public PlayMediaInfo playMediaInfo { get; set; }
        public NGInfoList ngList { get; set; }
        public GraphViewOption graphViewOption { get; set; }
        public GraphViewIniInfo graphViewIniInfo { get; set; }
        public string itemName { get; set; }
        public string fileName { get; set; }
        public string DVDDrive { get; set; }
        public int mediaType { get; set; }
        public List<TrackInfo> trackList { get; set; }
        public int fileType { get; set; }
        public string folderName { get; set; }
        /// <summary>
        /// Null for file nodes; only the folder constructor creates it.
        /// </summary>
        public List<FavoriteInfo> favorList { get; private set; }
        public ToolStripMenuItem menuItem { get; set; }
        /// <summary>
        /// Holds the entry's previous menu item while it moves between folders: add fills it before
        /// a new item is built, and cut removes and clears it.
        /// </summary>
        public ToolStripMenuItem oldMenuItem { get; set; }
        public List<CommentUrlInfo> portalList { get; set; }
        public String commentColor { get; set; }
        public bool commentShadow { get; set; }
        public String favoriteId { get; set; }
        public DateTime registerDate { get; set; }
        #endregion
        #region [メソッド]
        /// <summary>
        /// お気に入りファイルを読み込む（bookmarklist形式のファイルに1件のbookmark）
        /// </summary>
        public void loadFromFile() {
            // Reads through a fresh FavoriteList so the first bookmark can be copied field by
            // field; a nonzero shared ErrorInfo code after the call is treated as a failed read
            // and its message is thrown.
            FavoriteList list = new FavoriteList(null);
            list.loadFromFile(favoriteFileName);
            if (ErrorInfo.Instance.ErrorCode != 0) {
                throw new Exception(ErrorInfo.Instance.ErrorMessage);
            }
            // An empty list or a first entry that is a folder counts as a missing bookmark; later
            // entries are never looked at.
            if (list.count == 0 || list.get(0).fileType != type_file) {
                throw new Exception("お気に入りファイル（" + favoriteFileName + "）がありません。");
            }
            FavoriteInfo info = list.get(0);
            favoriteList = list;
            favoriteId = info.favoriteId;
            registerDate = info.registerDate;
            itemName = info.itemName;
            fileName = info.fileName;
            DVDDrive = info.DVDDrive;
            mediaType = info.mediaType;
            trackList = info.trackList;
            commentColor = info.commentColor;
            commentShadow = info.commentShadow;
            portalList = info.portalList;
            // playMediaInfo is rebuilt from the copied fields; a null trackList becomes an empty
            // list, so a local-file bookmark gets zero tracks rather than null.
            playMediaInfo = new PlayMediaInfo();
            playMediaInfo.mediaType = (mediaType == media_dvd) ? PlayerMediaType.DVD : PlayerMediaType.LOCAL;
            playMediaInfo.fileName = fileName;
            playMediaInfo.DVDDrive = DVDDrive;
            playMediaInfo.trackList = trackList ?? new List<TrackInfo>();
            // Runs after the copy and parses favoriteFileName a second time for the options;
            // loadedFileName and isLoad are set only after it returns, so a parse error leaves
            // them unchanged.
            loadFavoriteOption();
            loadedFileName = favoriteFileName;
            isLoad = true;
        }

        /// <summary>
        /// お気に入りファイルを保存する（一時お気に入りは保存しない）
        /// </summary>
        public void saveToFile(string favoritePath) {
            // Temporary entries are never written.
            if (isTmp) {
                return;
            }
            if (favoriteList == null) {
                favoriteList = new FavoriteList(null);
            }
            // The file is written from this object's own fields, so the current playback target is
            // copied back from playMediaInfo first; a DVD type becomes media_dvd and any other
            // type media_file.
            fileName = playMediaInfo.fileName;
            DVDDrive = playMediaInfo.DVDDrive;
            trackList = playMediaInfo.trackList;
            mediaType = (playMediaInfo.mediaType == PlayerMediaType.DVD) ? media_dvd : media_file;
            // 読み込んだファイルにはそのまま書き戻し、読み込んでいない名前はお気に入りフォルダに保存する
            string stFileName = (Path.IsPathRooted(favoriteFileName) || favoriteFileName == loadedFileName) ? favoriteFileName : favoritePath + "\\" + favoriteFileName;
            // The callback gets the file name to write and saves a new list holding only this
            // entry, keeping the one-bookmark bookmarklist layout that loadFromFile expects.
            SaveFileUtils.saveToFile("お気に入りファイル", stFileName, delegate(string file) {
                FavoriteList list = new FavoriteList(null);
                list.add(this);
                list.FileSave(file);
            });
            isFavoriteFileChange = true;
        }

        /// <summary>
        /// bookmark要素内にプレイヤーの設定（NGリスト、ウィンドウ、グラフ）を書き出す
        /// </summary>
        internal void saveFavoriteOption(XmlTextWriter writer) {
            // Writes nothing at all when ngList is null, not even penaltyout; otherwise the order
            // is ngcomment entries, penaltyout, then player, graphview and graphwindow for
            // whichever objects are set, matching the element names loadFavoriteOption reads under
            // /bookmarklist/bookmark.
            if (ngList == null) {
                return;
            }
            writeNGList(writer, ngList);
            writer.WriteStartElement("penaltyout");
            writer.WriteAttributeString("used", isPenaltyOutUsed.ToString());
            writer.WriteEndElement();
            if (playerInfo != null) {
                writer.WriteStartElement("player");
                // Attribute names come from playerInfoNames and are read by reflection, so every
                // name must be a public property of PlayerInfo.
                writeIntAttributes(writer, playerInfo, playerInfoNames);
                writer.WriteEndElement();
            }
            if (graphViewOption != null) {
                writer.WriteStartElement("graphview");
                writer.WriteAttributeString("color", graphViewOption.commentGraphColor);
                writer.WriteAttributeString("timeline", graphViewOption.isTimeLine.ToString());
                writer.WriteAttributeString("timelinecolor", graphViewOption.timeLineColor);
                writer.WriteAttributeString("sum", graphViewOption.isSumGraph.ToString());
                writer.WriteAttributeString("sumcolor", graphViewOption.sumGraphColor);
                writer.WriteEndElement();
            }
            if (graphViewIniInfo != null) {
                writer.WriteStartElement("graphwindow");
                writeIntAttributes(writer, graphViewIniInfo, graphWindowNames);
                // path is written only when a directory is set, which is why loadFavoriteOption
                // checks HasAttribute before reading it.
                if (graphViewIniInfo.graphImageDirectory != null) {
                    writer.WriteAttributeString("path", graphViewIniInfo.graphImageDirectory);
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// One ngcomment element per entry, in list order; readNGInfo reads the same attributes
        /// back.
        /// </summary>
        internal static void writeNGList(XmlTextWriter writer, NGInfoList ngList) {
            foreach (NGInfo ngInfo in ngList.itemlist) {
                writer.WriteStartElement("ngcomment");
                // Only comment-type entries get type_comment; every other type is written as
                // type_id.
                writer.WriteAttributeString("type", ngInfo.ngType == NGInfoType.comment ? NGInfo.type_comment : NGInfo.type_id);
                writer.WriteAttributeString("text", ngInfo.text);
                writer.WriteAttributeString("regexp", ngInfo.isRegExp.ToString());
                writer.WriteAttributeString("penaltyout", ngInfo.isPenultyOut.ToString());
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Takes an attribute getter so it can read from any source, such as
        /// XmlElement.GetAttribute. A type other than type_comment becomes id, and Boolean.Parse
        /// throws FormatException when regexp or penaltyout is missing or is not True/False in any
        /// letter case.
        /// </summary>
        internal static NGInfo readNGInfo(Func<string, string> getAttribute) {
            NGInfo ngInfo = new NGInfo();
            ngInfo.ngType = NGInfo.type_comment.Equals(getAttribute("type")) ? NGInfoType.comment : NGInfoType.id;
            ngInfo.text = getAttribute("text");
            ngInfo.isRegExp = Boolean.Parse(getAttribute("regexp"));
            ngInfo.isPenultyOut = Boolean.Parse(getAttribute("penaltyout"));
            return ngInfo;
        }

        /// <summary>
        /// Property names shared by writeIntAttributes and readIntAttributes; their order sets the
        /// attribute order in the XML.
        /// </summary>
        internal static readonly string[] playerInfoNames = { "left", "top", "width", "height", "rightWidth", "playTimeWidth", "commentWidth", "commentDateWidth", "volume", "groupListWidth" };
        private static readonly string[] graphWindowNames = { "left", "top", "width", "height" };

        /// <summary>
        /// Gets each named property by reflection and writes its ToString; a name with no public
        /// property makes GetProperty return null, so the call throws NullReferenceException.
        /// </summary>
        internal static void writeIntAttributes(XmlTextWriter writer, object target, string[] names) {
            foreach (string name in names) {
                writer.WriteAttributeString(name, target.GetType().GetProperty(name).GetValue(target, null).ToString());
            }
        }

        /// <summary>
        /// Reverse of writeIntAttributes: each attribute goes through Int32.Parse, so a missing
        /// attribute (GetAttribute gives an empty string) or a non-number throws FormatException,
        /// and each named property must accept an int.
        /// </summary>
        internal static void readIntAttributes(XmlElement element, object target, string[] names) {
            foreach (string name in names) {
                target.GetType().GetProperty(name).SetValue(target, Int32.Parse(element.GetAttribute(name)), null);
            }
        }

        /// <summary>
        /// bookmark要素内のプレイヤーの設定を読み込む
        /// </summary>
        private void loadFavoriteOption() {
            // With XmlResolver set to null, the load does not fetch external DTDs or entities.
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(favoriteFileName);
            // ngList is replaced, not merged; this XPath collects ngcomment elements under every
            // bookmark, while each SelectSingleNode below takes only the first match.
            ngList = new NGInfoList();
            foreach (XmlElement element in doc.SelectNodes("/bookmarklist/bookmark/ngcomment")) {
                ngList.add(readNGInfo(element.GetAttribute));
            }
            XmlElement option = (XmlElement)doc.SelectSingleNode("/bookmarklist/bookmark/penaltyout");
            // A missing penaltyout element means false.
            isPenaltyOutUsed = option != null && Boolean.Parse(option.GetAttribute("used"));
            option = (XmlElement)doc.SelectSingleNode("/bookmarklist/bookmark/player");
            // playerInfo, graphViewOption and graphViewIniInfo are replaced only when their
            // element exists; otherwise they keep what they held before.
            if (option != null) {
                playerInfo = new PlayerInfo();
                readIntAttributes(option, playerInfo, playerInfoNames);
            }
            option = (XmlElement)doc.SelectSingleNode("/bookmarklist/bookmark/graphview");
            if (option != null) {
                graphViewOption = new GraphViewOption();
                graphViewOption.commentGraphColor = option.GetAttribute("color");
                graphViewOption.isTimeLine = Boolean.Parse(option.GetAttribute("timeline"));
                graphViewOption.timeLineColor = option.GetAttribute("timelinecolor");
                graphViewOption.isSumGraph = Boolean.Parse(option.GetAttribute("sum"));
                graphViewOption.sumGraphColor = option.GetAttribute("sumcolor");
            }
            option = (XmlElement)doc.SelectSingleNode("/bookmarklist/bookmark/graphwindow");
            if (option != null) {
                graphViewIniInfo = new GraphViewIniInfo();
                readIntAttributes(option, graphViewIniInfo, graphWindowNames);
                if (option.HasAttribute("path")) {
                    graphViewIniInfo.graphImageDirectory = option.GetAttribute("path");
                }
            }
        }

        /// <summary>
        /// トラック情報を既存のトラック情報にコピーする
        /// </summary>
        public void TrackInfoCopy(List<TrackInfo> trackList) {
            // Walks the argument by index and calls copy on the track at the same index in this
            // entry's list, so this.trackList must have at least as many entries as the argument.
            for (int ii = 0; ii < trackList.Count; ii++) {
                TrackInfo tackInfo_Other = this.trackList[ii];
                TrackInfo tackInfo = trackList[ii];
                tackInfo_Other.copy(tackInfo);
            }
        }

        /// <summary>
        /// Checks direct children only, by itemName for files and folderName for folders, using
        /// ordinal case-sensitive Equals; a file node, which has no favorList, returns false.
        /// </summary>
        public bool isNameCheck(String fileName) {
            if (favorList == null) {
                return false;
            }
            foreach (FavoriteInfo favoriteInfo in favorList) {
                if (favoriteInfo.fileType == type_file) {
                    if (favoriteInfo.itemName.Equals(fileName)) {
                        return true;
                    }
                } else if (favoriteInfo.fileType == type_folder) {
                    if (favoriteInfo.folderName.Equals(fileName)) {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Same check, but skips nonTargetInfo by reference, so an entry's own current name does
        /// not count as a clash.
        /// </summary>
        public bool isNameCheck(String fileName, FavoriteInfo nonTargetInfo) {
            if (favorList == null) {
                return false;
            }
            foreach (FavoriteInfo favoriteInfo in favorList) {
                if (favoriteInfo != nonTargetInfo) {
                    if (favoriteInfo.fileType == type_file) {
                        if (favoriteInfo.itemName.Equals(fileName)) {
                            return true;
                        }
                    } else if (favoriteInfo.fileType == type_folder) {
                        if (favoriteInfo.folderName.Equals(fileName)) {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// お気に入り情報を削除する
        /// </summary>
        /// <param name="favoriteInfo">削除するお気に入り</param>
        public void remove(FavoriteInfo favoriteInfo) {
            // Null is ignored; the child's menuItem is taken out of this folder's drop-down only
            // when both menu items exist.
            if (favoriteInfo == null) {
                return;
            }
            favorList.Remove(favoriteInfo);
            if (menuItem != null && favoriteInfo.menuItem != null) {
                menuItem.DropDownItems.Remove(favoriteInfo.menuItem);
            }
        }
        /// <summary>
        /// Unlike remove, takes out the child's oldMenuItem and clears it; since add is what
        /// records oldMenuItem, add on the new folder must run before cut on the old one for the
        /// old menu entry to go.
        /// </summary>
        public void cut(FavoriteInfo favoriteInfo) {
            if (favoriteInfo == null) {
                return;
            }
            favorList.Remove(favoriteInfo);
            if (menuItem != null && favoriteInfo.oldMenuItem != null) {
                menuItem.DropDownItems.Remove(favoriteInfo.oldMenuItem);
                favoriteInfo.oldMenuItem = null;
            }
        }

        /// <summary>
        /// フォルダ情報を作成し登録する
        /// </summary>
        public FavoriteInfo addFolder(String folderName) {
            // The new folder shares this folder's FavoriteList; a menu item is built only when
            // this folder already has one.
            FavoriteInfo newFavInfo = new FavoriteInfo(favoriteList, folderName);

            // メニュー情報を作る
            if (this.menuItem != null) {
                favoriteList.mainForm.setFavoriteMenuItem(newFavInfo, this.menuItem);
            }

            // 登録する
            this.favorList.Add(newFavInfo);

            return newFavInfo;
        }
        /// <summary>
        /// お気に入り情報を登録する
        /// </summary>
        public FavoriteInfo add(FavoriteInfo favorInfo) {
            // メニュー情報を作る
            if (this.menuItem != null) {
                // Keeps the current menu item before setFavoriteMenuItem runs, for cut to take out
                // later; the entry is appended with no duplicate or name check.
                favorInfo.oldMenuItem = favorInfo.menuItem;
                favoriteList.mainForm.setFavoriteMenuItem(favorInfo, this.menuItem);
            }

            // 登録する
            this.favorList.Add(favorInfo);
            return favorInfo;
        }

        /// <summary>
        /// 直接の子にお気に入りがあるかチェック
        /// </summary>
        public bool isChild(FavoriteInfo favoriteInfo) {
            // Reference match among direct children only; contains searches deeper.
            foreach (FavoriteInfo favInfo in favorList) {
                if (favoriteInfo == favInfo) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// お気に入り情報を再帰的にサーチして探す
        /// </summary>
        public bool contains(FavoriteInfo favoriteInfo) {
            // Depth-first search by reference; folder nodes are searched inside but never matched
            // themselves, so asking for a folder returns false.
            foreach (FavoriteInfo favInfo in favorList) {
                switch (favInfo.fileType) {
                    case type_file:
                        if (favoriteInfo == favInfo) {
                            return true;
                        }
                        break;
                    case type_folder:
                        bool contane_ok = favInfo.contains(favoriteInfo);
                        if (contane_ok) {
                            return true;
                        }
                        break;
                }
            }
            return false;
        }
        /// <summary>
        /// お気に入り情報のインデックスを取得する
        /// </summary>
        public int indexOf(FavoriteInfo favoriteInfo) {
            return this.favorList.IndexOf(favoriteInfo);
        }
        /// <summary>
        /// お気に入りの位置を上げる
        /// </summary>
        public void upItem(FavoriteInfo favoriteInfo, FavoriteInfo targetInfo) {
            // targetIndex is read before the removal, so the entry lands where the target was and
            // the target shifts down. Example: [A,B,C], moving C up with target B: targetIndex 1,
            // removing C gives [A,B], inserting at 1 gives [A,C,B]. The first item returns early.
            int selectedIndex = this.favorList.IndexOf(favoriteInfo);
            if (selectedIndex == 0) {
                return;
            }
            int targetIndex = this.favorList.IndexOf(targetInfo);
            // データの入れ替え
            this.favorList.Remove(favoriteInfo);
            this.favorList.Insert(targetIndex, favoriteInfo);

            // メニューの位置を入れ替える
            if (menuItem != null && favoriteInfo.menuItem != null) {
                // The target's menu index is read before the moved item is removed, so the menu
                // follows the same steps as the list.
                selectedIndex = menuItem.DropDownItems.IndexOf(targetInfo.menuItem);
                menuItem.DropDownItems.Remove(favoriteInfo.menuItem);
                menuItem.DropDownItems.Insert(selectedIndex, favoriteInfo.menuItem);
            }
        }
        /// <summary>
        /// お気に入りの位置を下げる
        /// </summary>
        public void downItem(FavoriteInfo favoriteInfo, FavoriteInfo targetInfo) {
            // Same steps as upItem. Example: [A,B,C], moving A down with target B: targetIndex 1,
            // removing A gives [B,C], inserting at 1 gives [B,A,C]. The last item returns early.
            int selectedIndex = this.favorList.IndexOf(favoriteInfo);
            if (selectedIndex == this.favorList.Count - 1) {
                return;
            }
            int targetIndex = this.favorList.IndexOf(targetInfo);
            // データの入れ替え
            this.favorList.Remove(favoriteInfo);
            this.favorList.Insert(targetIndex, favoriteInfo);

            // メニューの位置を入れ替える
            if (menuItem != null && favoriteInfo.menuItem != null) {
                selectedIndex = menuItem.DropDownItems.IndexOf(targetInfo.menuItem);
                menuItem.DropDownItems.Remove(favoriteInfo.menuItem);
                menuItem.DropDownItems.Insert(selectedIndex, favoriteInfo.menuItem);
            }
        }

        /// <summary>
        /// クローン（お気に入りの複製）を作る
        /// </summary>
        /// <returns>作成されたクローン</returns>
        public FavoriteInfo clone() {
            // File clones copy name, target, colour and shadow and get a new favoriteId from
            // favoriteList; registerDate and the option objects are not copied. Only media_file
            // and media_dvd produce a file clone.
            FavoriteInfo cloneFavInfo = null;
            if (fileType == type_file) {
                if (mediaType == media_file){
                    cloneFavInfo = new FavoriteInfo(favoriteList, itemName, fileName, commentColor);
                    cloneFavInfo.commentShadow = commentShadow;
                    cloneFavInfo.favoriteId = favoriteList.makeFavoriteId();
                }else if (mediaType == media_dvd) {
                    // Tracks go into new TrackInfo objects so the clone does not share them with
                    // this entry.
                    List<TrackInfo> cloneTrack = TrackInfoClone(trackList);
                    cloneFavInfo = new FavoriteInfo(favoriteList, itemName, DVDDrive, cloneTrack, commentColor);
                    cloneFavInfo.commentShadow = commentShadow;
                    cloneFavInfo.favoriteId = favoriteList.makeFavoriteId();
                }
                // ポータル情報の複製
                foreach (CommentUrlInfo portalInfo in portalList) {
                    CommentUrlInfo cloneInfo = portalInfo.clone();
                    cloneFavInfo.portalList.Add(cloneInfo);
                }
            } else if (fileType == type_folder) {
                // Folder clone: children are cloned recursively and attached with add; the new
                // folder has no menuItem, so add builds no menu items for them.
                cloneFavInfo = new FavoriteInfo(favoriteList, folderName);
                foreach(FavoriteInfo favInfo in favorList){
                    // クローンを子として登録する
                    FavoriteInfo childCloneFavInfo = favInfo.clone();
                    cloneFavInfo.add(childCloneFavInfo);
                }
            }
            return cloneFavInfo;
        }

        /// <summary>
        /// Builds a new list of new TrackInfo objects, each filled through copy, one per entry of
        /// the argument.
        /// </summary>
        public List<TrackInfo> TrackInfoClone(List<TrackInfo> trackList) {
            List<TrackInfo> cloneTrackList = new List<TrackInfo>();

            for (int ii = 0; ii < trackList.Count; ii++) {
                TrackInfo tackInfo = this.trackList[ii];
                TrackInfo cloneTrackInfo = new TrackInfo();
                cloneTrackInfo.copy(tackInfo);
                cloneTrackList.Add(cloneTrackInfo);
            }
            return cloneTrackList;
        }

        /// <summary>
        /// ツリー表示の項目名を返す
        /// </summary>
        public override string ToString() {
            // Tree label: itemName for files, folderName for folders, null for any other fileType.
            if (fileType == type_file) {
                return itemName;
            } else if (fileType == type_folder) {
                return folderName;
            } else {
                return null;
            }
        }

        /// <summary>
        /// ポータル情報としてRealiveが含まれているかチェック
        /// </summary>
        public bool isRealiveCheck() {
            // True as soon as one portal entry has the realiveHistory media type.
            bool isRealive = false;
            foreach (CommentUrlInfo commentInfo in portalList) {
                if (commentInfo.commentMediaType == CommentMediaType.realiveHistory) {
                    isRealive = true;
                    break;
                }
            }
            return isRealive;
        }

        /// <summary>
        /// Looks for a file entry other than favoriteInfo whose portal list has a realiveHistory
        /// entry with this historyId; on a folder it recurses into each child and stops at the
        /// first hit.
        /// </summary>
        public bool isRealiveUsed(FavoriteInfo favoriteInfo, string historyId) {
            bool used = false;
            if (fileType == type_file) {
                if (this != favoriteInfo) {
                    foreach (CommentUrlInfo commentInfo in portalList) {
                        if (commentInfo.commentMediaType == CommentMediaType.realiveHistory &&
                            commentInfo.realiveHistory.historyId.Equals(historyId)) {
                            used = true;
                            break;
                        }
                    }
                }
            } else if (fileType == type_folder) {
                foreach (FavoriteInfo info in favorList) {
                    used = info.isRealiveUsed(favoriteInfo, historyId);
                    if (used) {
                        break;
                    }
                }
            }
            return used;
        }
        #endregion
    }

    /// <summary>
    /// Pairs a CommentUrlInfo with a comment count; clone copies the count and clones the
    /// CommentUrlInfo rather than sharing it.
    /// </summary>
    public class FavoritePortalInfo {
        #region [プロパティ]
        public CommentUrlInfo commentUrlInfo { get; set; }
        public int commentCount { get; set; }
        #endregion
        #region [メソッド]
        public FavoritePortalInfo clone() {
            FavoritePortalInfo favoritePortalInfo = new FavoritePortalInfo();
            
            favoritePortalInfo.commentUrlInfo = commentUrlInfo.clone();
            favoritePortalInfo.commentCount = commentCount;

            return favoritePortalInfo;
        }
        /// <summary>
        /// Creates a CommentUrlInfo up front so a new instance can be cloned straight away.
        /// </summary>
        public FavoritePortalInfo() {
            commentUrlInfo = new CommentUrlInfo();
        }
        #endregion
    }
}
