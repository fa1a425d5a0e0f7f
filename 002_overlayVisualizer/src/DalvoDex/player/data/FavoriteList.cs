/*
 * Keeps the player's favorites as an ordered tree of bookmark entries (fileType 1) and folder
 * entries (fileType 0), mirrors the top-level entries in a drop-down menu, and persists the whole
 * tree as XML next to the executable. Saving goes from saveToFile through SaveFileUtils to
 * FileSave, which writes a bookmarklist root stamped with the newest format version; SaveChild
 * then recurses into folders and saveCommentUrlInfo writes each comment source. Loading clears the
 * list and streams the file with XmlTextReader, using a stack of lists for folder nesting and a
 * set of "current" objects and flags that tie child elements to the element above them. Format
 * problems throw inside the reader loop and are recorded once in ErrorInfo. Id lookups walk into
 * folders recursively, while name checks and reordering look only at top-level entries.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using DalvoDex.player.core;
using System.IO;
using System.Xml;
using DalvoDex.player.utils;
using DalvoDex.overlay.data;
using System.Windows.Forms;
using Quarivex.lib.lib2ch;
using DalvoDex.overlay.NicoLiveAPI;

namespace DalvoDex.player.data {
    /// <summary>
    /// Owns only the top-level entries directly; each folder entry carries its own children in
    /// favorList, so only the id lookups and the save and load paths reach nested items.
    /// </summary>
    public class FavoriteList {
        /// <summary>
        /// Resolved against TenUtils.getStartupPath() by the parameterless saveToFile and
        /// loadFromFile.
        /// </summary>
        private const String bookmark_file = "bookmark.xml";

        /// <summary>
        /// Known format versions. Saving always stamps file_version, and loading uses the older
        /// values to decide how missing ids and comment data are handled.
        /// </summary>
        private const String file_version_1 = "1.0";
        private const String file_version_2 = "2.0";
        private const String file_version_4 = "4.0";
        private const String file_version_5 = "5.0";
        private const String file_version_5_1 = "5.1";
        private const String file_version_5_2 = "5.2";
        /// <summary>
        /// Written on every save, so a file loaded in an older format is rewritten as 5.2 the next
        /// time it is saved.
        /// </summary>
        private const String file_version = "5.2";

        /// <summary>
        /// Top-level entries in display order; the menu under topMenuItem is kept in the same order
        /// by upItem and downItem.
        /// </summary>
        private List<FavoriteInfo> itemlist;
        /// <summary>
        /// Used by addFolder and addFavorite to build the menu item for a new entry.
        /// </summary>
        internal MediaPlayerForm mainForm;

        /// <summary>
        /// Menu whose DropDownItems hold the top-level entries. addFolder, addFavorite, upItem and
        /// downItem skip menu work while it is null, but remove and cut use it directly, so it must
        /// be set before either is called.
        /// </summary>
        private ToolStripMenuItem topMenuItem;

        public FavoriteList(MediaPlayerForm mainForm) {
            this.mainForm = mainForm;
            itemlist = new List<FavoriteInfo>();
        }

        /// <summary>
        /// Counts only top-level entries; bookmarks inside folders are not included.
        /// </summary>
        public int count {
            get {
                return itemlist.Count;
            }
        }

        /// <summary>
        /// Index is into the top-level list only; an index outside 0..count-1 makes the List
        /// indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public FavoriteInfo get(int index) {
            return itemlist[index];
        }

        /// <summary>
        /// Assigned by the owner once the favorites menu exists; this class never creates it.
        /// </summary>
        public ToolStripMenuItem TopMenuItem {
            get {
                return topMenuItem;
            }
            set {
                this.topMenuItem = value;
            }
        }

        /// <summary>
        /// お気に入りリストにアイテムを追加する。
        /// </summary>
        /// <param name="favoriteInfo">お気に入りアイテム</param>
        /// <returns>正常に追加出来た場合は０以上。名称かぶりなどの情報アリの場合は-1。</returns>
        public int add(FavoriteInfo favoriteInfo) {
            // エラークリア
            ErrorInfo.Instance.ClearError();
            // Only top-level entries are compared, and the new entry's name field is compared with
            // the same field on every existing entry whatever that entry's type. For example,
            // adding a bookmark named "News" while a top-level bookmark "News" exists sets error
            // 11 and returns -1 with the list unchanged. An entry whose fileType is neither 0 nor
            // 1 skips the check and is always appended.
            for (int i = 0; i < itemlist.Count; i++) {
                FavoriteInfo workInfo = itemlist[i];

                if (favoriteInfo.fileType == 1) {
                    if (workInfo.itemName == favoriteInfo.itemName) {
                        ErrorInfo.Instance.setErrorInfo(11, "お気に入りの名称が重複しています。");
                        return -1;
                    }
                }else if (favoriteInfo.fileType == 0) {
                    if (workInfo.folderName == favoriteInfo.folderName) {
                        ErrorInfo.Instance.setErrorInfo(11, "お気に入りの名称が重複しています。");
                        return -1;
                    }
                }
            }

            // The entry is appended but no menu item is built; with three entries already present
            // the returned index is 3.
            itemlist.Add(favoriteInfo);
            return itemlist.Count - 1;
        }

        /// <summary>
        /// お気に入りリストからアイテムを削除する。
        /// </summary>
        /// <param name="favoriteInfo">お気に入りアイテム</param>
        public void remove(FavoriteInfo favoriteInfo) {
            // A null argument is ignored, so callers may pass the result of a lookup that found
            // nothing.
            if (favoriteInfo == null) {
                return;
            }

            // Both removals are by reference and only at the top level; an entry nested in a
            // folder stays in that folder's favorList.
            itemlist.Remove(favoriteInfo);
            topMenuItem.DropDownItems.Remove(favoriteInfo.menuItem);
        }

        /// <summary>
        /// お気に入りリストからアイテムをカットする。
        /// </summary>
        /// <param name="favoriteInfo">お気に入りアイテム</param>
        public void cut(FavoriteInfo favoriteInfo) {
            // A null argument is ignored, as in remove.
            if (favoriteInfo == null) {
                return;
            }

            itemlist.Remove(favoriteInfo);
            // Unlike remove, this takes out the menu item kept in oldMenuItem, which addFavorite
            // fills with the entry's previous menuItem before building a new one. Clearing it
            // afterwards stops a second cut from removing a menu item again.
            if (favoriteInfo.oldMenuItem != null) {
                topMenuItem.DropDownItems.Remove(favoriteInfo.oldMenuItem);
                favoriteInfo.oldMenuItem = null;
            }
        }

        /// <summary>
        /// 渡されたブックマーク名称に対して差し支えないかをチェックする。
        /// </summary>
        /// <param name="stName">ブックマーク名称</param>
        /// <returns>true=差し支えなし。false=差し支えあり</returns>
        public bool checkName(String stName) {
            // エラークリア
            ErrorInfo.Instance.ClearError();
            // Compares itemName only, for bookmarks and folders alike, and only at the top level.
            // The sense is the reverse of isNameCheck: true here means the name is free.
            for (int i = 0; i < itemlist.Count; i++) {
                FavoriteInfo workInfo = (FavoriteInfo)itemlist[i];

                if (workInfo.itemName == stName) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// お気に入り情報をファイルに書き出す。
        /// </summary>
        public void saveToFile() {
            // エラークリア
            ErrorInfo.Instance.ClearError();

            // The path is joined with a backslash, so the file always sits directly in the startup
            // directory.
            String stFileName = TenUtils.getStartupPath() + "\\" + bookmark_file;
            String stFileComment = "お気に入りファイル";

            // FileSave is handed over as the callback that takes the file name and does the
            // writing.
            SaveFileUtils.saveToFile(stFileComment, stFileName, this.FileSave);
        }

        /// <summary>
        /// お気に入り情報をファイルに書き出す。
        /// </summary>
        /// <param name="stFileName">ファイル名称</param>
        public void FileSave(String stFileName) {
            // 【書き込みファイルの設定】
            XmlTextWriter xmlWriter = null;
            // Any exception from SaveChild passes to the caller; the finally block still flushes
            // and closes the writer, so whatever was written before the failure stays in the file.
            try {
                // ブックマークリストの保存
                xmlWriter = new XmlTextWriter(stFileName, Encoding.UTF8);
                // Indented output keeps the file readable. WriteStartDocument(true) writes the
                // declaration with standalone="yes", which loadFromFile skips with its first Read.
                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.WriteStartDocument(true);
                xmlWriter.WriteStartElement("bookmarklist");
                xmlWriter.WriteAttributeString("version", file_version);

                // Top-level entries are written in list order, and loadFromFile appends them in
                // the same order, so a save then load keeps the display order.
                for (int i = 0; i < itemlist.Count; i++) {
                    FavoriteInfo favorInfo = itemlist[i];
                    SaveChild(favorInfo, xmlWriter);
                }

                xmlWriter.WriteEndElement();
            } finally {
                if (xmlWriter != null) {
                    xmlWriter.Flush();
                    xmlWriter.Close();
                }
            }
        }

        /// <summary>
        /// Recursive writer for one entry. A bookmark becomes a bookmark element with its comment
        /// sources and options, a folder becomes a folder element holding its children, and any
        /// other fileType writes nothing at all.
        /// </summary>
        private void SaveChild(FavoriteInfo favorInfo, XmlTextWriter writer) {
            if (favorInfo.fileType == 1) {
                writer.WriteStartElement("bookmark");
                // The id is written as-is, and loadFromFile rejects a file in which two bookmarks
                // share an id.
                writer.WriteAttributeString("id", favorInfo.favoriteId);
                writer.WriteAttributeString("type", favorInfo.mediaType.ToString());
                // Zero ticks is DateTime's default value, so an unset date writes no attribute and
                // stays unset when the file is loaded again.
                if (favorInfo.registerDate.Ticks > 0) {
                    writer.WriteAttributeString("registerDate", favorInfo.registerDate.ToString("yyyy-MM-dd HH:mm:ss"));
                }

                // mediaType 0 stores a file name and mediaType 1 a disc drive with chapter
                // elements. Any other value writes only the id, type, date and options, so its
                // name and color are not saved.
                switch (favorInfo.mediaType) {
                    case 0:
                        writer.WriteAttributeString("name", favorInfo.itemName);
                        writer.WriteAttributeString("filename", favorInfo.fileName);
                        writer.WriteAttributeString("color", favorInfo.commentColor);
                        writer.WriteAttributeString("shadow", favorInfo.commentShadow.ToString());
                        // Each entry of portalList becomes one comment child element, in list
                        // order.
                        for (int i = 0; i < favorInfo.portalList.Count; i++) {
                            saveCommentUrlInfo(favorInfo, favorInfo.portalList[i], writer);
                        }
                        break;
                    case 1:
                        writer.WriteAttributeString("name", favorInfo.itemName);
                        writer.WriteAttributeString("dvddrive", favorInfo.DVDDrive);
                        writer.WriteAttributeString("color", favorInfo.commentColor);
                        writer.WriteAttributeString("shadow", favorInfo.commentShadow.ToString());
                        for (int i = 0; i < favorInfo.portalList.Count; i++) {
                            saveCommentUrlInfo(favorInfo, favorInfo.portalList[i], writer);
                        }
                        // Each track becomes a chapter element. target is written as "yes" or
                        // "no", and the loader treats only "yes" as true.
                        for (int i = 0; i < favorInfo.trackList.Count; i++) {
                            TrackInfo trackInfo = favorInfo.trackList[i];
                            writer.WriteStartElement("chapter");
                            writer.WriteAttributeString("name", trackInfo.TrackName);
                            writer.WriteAttributeString("url", trackInfo.SourceURL);
                            if (trackInfo.commentTarget) {
                                writer.WriteAttributeString("target", "yes");
                            } else {
                                writer.WriteAttributeString("target", "no");
                            }

                            writer.WriteEndElement();
                        }
                        break;
                }
                // Called before the closing tag, so anything the entry writes ends up nested
                // inside this bookmark element.
                favorInfo.saveFavoriteOption(writer);
                writer.WriteEndElement();
            } else if (favorInfo.fileType == 0) {
                // Folders carry only a name. Children are written by recursion, so nesting depth
                // in the file matches the tree depth.
                writer.WriteStartElement("folder");
                writer.WriteAttributeString("name", favorInfo.folderName);

                foreach (FavoriteInfo childInfo in favorInfo.favorList) {
                    SaveChild(childInfo, writer);
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes one comment element. The type attribute picks the source kind, and a realive
        /// source also embeds its whole history so it can be rebuilt without other data. Shift
        /// entries follow last, still inside the comment element.
        /// </summary>
        private void saveCommentUrlInfo(FavoriteInfo favorInfo, CommentUrlInfo commentUrlInfo, XmlTextWriter writer) {
            writer.WriteStartElement("comment");
            switch (commentUrlInfo.commentMediaType) {
                case CommentMediaType.commentUrl:
                    writer.WriteAttributeString("type", "url");
                    writer.WriteAttributeString("commenturl", commentUrlInfo.commentUrl);
                    break;
                case CommentMediaType.realiveHistory:
                    writer.WriteAttributeString("type", "realive");
                    writer.WriteAttributeString("historyid", commentUrlInfo.realiveHistory.historyId);
                    break;
                case CommentMediaType.localFile:
                    writer.WriteAttributeString("type", "localfile");
                    // The loader accepts only these four filetype names, so localfile sources must
                    // use one of them.
                    switch (commentUrlInfo.commentFileType) {
                        case CommentFileType.nico:
                            writer.WriteAttributeString("filetype", "nico");
                            break;
                        case CommentFileType.himawari:
                            writer.WriteAttributeString("filetype", "himawari");
                            break;
                        case CommentFileType.momo:
                            writer.WriteAttributeString("filetype", "momo");
                            break;
                        case CommentFileType.nosub:
                            writer.WriteAttributeString("filetype", "nosub");
                            break;
                    }
                    writer.WriteAttributeString("filepath", commentUrlInfo.commentFilePath);
                    break;
            }
            // Always written. On load, a value that fails Int32.Parse falls back to 1000.
            writer.WriteAttributeString("commentcount", commentUrlInfo.commentCount.ToString());

            // Both ends are written together. The loader marks the range as set when postStart is
            // present, and then requires postEnd.
            if (commentUrlInfo.isPostCommentRange) {
                writer.WriteAttributeString("postStart", commentUrlInfo.postCommentRange.startTime.ToString());
                writer.WriteAttributeString("postEnd", commentUrlInfo.postCommentRange.endTime.ToString());
            }

            // The nested elements are written in the order realivehistory, realive, livemedia,
            // live, filelist, NGList. The loader depends on this order, because realive and
            // livemedia need the RealiveInfo created by realivehistory, and filelist reads the
            // media kind set by livemedia.
            if (commentUrlInfo.commentMediaType == CommentMediaType.realiveHistory) {
                RealiveHistory history = commentUrlInfo.realiveHistory;
                RealiveInfo realiveInfo = history.realiveInfo;

                writer.WriteStartElement("realivehistory");
                // ライブID
                writer.WriteAttributeString("id", realiveInfo.Id);
                // 名称
                writer.WriteAttributeString("name", realiveInfo.RealiveName);
                // 種類
                switch (realiveInfo.realiveType) {
                    // tcnoteid is written only for the tcnote kind, and the loader demands it for
                    // that kind alone.
                    case RealiveType.normal:
                        writer.WriteAttributeString("type", "normal");
                        break;
                    case RealiveType.tcnote:
                        writer.WriteAttributeString("type", "tcnote");
                        writer.WriteAttributeString("tcnoteid", realiveInfo.tcNoteId);
                        break;
                }

                // ライブ情報
                writer.WriteStartElement("realive");
                // 開催日付
                writer.WriteAttributeString("setdate", realiveInfo.appInfo.liveDateFlag.ToString());
                // 開催日付
                writer.WriteAttributeString("date", realiveInfo.appInfo.liveDate.ToString("yyyy/MM/dd HH:mm:ss"));
                // 終了日の設定を行う/行わない
                writer.WriteAttributeString("isEndDate", realiveInfo.appInfo.isEndDate.ToString());
                // 終了日付
                if (realiveInfo.appInfo.isEndDate) {
                    // endDate is present only when isEndDate is true, and the loader reads it only
                    // in that case.
                    writer.WriteAttributeString("endDate", realiveInfo.appInfo.endDate.ToString("yyyy/MM/dd HH:mm:ss"));
                }
                writer.WriteEndElement();

                // 取得メディア情報
                writer.WriteStartElement("livemedia");
                // The type attribute names the media and is followed by one child element holding
                // that media's settings. The loader only accepts those children while inside
                // livemedia.
                switch (realiveInfo.liveMedia.media) {
                    case LiveMediaEnum.live2ch:
                        writer.WriteAttributeString("type", "2ch");
                        writer.WriteStartElement("live2ch");
                        writer.WriteAttributeString("regexp", realiveInfo.liveMedia.useRegExp.ToString());
                        writer.WriteAttributeString("threadname", realiveInfo.liveMedia.thread);
                        writer.WriteAttributeString("boardname", realiveInfo.liveMedia.boardInfo.boardName);
                        writer.WriteAttributeString("boardurl", realiveInfo.liveMedia.boardInfo.boardUrl);
                        writer.WriteEndElement();
                        break;
                    case LiveMediaEnum.twitter:
                        writer.WriteAttributeString("type", "twitter");
                        writer.WriteStartElement("twitter");
                        writer.WriteAttributeString("hash", realiveInfo.liveMedia.HashTag);
                        writer.WriteEndElement();
                        break;
                    case LiveMediaEnum.liveNico:
                        writer.WriteAttributeString("type", "nicojk");
                        writer.WriteStartElement("niconico");
                        switch (realiveInfo.liveMedia.channelListInfo.channelType) {
                            case NicoChannelType.tv:
                                writer.WriteAttributeString("type", "tv");
                                break;
                            case NicoChannelType.radio:
                                writer.WriteAttributeString("type", "radio");
                                // The cast relies on a radio channel type always being held in a
                                // NicoRadioChannelListInfo, which is how the loader builds it.
                                writer.WriteAttributeString("radikoId", ((NicoRadioChannelListInfo)(realiveInfo.liveMedia.channelListInfo)).radikoId);
                                break;
                            case NicoChannelType.bs:
                                writer.WriteAttributeString("type", "bs");
                                break;
                        }
                        writer.WriteAttributeString("id", realiveInfo.liveMedia.channelListInfo.channelId.ToString());
                        writer.WriteAttributeString("no", realiveInfo.liveMedia.channelListInfo.no.ToString());
                        writer.WriteAttributeString("name", realiveInfo.liveMedia.channelListInfo.channelName);
                        writer.WriteAttributeString("videoId", realiveInfo.liveMedia.channelListInfo.videoId);
                        writer.WriteEndElement();
                        break;
                }
                writer.WriteEndElement();

                // 取得話数情報
                writer.WriteStartElement("live");
                writer.WriteAttributeString("start", history.startDate.ToString("yyyy/MM/dd HH:mm:ss"));
                writer.WriteAttributeString("end", history.endDate.ToString("yyyy/MM/dd HH:mm:ss"));
                writer.WriteEndElement();

                // count is written for reference only; the loader rebuilds the list from the file
                // children and never reads it.
                writer.WriteStartElement("filelist");
                writer.WriteAttributeString("count", history.fileList.Count.ToString());
                if (history.realiveInfo.liveMedia.media == LiveMediaEnum.live2ch) {
                    // A missing fileType is filled with the media's default and stored back on the
                    // history, so saving also updates the object: LiveMediaEnum.live2ch gets
                    // "dat", while twitter and liveNico get "xml".
                    if (history.fileType == null) {
                        history.fileType = "dat";
                    }
                    writer.WriteAttributeString("filetype", history.fileType);
                } else if (history.realiveInfo.liveMedia.media == LiveMediaEnum.twitter) {
                    if (history.fileType == null) {
                        history.fileType = "xml";
                    }
                    writer.WriteAttributeString("filetype", history.fileType);
                } else if (history.realiveInfo.liveMedia.media == LiveMediaEnum.liveNico) {
                    if (history.fileType == null) {
                        history.fileType = "xml";
                    }
                    writer.WriteAttributeString("filetype", history.fileType);
                }
                // Indexes start at 1. On load, files listed in order are appended one after
                // another (see the file branch in loadFromFile).
                int idx = 1;
                foreach (string file in history.fileList) {
                    writer.WriteStartElement("file");
                    writer.WriteAttributeString("index", idx.ToString());
                    writer.WriteAttributeString("name", file);
                    writer.WriteEndElement();

                    idx++;
                }
                writer.WriteEndElement();

                // The NGList element is left out when the list is empty. On load a fresh list is
                // created only when the element appears.
                if (history.ngList.Count > 0) {
                    writer.WriteStartElement("NGList");
                    foreach (NGInfo ngInfo in history.ngList) {
                        writer.WriteStartElement("NGInfo");
                        switch (ngInfo.ngType) {
                            case NGInfoType.id:
                                writer.WriteAttributeString("type", "id");
                                break;
                            case NGInfoType.comment:
                                writer.WriteAttributeString("type", "comment");
                                break;
                        }
                        writer.WriteAttributeString("text", ngInfo.text);
                        writer.WriteAttributeString("regexp", ngInfo.isRegExp.ToString());
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }

            // コメントシフトリストの保存
            foreach (CommentShiftInfo shiftInfo in commentUrlInfo.commentShiftList) {
                writer.WriteStartElement("commentshift");
                writer.WriteAttributeString("position", shiftInfo.targetPosition.ToString());
                switch (shiftInfo.mode) {
                    case CommentShiftMode.noShift:
                        writer.WriteAttributeString("mode", "none");
                        break;
                    case CommentShiftMode.prevShift:
                        writer.WriteAttributeString("mode", "prev");
                        writer.WriteAttributeString("shift", shiftInfo.shift.ToString());
                        break;
                    case CommentShiftMode.backShift:
                        writer.WriteAttributeString("mode", "back");
                        writer.WriteAttributeString("shift", shiftInfo.shift.ToString());
                        break;
                    case CommentShiftMode.setTime:
                        writer.WriteAttributeString("mode", "set");
                        writer.WriteAttributeString("viewpos", shiftInfo.viewPos.ToString());
                        break;
                }
                writer.WriteEndElement();
            }

            // Closes the comment element opened at the top of this method.
            writer.WriteEndElement();
        }

        /// <summary>
        /// ファイルから設定情報を読み込み
        /// </summary>
        public void loadFromFile() {
            // Reads the default file in the startup directory, the same path saveToFile writes.
            loadFromFile(TenUtils.getStartupPath() + "\\" + bookmark_file);
        }

        /// <summary>
        /// 指定されたファイルから設定情報を読み込み
        /// </summary>
        public void loadFromFile(String stFileName) {
            // 一時変数
            int count = 0;
            // These locals carry state from one element to later ones. ofavoriteInfo stays on the
            // last bookmark or folder read, commentUrlInfo and realiveHistory live until their
            // comment element ends, and the is… flags mark which container element is open.
            int temptype = 0;
            String commentUrl = "";

            // ファイル記載情報
            String stFileVersion = "";
            String name = "";
            String filename = "";
            String drive = "";
            String color = "";
            String stShadow = "";
            String stFavoriteId = null;
            Boolean shadow = false;
            Boolean stCommentTarget = false;

            FavoriteInfo ofavoriteInfo = null;
            List<TrackInfo> otrackList = null;

            // oVirList works as a stack of the lists that new entries go into, with itemlist at
            // the bottom. A folder start pushes the folder's favorList and a folder end pops it,
            // so oworkList always names the list of the innermost open folder.
            List<FavoriteInfo> oworkList = itemlist;
            List<List<FavoriteInfo>> oVirList = new List<List<FavoriteInfo>>();

            TrackInfo chapterInfo = null;
            CommentUrlInfo commentUrlInfo = null;
            RealiveHistory realiveHistory = null;
            RealiveInfo realiveInfo = null;

            bool isTargetLiveMedia = false;
            bool isTargetFileList = false;
            bool isTargetNGList = false;
            // Counts file entries dropped from the current filelist, either as duplicates or
            // because the file no longer exists on disk.
            int fileListBadCount = 0;

            XmlTextReader xmlReader = null;

            // エラークリア
            ErrorInfo.Instance.ClearError();

            // 情報のクリア
            itemlist.Clear();

            try {
                // Read in the XML file
                xmlReader = new XmlTextReader(stFileName);
                // With no resolver, no external DTD or entity is fetched while reading.
                xmlReader.XmlResolver = null;

                // Consumes the first node, which in files written by FileSave is the XML
                // declaration, so the loop starts at the root element.
                xmlReader.Read();

                oworkList = itemlist;
                oVirList.Add(itemlist);

                while (xmlReader.Read()) {
                    // ブックマークリストか要素を見つける
                    if (xmlReader.NodeType == XmlNodeType.Element) {
                        // The version is kept in stFileVersion for the rest of the read; a root
                        // without the attribute leaves it null, so none of the version checks
                        // match.
                        if (xmlReader.LocalName.Equals("bookmarklist")) {
                            stFileVersion = xmlReader.GetAttribute("version");
                        } else if (xmlReader.LocalName.Equals("folder")) {
                            // A folder is added to the current list, and its child list is pushed
                            // and becomes current, so the bookmarks that follow go inside it until
                            // the folder ends.
                            name = xmlReader.GetAttribute("name");
                            ofavoriteInfo = new FavoriteInfo(this, name);
                            oworkList.Add(ofavoriteInfo);
                            oworkList = ofavoriteInfo.favorList;
                            oVirList.Add(ofavoriteInfo.favorList);
                        } else if (xmlReader.LocalName.Equals("bookmark")) {
                            // A missing id is an error in 4.0, 5.0 and 5.1 files (Code001), and
                            // 1.0 and 2.0 files get a fresh unique id. For any other version the
                            // id stays null.
                            stFavoriteId = xmlReader.GetAttribute("id");
                            if (stFavoriteId == null) {
                                if (file_version_4.Equals(stFileVersion) || file_version_5.Equals(stFileVersion) || file_version_5_1.Equals(stFileVersion)) {
                                    throw new Exception("お気に入りファイルのフォーマットが不正です。(Code001)");
                                } else if (file_version_1.Equals(stFileVersion) || file_version_2.Equals(stFileVersion)) {
                                    stFavoriteId = this.makeFavoriteId();
                                }
                            } else {
                                // isFavoriteIdCheck searches everything loaded so far, including
                                // folder contents, so a second bookmark with an id already seen
                                // raises Code002.
                                if (this.isFavoriteIdCheck(stFavoriteId)) {
                                    throw new Exception("お気に入りファイルのフォーマットが不正です。(Code002)");
                                }
                            }
                            name = xmlReader.GetAttribute("name");
                            filename = xmlReader.GetAttribute("filename");
                            drive = xmlReader.GetAttribute("dvddrive");
                            color = xmlReader.GetAttribute("color");
                            // A color that is missing or fails TenUtils.checkColor becomes
                            // "white".
                            if (color == null || !TenUtils.checkColor(color)) {
                                color = "white";
                            }
                            stShadow = xmlReader.GetAttribute("shadow");
                            // A blank or missing shadow means false; any other value must parse
                            // with Boolean.Parse or the file is rejected with Code003.
                            if (stShadow != null && stShadow.Trim().Length > 0) {
                                try {
                                    shadow = Boolean.Parse(stShadow);
                                } catch (Exception) {
                                    throw new Exception("お気に入りファイルのフォーマットが不正です。(Code003)");
                                }
                            } else {
                                shadow = false;
                            }

                            // A missing or non-numeric type makes Int32.Parse throw, and the entry
                            // is treated as type 0.
                            String stCode = xmlReader.GetAttribute("type");
                            try {
                                temptype = Int32.Parse(stCode);
                            } catch (Exception) {
                                temptype = 0;
                            }

                            switch (temptype) {
                                case 0:
                                    // Type 0 is a file bookmark built from the filename attribute.
                                    ofavoriteInfo = new FavoriteInfo(this, name, filename, color);
                                    ofavoriteInfo.commentShadow = shadow;
                                    ofavoriteInfo.favoriteId = stFavoriteId;
                                    break;
                                case 1:
                                    // Type 1 gets a new track list, and otrackList keeps a
                                    // reference to it so the chapter elements that follow fill the
                                    // same list.
                                    otrackList = new List<TrackInfo>();
                                    ofavoriteInfo = new FavoriteInfo(this, name, drive, otrackList, color);
                                    ofavoriteInfo.commentShadow = shadow;
                                    ofavoriteInfo.favoriteId = stFavoriteId;
                                    break;
                            }

                            // In 1.0 files a bookmark holds a single comment source in its own
                            // attributes. For example, commentcount="abc" yields a source with
                            // commentCount 1000.
                            if (file_version_1.Equals(stFileVersion)) {
                                commentUrl = xmlReader.GetAttribute("commenturl");
                                String stComment = xmlReader.GetAttribute("commentcount");
                                try {
                                    count = Int32.Parse(stComment);
                                } catch (Exception) {
                                    count = 1000;
                                }
                                if (ofavoriteInfo != null) {
                                    commentUrlInfo = new CommentUrlInfo();
                                    commentUrlInfo.commentUrl = commentUrl;
                                    commentUrlInfo.commentCount = count;
                                    ofavoriteInfo.portalList.Add(commentUrlInfo);
                                }
                            }
                            // Uses the same pattern as SaveChild with the invariant culture; a
                            // date that does not match it stops the load with Code004.
                            String tempRegDate = xmlReader.GetAttribute("registerDate");
                            if (tempRegDate != null && tempRegDate.Length > 0) {
                                try {
                                    ofavoriteInfo.registerDate = DateTime.ParseExact(tempRegDate, "yyyy-MM-dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None);
                                } catch {
                                    throw new Exception("お気に入りファイルのフォーマットが不正です。(Code004)");
                                }
                            }
                            // Added to the innermost open folder's list, or to itemlist at the top
                            // level.
                            oworkList.Add(ofavoriteInfo);
                        } else if (xmlReader.LocalName.Equals("comment")) {
                            // 1.0 files may not contain comment elements (Code011), and a comment
                            // needs a bookmark read before it (Code012).
                            if (file_version_1.Equals(stFileVersion)) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code011)");
                            }
                            if (ofavoriteInfo == null) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code012)");
                            }
                            commentUrlInfo = new CommentUrlInfo();
                            String stComment = xmlReader.GetAttribute("commentcount");
                            try {
                                count = Int32.Parse(stComment);
                            } catch (Exception) {
                                count = 1000;
                            }
                            commentUrlInfo.commentCount = count;

                            // A missing or blank type is read as a plain URL source, as is "url".
                            String sType = xmlReader.GetAttribute("type");
                            if (sType != null && sType.Trim().Length > 0) {
                                if ("url".Equals(sType)) {
                                    commentUrlInfo.commentMediaType = CommentMediaType.commentUrl;
                                    commentUrl = xmlReader.GetAttribute("commenturl");
                                    commentUrlInfo.commentUrl = commentUrl;
                                } else if ("realive".Equals(sType)) {
                                    commentUrlInfo.commentMediaType = CommentMediaType.realiveHistory;
                                    // Only historyId is known at this point; the rest of the
                                    // history is filled in by the realivehistory, realive,
                                    // livemedia, live, filelist and NGList elements nested in this
                                    // comment.
                                    realiveHistory = new RealiveHistory();
                                    realiveHistory.historyType = RealiveHistoryType.player;
                                    commentUrlInfo.realiveHistory = realiveHistory;
                                    sType = xmlReader.GetAttribute("historyid");
                                    if (sType == null || sType.Trim().Length == 0) {
                                        throw new Exception("お気に入りファイルのフォーマットが不正です。(Code021)");
                                    }
                                    realiveHistory.historyId = sType;
                                } else if ("localfile".Equals(sType)) {
                                    commentUrlInfo.commentMediaType = CommentMediaType.localFile;
                                    sType = xmlReader.GetAttribute("filetype");
                                    if ("nico".Equals(sType)) {
                                        commentUrlInfo.commentFileType = CommentFileType.nico;
                                    } else if ("himawari".Equals(sType)) {
                                        commentUrlInfo.commentFileType = CommentFileType.himawari;
                                    } else if ("momo".Equals(sType)) {
                                        commentUrlInfo.commentFileType = CommentFileType.momo;
                                    } else if ("nosub".Equals(sType)) {
                                        commentUrlInfo.commentFileType = CommentFileType.nosub;
                                    } else {
                                        throw new Exception("お気に入りファイルのフォーマットが不正です。(Code031)");
                                    }
                                    // A local file source must name both a known filetype and a
                                    // non-blank filepath.
                                    sType = xmlReader.GetAttribute("filepath");
                                    if (sType == null || sType.Trim().Length == 0) {
                                        throw new Exception("お気に入りファイルのフォーマットが不正です。(Code032)");
                                    }
                                    commentUrlInfo.commentFilePath = sType;
                                } else {
                                    throw new Exception("お気に入りファイルのフォーマットが不正です。(Code033)");
                                }
                            } else {
                                commentUrlInfo.commentMediaType = CommentMediaType.commentUrl;
                                commentUrl = xmlReader.GetAttribute("commenturl");
                                commentUrlInfo.commentUrl = commentUrl;
                            }
                            // The source is attached before its range and shift children are read;
                            // those later fill the same object.
                            ofavoriteInfo.portalList.Add(commentUrlInfo);

                            sType = xmlReader.GetAttribute("postStart");
                            // For example, postStart="120" and postEnd="300" set the range 120 to
                            // 300. A postStart without a usable postEnd fails with Code042 or
                            // Code043.
                            if (sType != null && sType.Trim().Length > 0) {
                                try {
                                    commentUrlInfo.isPostCommentRange = true;
                                    commentUrlInfo.postCommentRange.startTime = Int32.Parse(sType);
                                } catch (Exception) {
                                    throw new Exception("お気に入りファイルのフォーマットが不正です。(Code041)");
                                }
                                sType = xmlReader.GetAttribute("postEnd");
                                if(sType == null || sType.Trim().Length == 0){
                                    throw new Exception("お気に入りファイルのフォーマットが不正です。(Code042)");
                                }
                                try {
                                    commentUrlInfo.postCommentRange.endTime = Int32.Parse(sType);
                                } catch (Exception) {
                                    throw new Exception("お気に入りファイルのフォーマットが不正です。(Code043)");
                                }
                            }
                        } else if (xmlReader.LocalName.Equals("commentshift")) {
                            // commentUrlInfo is cleared when a comment element ends, so a
                            // commentshift is only accepted while nested inside a comment
                            // (Code052).
                            if (file_version_1.Equals(stFileVersion)) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code051)");
                            }
                            if (commentUrlInfo == null) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code052)");
                            }
                            CommentShiftInfo shiftInfo = new CommentShiftInfo();
                            String stShiftPos = xmlReader.GetAttribute("position");
                            try {
                                shiftInfo.targetPosition = Int32.Parse(stShiftPos);
                            } catch (Exception) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code053)");
                            }
                            // The mode must be none, prev, back or set. prev and back need an
                            // integer shift, set needs an integer viewpos, and anything else is
                            // rejected with Code057.
                            String stShiftMode = xmlReader.GetAttribute("mode");
                            if ("none".Equals(stShiftMode)) {
                                shiftInfo.mode = CommentShiftMode.noShift;
                            } else if ("prev".Equals(stShiftMode)) {
                                shiftInfo.mode = CommentShiftMode.prevShift;
                                stShiftMode = xmlReader.GetAttribute("shift");
                                try {
                                    shiftInfo.shift = Int32.Parse(stShiftMode);
                                } catch (Exception) {
                                    throw new Exception("お気に入りファイルのフォーマットが不正です。(Code054)");
                                }
                            } else if ("back".Equals(stShiftMode)) {
                                shiftInfo.mode = CommentShiftMode.backShift;
                                stShiftMode = xmlReader.GetAttribute("shift");
                                try {
                                    shiftInfo.shift = Int32.Parse(stShiftMode);
                                } catch (Exception) {
                                    throw new Exception("お気に入りファイルのフォーマットが不正です。(Code055)");
                                }
                            } else if ("set".Equals(stShiftMode)) {
                                shiftInfo.mode = CommentShiftMode.setTime;
                                stShiftMode = xmlReader.GetAttribute("viewpos");
                                try {
                                    shiftInfo.viewPos = Int32.Parse(stShiftMode);
                                } catch (Exception) {
                                    throw new Exception("お気に入りファイルのフォーマットが不正です。(Code056)");
                                }
                            } else {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code057)");
                            }
                            commentUrlInfo.commentShiftList.Add(shiftInfo);
                        } else if (xmlReader.LocalName.Equals("chapter")) {
                            // Chapters go into the track list of the latest type-1 bookmark.
                            // otrackList is cleared when a bookmark ends, so chapters only belong
                            // inside a disc bookmark.
                            name = xmlReader.GetAttribute("name");
                            filename = xmlReader.GetAttribute("url");
                            String stTarget = xmlReader.GetAttribute("target");
                            if (stTarget == "yes") {
                                stCommentTarget = true;
                            } else {
                                stCommentTarget = false;
                            }

                            chapterInfo = new TrackInfo();
                            chapterInfo.TrackName = name;
                            chapterInfo.SourceURL = filename;
                            chapterInfo.commentTarget = stCommentTarget;
                            otrackList.Add(chapterInfo);
                        } else if (xmlReader.LocalName.Equals("realivehistory")) {
                            // A realivehistory is only accepted inside a comment of type
                            // "realive", which is what sets realiveHistory (Code061).
                            if (realiveHistory == null) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code061)");
                            }
                            realiveInfo = new RealiveInfo();
                            // ライブID
                            name = xmlReader.GetAttribute("id");
                            realiveInfo.Id = name;
                            // 名称
                            name = xmlReader.GetAttribute("name");
                            realiveInfo.RealiveName = name;
                            // 種類
                            String type = xmlReader.GetAttribute("type");
                            // A missing type means normal. The tcnote kind also requires a
                            // tcnoteid attribute (Code064).
                            if (type != null) {
                                if ("normal".Equals(type)) {
                                    realiveInfo.realiveType = RealiveType.normal;
                                } else if ("tcnote".Equals(type)) {
                                    realiveInfo.realiveType = RealiveType.tcnote;
                                } else {
                                    throw new Exception("お気に入りファイルのフォーマットが不正です。(Code063)");
                                }
                            } else {
                                realiveInfo.realiveType = RealiveType.normal;
                            }
                            if (realiveInfo.realiveType == RealiveType.tcnote) {
                                type = xmlReader.GetAttribute("tcnoteid");
                                if (type == null) {
                                    throw new Exception("お気に入りファイルのフォーマットが不正です。(Code064)");
                                }
                                realiveInfo.tcNoteId = type;
                            }

                            // Attached at once so that the filelist element can read the media
                            // kind through realiveHistory.realiveInfo. It is attached again when
                            // realivehistory ends.
                            realiveHistory.realiveInfo = realiveInfo;
                        } else if (xmlReader.LocalName.Equals("realive")) {
                            // ライブ情報
                            if (realiveInfo == null) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code071)");
                            }
                            // setdate is optional, but date is required: a missing date makes
                            // DateTime.Parse throw and the load fails with Code073.
                            name = xmlReader.GetAttribute("setdate");
                            if (name != null) {
                                try {
                                    realiveInfo.appInfo.liveDateFlag = Boolean.Parse(name);
                                } catch (Exception) {
                                    throw new Exception("お気に入りファイルのフォーマットが不正です。(Code072)");
                                }
                            }
                            // 開催日付
                            name = xmlReader.GetAttribute("date");
                            try {
                                realiveInfo.appInfo.liveDate = DateTime.Parse(name);
                            } catch (Exception) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code073)");
                            }
                            // 終了日の設定を行う/行わない
                            name = xmlReader.GetAttribute("isEndDate");
                            // A missing isEndDate means false, and endDate is then not read at
                            // all.
                            if (name != null) {
                                try {
                                    realiveInfo.appInfo.isEndDate = Boolean.Parse(name);
                                } catch (Exception) {
                                    throw new Exception("お気に入りファイルのフォーマットが不正です。(Code074)");
                                }
                            } else {
                                realiveInfo.appInfo.isEndDate = false;
                            }

                            // 終了日付
                            if (realiveInfo.appInfo.isEndDate) {
                                name = xmlReader.GetAttribute("endDate");
                                try {
                                    realiveInfo.appInfo.endDate = DateTime.Parse(name);
                                } catch (Exception) {
                                    throw new Exception("お気に入りファイルのフォーマットが不正です。(Code075)");
                                }
                            }
                        } else if (xmlReader.LocalName.Equals("livemedia")) {
                            if (realiveInfo == null) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code081)");
                            }
                            // 取得メディア情報
                            name = xmlReader.GetAttribute("type");
                            // Only "2ch", "twitter" and "nicojk" are known. Setting
                            // isTargetLiveMedia lets the matching settings child be accepted until
                            // livemedia ends.
                            if ("2ch".Equals(name)) {
                                realiveInfo.liveMedia.media = LiveMediaEnum.live2ch;
                            } else if ("twitter".Equals(name)) {
                                realiveInfo.liveMedia.media = LiveMediaEnum.twitter;
                            } else if ("nicojk".Equals(name)) {
                                realiveInfo.liveMedia.media = LiveMediaEnum.liveNico;
                            } else {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code082)");
                            }
                            isTargetLiveMedia = true;
                        } else if (xmlReader.LocalName.Equals("live2ch")) {
                            if (realiveInfo == null) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code091)");
                            }
                            if (!isTargetLiveMedia) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code092)");
                            }
                            // regexp is required here, because a missing value makes Boolean.Parse
                            // throw (Code093).
                            name = xmlReader.GetAttribute("regexp");
                            try {
                                realiveInfo.liveMedia.useRegExp = Boolean.Parse(name);
                            } catch (Exception) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code093)");
                            }
                            name = xmlReader.GetAttribute("threadname");
                            realiveInfo.liveMedia.thread = name;
                            String tname = xmlReader.GetAttribute("boardname");
                            String turl = xmlReader.GetAttribute("boardurl");
                            realiveInfo.liveMedia.boardInfo = new Board2chInfo(tname, turl);
                        } else if (xmlReader.LocalName.Equals("twitter")) {
                            if (realiveInfo == null) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code101)");
                            }
                            if (!isTargetLiveMedia) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code102)");
                            }
                            name = xmlReader.GetAttribute("hash");
                            realiveInfo.liveMedia.HashTag = name;
                        } else if (xmlReader.LocalName.Equals("niconico")) {
                            if (realiveInfo == null) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code111)");
                            }
                            if (!isTargetLiveMedia) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code112)");
                            }
                            // The channel type picks the info class (tv, radio or bs). id and no
                            // must both be integers.
                            name = xmlReader.GetAttribute("type");
                            NicoChannelListInfo info = null;
                            if ("tv".Equals(name)) {
                                info = new NicoChannelListInfo();
                            } else if ("radio".Equals(name)) {
                                info = new NicoRadioChannelListInfo();
                            } else if ("bs".Equals(name)) {
                                info = new NicoBsChannelListInfo();
                            } else {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code113)");
                            }
                            name = xmlReader.GetAttribute("id");
                            try {
                                info.channelId = Int32.Parse(name);
                            } catch (Exception) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code114)");
                            }
                            name = xmlReader.GetAttribute("no");
                            try {
                                info.no = Int32.Parse(name);
                            } catch (Exception) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code115)");
                            }
                            name = xmlReader.GetAttribute("name");
                            info.channelName = name;
                            name = xmlReader.GetAttribute("videoId");
                            info.videoId = name;
                            // radikoId is read only when the created object reports the radio
                            // channel type, which matches the cast used when saving.
                            if (info.channelType == NicoChannelType.radio) {
                                name = xmlReader.GetAttribute("radikoId");
                                ((NicoRadioChannelListInfo)info).radikoId = name;
                            }
                            realiveInfo.liveMedia.channelListInfo = info;
                        } else if (xmlReader.LocalName.Equals("live")) {
                            // Both start and end are required, and each is parsed with
                            // DateTime.Parse.
                            if (realiveHistory == null) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code121)");
                            }
                            name = xmlReader.GetAttribute("start");
                            try {
                                realiveHistory.startDate = DateTime.Parse(name);
                            } catch (Exception) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code122)");
                            }
                            name = xmlReader.GetAttribute("end");
                            try {
                                realiveHistory.endDate = DateTime.Parse(name);
                            } catch (Exception) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code123)");
                            }
                        } else if (xmlReader.LocalName.Equals("filelist")) {
                            if (realiveHistory == null) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code131)");
                            }
                            // Opening a filelist resets the drop count and lets file elements
                            // through until the filelist ends.
                            isTargetFileList = true;
                            fileListBadCount = 0;
                            name = xmlReader.GetAttribute("filetype");
                            // The filetype is checked against the media set by livemedia.
                            // LiveMediaEnum.live2ch allows only "dat", twitter allows "xml" or
                            // "json", and liveNico allows only "xml"; each defaults when the
                            // attribute is blank.
                            if (realiveHistory.realiveInfo.liveMedia.media == LiveMediaEnum.live2ch) {
                                if (name == null || name.Trim().Length == 0) {
                                    name = "dat";
                                } else if (!"dat".Equals(name)) {
                                    throw new Exception("お気に入りファイルのフォーマットが不正です。(Code132)");
                                }
                                realiveHistory.fileType = name;
                            } else if (realiveHistory.realiveInfo.liveMedia.media == LiveMediaEnum.twitter) {
                                if (name == null || name.Trim().Length == 0) {
                                    name = "xml";
                                } else if (!"xml".Equals(name) && !"json".Equals(name)) {
                                    throw new Exception("お気に入りファイルのフォーマットが不正です。(Code133)");
                                }
                                realiveHistory.fileType = name;
                            } else if (realiveHistory.realiveInfo.liveMedia.media == LiveMediaEnum.liveNico) {
                                if (name == null || name.Trim().Length == 0) {
                                    name = "xml";
                                } else if (!"xml".Equals(name)) {
                                    throw new Exception("お気に入りファイルのフォーマットが不正です。(Code134)");
                                }
                                realiveHistory.fileType = name;
                            }
                        } else if (xmlReader.LocalName.Equals("file")) {
                            if (realiveHistory == null) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code141)");
                            }
                            if (!isTargetFileList) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code142)");
                            }
                            name = xmlReader.GetAttribute("index");
                            if (name == null || name.Trim().Length == 0) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code143)");
                            }
                            String fileName = xmlReader.GetAttribute("name");
                            if (fileName == null || fileName.Trim().Length == 0) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code144)");
                            }
                            // Duplicates and files missing on disk are dropped and counted, and
                            // the rest are placed by index. With files at index 1, 2, 3 and the
                            // second file missing, the steps are: list size 0, so 0 > 1 is false
                            // and the first file is appended; the second file is dropped and the
                            // count becomes 1; then 1 - 1 > 3 is false and the third file is
                            // appended, giving two entries in order.
                            try {
                                int index = Int32.Parse(name);
                                if (realiveHistory.fileList.Contains(fileName)) {
                                    fileListBadCount++;
                                } else if(File.Exists(fileName)){
                                    if (realiveHistory.fileList.Count - fileListBadCount > index) {
                                        realiveHistory.fileList.Insert(index, fileName);
                                    } else {
                                        realiveHistory.fileList.Add(fileName);
                                    }
                                    index -= fileListBadCount;
                                } else {
                                    fileListBadCount++;
                                }
                            } catch (Exception) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code145)");
                            }
                        } else if (xmlReader.LocalName.Equals("NGList")) {
                            if (realiveHistory == null) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code151)");
                            }
                            isTargetNGList = true;
                            // A new list replaces any existing one, so NG entries come only from
                            // the file.
                            realiveHistory.ngList = new List<NGInfo>();
                        } else if (xmlReader.LocalName.Equals("NGInfo")) {
                            // NGInfo needs an open NGList, a type of id or comment, non-blank text
                            // and a regexp value that Boolean.Parse accepts.
                            if (!isTargetNGList) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code161)");
                            }
                            NGInfo ngInfo = new NGInfo();
                            String type = xmlReader.GetAttribute("type");
                            if ("id".Equals(type)) {
                                ngInfo.ngType = NGInfoType.id;
                            } else if ("comment".Equals(type)) {
                                ngInfo.ngType = NGInfoType.comment;
                            } else {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code162)");
                            }
                            ngInfo.text = xmlReader.GetAttribute("text");
                            if (ngInfo.text == null || ngInfo.text.Trim().Length == 0) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code163)");
                            }
                            type = xmlReader.GetAttribute("regexp");
                            try {
                                ngInfo.isRegExp = Boolean.Parse(type);
                            } catch (Exception) {
                                throw new Exception("お気に入りファイルのフォーマットが不正です。(Code164)");
                            }
                            realiveHistory.ngList.Add(ngInfo);
                        }
                        // A self-closing element produces no EndElement node, so the cleanup for
                        // the end tag is done here. For example, an empty folder is pushed and
                        // popped straight away, and later bookmarks return to the enclosing list.
                        if (xmlReader.IsEmptyElement) {
                            if (xmlReader.LocalName.Equals("comment")) {
                                commentUrlInfo = null;
                                realiveHistory = null;
                            } else if (xmlReader.LocalName.Equals("folder")) {
                                // 二つ前に戻し
                                oVirList.Remove(oworkList);
                                // After the pop, the list now on top of the stack becomes the
                                // target for new entries again.
                                if (oVirList.Count > 0) {
                                    oworkList = oVirList[oVirList.Count - 1];
                                }
                            } else if (xmlReader.LocalName.Equals("filelist")) {
                                isTargetFileList = false;
                            } else if (xmlReader.LocalName.Equals("NGList")) {
                                isTargetNGList = false;
                            }
                        }
                    }
                    // End tags undo the state set by their start tags, so the context checks above
                    // reject an element that appears outside its parent.
                    if (xmlReader.NodeType == XmlNodeType.EndElement) {
                        if (xmlReader.LocalName.Equals("bookmark")) {
                            // ofavoriteInfo is left alone here. Only the track list is closed, so
                            // chapters after this point fail.
                            otrackList = null;
                        } else if (xmlReader.LocalName.Equals("folder")) {
                            // 二つ前に戻し
                            oVirList.Remove(oworkList);
                            if (oVirList.Count > 0) {
                                oworkList = oVirList[oVirList.Count - 1];
                            }
                        } else if (xmlReader.LocalName.Equals("comment")) {
                            commentUrlInfo = null;
                            realiveHistory = null;
                        } else if (xmlReader.LocalName.Equals("realivehistory")) {
                            // Makes sure the history holds the finished info, then clears
                            // realiveInfo so realive and livemedia elements outside a history are
                            // rejected.
                            realiveHistory.realiveInfo = realiveInfo;
                            realiveInfo = null;
                        } else if (xmlReader.LocalName.Equals("livemedia")) {
                            isTargetLiveMedia = false;
                        } else if (xmlReader.LocalName.Equals("filelist")) {
                            isTargetFileList = false;
                        } else if (xmlReader.LocalName.Equals("NGList")) {
                            isTargetNGList = false;
                        }
                    }
                }
            } catch (FileNotFoundException) {
                return;
            } catch (DirectoryNotFoundException) {
                return;
            } catch(Exception ex) {
                // Every other failure, including each format Code, ends the read and is recorded
                // as error 12 with the exception message. Entries read before the failure remain
                // in the list.
                ErrorInfo.Instance.setErrorInfo(12, "お気に入りファイルの読み込みでエラーが発生しました。（原因：" + ex.Message + ")");
            } finally {
                if (xmlReader != null) {
                    xmlReader.Close();
                }
            }
        }

        /// <summary>
        /// 指定されたファイルネームがリストにないか確認
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool isNameCheck(String fileName) {
            // Returns true when the name is already taken, the reverse of checkName. Bookmarks are
            // compared by itemName and folders by folderName, top level only, with exact
            // case-sensitive equality.
            if (this.itemlist == null) {
                return false;
            }
            foreach (FavoriteInfo tmpInfo in this.itemlist) {
                if (tmpInfo.fileType == 1) {
                    if (tmpInfo.itemName.Equals(fileName)) {
                        return true;
                    }
                } else if (tmpInfo.fileType == 0) {
                    if (tmpInfo.folderName.Equals(fileName)) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 指定されたファイルネームがリストにないか(ターゲット情報を除く）確認
        /// </summary>
        /// <param name="nonTargetInfo">確認対象外</param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool isNameCheck(String fileName, FavoriteInfo nonTargetInfo) {
            // Same as the other isNameCheck, except that the given entry is skipped by reference,
            // so renaming an entry to its own current name is not reported as a clash.
            if (this.itemlist == null) {
                return false;
            }
            foreach (FavoriteInfo tmpInfo in this.itemlist) {
                if (!(tmpInfo == nonTargetInfo)) {
                    if (tmpInfo.fileType == 1) {
                        if (tmpInfo.itemName.Equals(fileName)) {
                            return true;
                        }
                    } else if (tmpInfo.fileType == 0) {
                        if (tmpInfo.folderName.Equals(fileName)) {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// No duplicate-name check is made here; callers use isNameCheck first. The folder is
        /// appended at the end of the list and gets a menu item only once topMenuItem is set.
        /// </summary>
        public FavoriteInfo addFolder(String folderName) {
            FavoriteInfo newFoldInfo = new FavoriteInfo(this, folderName);
            if (this.topMenuItem != null) {
                this.mainForm.setFavoriteMenuItem(newFoldInfo, this.topMenuItem);
            }

            itemlist.Add(newFoldInfo);
            return newFoldInfo;
        }

        /// <summary>
        /// Reference match against top-level entries only; an entry inside a folder returns false.
        /// </summary>
        public bool isChild(FavoriteInfo favoriteInfo) {
            foreach (FavoriteInfo tmpInfo in this.itemlist) {
                if (favoriteInfo == tmpInfo) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Records the current menuItem in oldMenuItem before mainForm builds a new one, so cut can
        /// later remove the old menu entry. Like addFolder it makes no name check.
        /// </summary>
        public FavoriteInfo addFavorite(FavoriteInfo favorInfo) {
            if (this.topMenuItem != null) {
                favorInfo.oldMenuItem = favorInfo.menuItem;
                this.mainForm.setFavoriteMenuItem(favorInfo, this.topMenuItem);
            }

            itemlist.Add(favorInfo);
            return favorInfo;
        }

        /// <summary>
        /// Returns -1 when the entry is not at the top level.
        /// </summary>
        public int indexOf(FavoriteInfo favoriteInfo) {
            return itemlist.IndexOf(favoriteInfo);
        }

        /// <summary>
        /// Moves the entry to targetInfo's index. With [A,B,C], upItem(C,B) has target index 1;
        /// removing C leaves [A,B], and inserting at 1 gives [A,C,B]. The first entry returns at
        /// once. The menu index is read before the removal, and since the moved item sits below the
        /// target the index is unchanged, so the item lands above the target there too.
        /// </summary>
        public void upItem(FavoriteInfo favoriteInfo, FavoriteInfo targetInfo) {
            int delindex = itemlist.IndexOf(favoriteInfo);
            if (delindex == 0) {
                return;
            }
            int intindex = itemlist.IndexOf(targetInfo);

            itemlist.Remove(favoriteInfo);
            itemlist.Insert(intindex, favoriteInfo);

            if (topMenuItem != null && favoriteInfo.menuItem != null) {
                int index = topMenuItem.DropDownItems.IndexOf(targetInfo.menuItem);
                topMenuItem.DropDownItems.Remove(favoriteInfo.menuItem);
                topMenuItem.DropDownItems.Insert(index, favoriteInfo.menuItem);
            }
        }

        /// <summary>
        /// Mirrors upItem for moving down. With [A,B,C], downItem(A,B) has target index 1; removing
        /// A leaves [B,C], where B has shifted to 0, and inserting at 1 gives [B,A,C]. The menu
        /// uses the same before-removal index, so the item lands after the target. The last entry
        /// returns at once.
        /// </summary>
        public void downItem(FavoriteInfo favoriteInfo, FavoriteInfo targetInfo) {
            int delindex = itemlist.IndexOf(favoriteInfo);
            if (delindex == itemlist.Count - 1) {
                return;
            }
            int intindex = itemlist.IndexOf(targetInfo);

            itemlist.Remove(favoriteInfo);
            itemlist.Insert(intindex, favoriteInfo);

            if (topMenuItem != null && favoriteInfo.menuItem != null) {
                int index = topMenuItem.DropDownItems.IndexOf(targetInfo.menuItem);
                topMenuItem.DropDownItems.Remove(favoriteInfo.menuItem);
                topMenuItem.DropDownItems.Insert(index, favoriteInfo.menuItem);
            }
        }

        /// <summary>
        /// お気に入りのIDを作成
        /// </summary>
        /// <returns></returns>
        public String makeFavoriteId() {
            // Draws ids from IdUtils.makeFavoriteId until one is not used anywhere in the tree,
            // folders included.
            Boolean check = true;
            String favoriteId = null;

            while (check) {
                favoriteId = IdUtils.makeFavoriteId();
                check = this.isFavoriteIdCheck(favoriteId);
            }
            return favoriteId;
        }

        /// <summary>
        /// True means the id is already used. Bookmarks are compared directly, and folders are
        /// searched by the overload below, so the whole tree is covered.
        /// </summary>
        public Boolean isFavoriteIdCheck(String favoriteId) {
            if (this.itemlist == null) {
                return false;
            }
            foreach (FavoriteInfo tmpInfo in this.itemlist) {
                if (tmpInfo.fileType == 1) {
                    if (tmpInfo.favoriteId.Equals(favoriteId)) {
                        return true;
                    }
                } else if (tmpInfo.fileType == 0) {
                    if (this.isFavoriteIdCheck(favoriteId, tmpInfo)) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Depth-first search of one folder's children, recursing into subfolders; a folder with no
        /// child list counts as not containing the id.
        /// </summary>
        public Boolean isFavoriteIdCheck(String favoriteId, FavoriteInfo parentInfo) {
            if (parentInfo.favorList == null) {
                return false;
            }
            foreach (FavoriteInfo tmpInfo in parentInfo.favorList) {
                if (tmpInfo.fileType == 1) {
                    if (tmpInfo.favoriteId.Equals(favoriteId)) {
                        return true;
                    }
                } else if (tmpInfo.fileType == 0) {
                    if (this.isFavoriteIdCheck(favoriteId, tmpInfo)) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Depth-first search in list order that returns the first bookmark whose id matches, or
        /// null. Folder entries are never returned themselves, only searched.
        /// </summary>
        public FavoriteInfo getFavoriteInfo(String favoriteId) {
            FavoriteInfo targetInfo = null;
            if (this.itemlist == null) {
                return null;
            }
            foreach (FavoriteInfo tmpInfo in this.itemlist) {
                if (tmpInfo.fileType == 1) {
                    if (tmpInfo.favoriteId.Equals(favoriteId)) {
                        targetInfo = tmpInfo;
                        break;
                    }
                } else if (tmpInfo.fileType == 0) {
                    targetInfo = this.getFavoriteInfo(favoriteId, tmpInfo);
                    if (targetInfo != null) {
                        break;
                    }
                }
            }
            return targetInfo;
        }

        /// <summary>
        /// Same search restricted to one folder's subtree; the first match found in a subfolder
        /// ends the loop.
        /// </summary>
        public FavoriteInfo getFavoriteInfo(String favoriteId, FavoriteInfo parentInfo) {
            FavoriteInfo targetInfo = null;
            if (parentInfo.favorList == null) {
                return null;
            }
            foreach (FavoriteInfo tmpInfo in parentInfo.favorList) {
                if (tmpInfo.fileType == 1) {
                    if (tmpInfo.favoriteId.Equals(favoriteId)) {
                        targetInfo = tmpInfo;
                        break;
                    }
                } else if (tmpInfo.fileType == 0) {
                    targetInfo = this.getFavoriteInfo(favoriteId, tmpInfo);
                    if (targetInfo != null) {
                        break;
                    }
                }
            }
            return targetInfo;
        }

        /// <summary>
        /// Asks every other top-level entry, skipping the given one by reference, whether it uses
        /// the history id. The first true answer stops the loop, and with no entries the result is
        /// false.
        /// </summary>
        public Boolean isRealiveUsed(FavoriteInfo favoriteInfo, String historyId) {
            Boolean usedFlag = false;
            foreach (FavoriteInfo tmpInfo in this.itemlist) {
                if (!(tmpInfo == favoriteInfo)) {
                    usedFlag = tmpInfo.isRealiveUsed(favoriteInfo, historyId);
                    if (usedFlag) {
                        break;
                    }
                }
            }
            return usedFlag;
        }

    }
}
