using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DalvoDex.player.core;
using DalvoDex.player.utils;

namespace DalvoDex.player.data {
    public class FavoriteInfo {
        public const int type_folder = 0;
        public const int type_file = 1;
        public const int media_file = 0;
        public const int media_dvd = 1;
        public const string comment_url = "url";
        public const string comment_realive = "realive";
        public const string comment_localFile = "localfile";

        public const string filetype_nico = "nico";
        public const string filetype_himawari = "himawari";
        public const string filetype_momo = "momo";
        public const string filetype_nosub = "nosub";

        private FavoriteList favoriteList;

        // フォルダとして使用する場合
        public FavoriteInfo(FavoriteList favoriteList, string foldername) {
            this.favoriteList = favoriteList;
            folderName = foldername;
            fileType = type_folder;
            favorList = new List<FavoriteInfo>();
            menuItem = null;
            portalList = new List<CommentUrlInfo>();
        }
        // 動画ファイルとして使用する場合（通常の動画ファイル）
        public FavoriteInfo(FavoriteList favoriteList, string itemname, string filename, string commentColor) {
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

        #region [プロパティ]
        public string itemName { get; set; }
        public string fileName { get; set; }
        public string DVDDrive { get; set; }
        public int mediaType { get; set; }
        public List<TrackInfo> trackList { get; set; }
        public int fileType { get; set; }
        public string folderName { get; set; }
        public List<FavoriteInfo> favorList { get; private set; }
        public ToolStripMenuItem menuItem { get; set; }
        public ToolStripMenuItem oldMenuItem { get; set; }
        public List<CommentUrlInfo> portalList { get; set; }
        public String commentColor { get; set; }
        public bool commentShadow { get; set; }
        public String favoriteId { get; set; }
        public DateTime registerDate { get; set; }
        #endregion
        #region [メソッド]
        /// <summary>
        /// トラック情報を既存のトラック情報にコピーする
        /// </summary>
        public void TrackInfoCopy(List<TrackInfo> trackList) {
            for (int ii = 0; ii < trackList.Count; ii++) {
                TrackInfo tackInfo_Other = this.trackList[ii];
                TrackInfo tackInfo = trackList[ii];
                tackInfo_Other.copy(tackInfo);
            }
        }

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
            if (favoriteInfo == null) {
                return;
            }
            favorList.Remove(favoriteInfo);
            if (menuItem != null && favoriteInfo.menuItem != null) {
                menuItem.DropDownItems.Remove(favoriteInfo.menuItem);
            }
        }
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
                selectedIndex = menuItem.DropDownItems.IndexOf(targetInfo.menuItem);
                menuItem.DropDownItems.Remove(favoriteInfo.menuItem);
                menuItem.DropDownItems.Insert(selectedIndex, favoriteInfo.menuItem);
            }
        }
        /// <summary>
        /// お気に入りの位置を下げる
        /// </summary>
        public void downItem(FavoriteInfo favoriteInfo, FavoriteInfo targetInfo) {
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
            FavoriteInfo cloneFavInfo = null;
            if (fileType == type_file) {
                if (mediaType == media_file){
                    cloneFavInfo = new FavoriteInfo(favoriteList, itemName, fileName, commentColor);
                    cloneFavInfo.commentShadow = commentShadow;
                    cloneFavInfo.favoriteId = favoriteList.makeFavoriteId();
                }else if (mediaType == media_dvd) {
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
                cloneFavInfo = new FavoriteInfo(favoriteList, folderName);
                foreach(FavoriteInfo favInfo in favorList){
                    // クローンを子として登録する
                    FavoriteInfo childCloneFavInfo = favInfo.clone();
                    cloneFavInfo.add(childCloneFavInfo);
                }
            }
            return cloneFavInfo;
        }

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
            bool isRealive = false;
            foreach (CommentUrlInfo commentInfo in portalList) {
                if (commentInfo.commentMediaType == CommentMediaType.realiveHistory) {
                    isRealive = true;
                    break;
                }
            }
            return isRealive;
        }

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
        public FavoritePortalInfo() {
            commentUrlInfo = new CommentUrlInfo();
        }
        #endregion
    }
}
