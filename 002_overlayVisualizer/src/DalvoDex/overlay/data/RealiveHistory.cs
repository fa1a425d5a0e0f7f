/*
 * Models two parallel trees used to build realive data. RealiveHistory nodes are either
 * categories, made by the public constructor and holding childs, or realive entries, made by the
 * internal constructor and holding a file list, an NG list, option info and a RealiveInfo. Tree
 * queries recurse through childs: historyCount tallies realive leaves, isRealiveCheck looks for
 * any leaf with isRealive set, and remove walks down deleting each leaf's files and folder from
 * disk. clone deep-copies a node and points the copied children at the copied parent. RealiveInfo
 * forms its own category tree, and its ApplicationInfo and LiveMediaInfo are copied through their
 * own clone methods.
 */
using System;
using System.Collections.Generic;
using DalvoDex.overlay.data;

namespace DalvoDex.overlay.data
{
    /**
     * 過去ログリアライブ作成用待受情報.
     * 
     */
    public class RealiveHistory
    {
        /** ファイルタイプJSON */
        public const string FILE_TYPE_JSON = "json";
        /** ファイルタイプXML */
        public const string FILE_TYPE_XML = "xml";
        /** ファイルタイプDAT */
        public const string FILE_TYPE_DAT = "dat";

        /// <summary>
        /// Set only inside the assembly. When no file path yields a folder, removeFile uses it as
        /// the folder name under LiveCommentPath, and clone copies it for realive entries only.
        /// </summary>
        public string historyId
        {
            internal set;
            get;
        }
        /** 過去ログ取得開始日時 */
        public DateTime startDate { get; set; }

        /** 過去ログ取得終了日時 */
        public DateTime endDate { get; set; }

        /** リアライブバッチ処理を行うかどうか */
        public bool isRealive { get; set; }

        public bool isPlaying { get; set; }

        /** リアライブ作成に利用するデータのファイルリスト */
        public List<string> fileList {
            // Created by the internal constructor for realive entries and replaced only in clone.
            // The category constructor leaves it null, so removeFile works only on realive
            // entries.
            get;
            private set;
        }

        /** リアライブ設定を保持するRealiveInfo */
        public RealiveInfo realiveInfo
        {
            internal set;
            get;
        }

        /** オーバーレイ設定情報 */
        public OverlayOptionInfo optionInfo
        {
            // Supplies realive.LiveCommentPath to removeFile. clone copies it only when it is
            // non-null.
            internal set;
            get;
        }

        /** 対象ファイル種別 */
        public string fileType { get; set; }

        /** データタイプ */
        public RealiveDataType dataType { get; set; }

        /** 子スレリアライブ情報リスト */
        public List<RealiveHistory> childs {
            // Non-null only for category nodes: the category constructor and the category branch
            // of clone create it, while realive entries keep it null.
            get;
            private set;
        }
        /** カテゴリ * */
        public RealiveHistory category { get; set; }
        /** カテゴリ名称 * */
        public string categoryName { get; set; }

        /** リアライブ履歴タイプ(過去ログリアライブ時のみ使用) */
        public RealiveHistoryType historyType { get; set; }
        /// <summary>
        /// Created empty by the internal constructor and copied element by element with
        /// NGInfo.clone. Category nodes from the public constructor leave it null.
        /// </summary>
        public List<NGInfo> ngList { get; set; }

        public bool isGraphOption { get; set; }
        /**
         * コンストラクタ.
         * @param categoryName カテゴリ名称
         */
        public RealiveHistory(string categoryName)
        {
            // Marks the node as a category with no parent; addCategory sets the parent link
            // afterwards. fileList and ngList stay null on this path.
            this.dataType = RealiveDataType.category;
            this.category = null;
            this.childs = new List<RealiveHistory>();
            this.categoryName = categoryName;
            this.historyType = RealiveHistoryType.overlay;
            
            return;
        }

        /// <summary>
        /// Builds an empty realive entry. fileList and ngList start empty, references start null,
        /// and childs is left null because leaves hold no children. clone starts from this
        /// constructor for both node kinds.
        /// </summary>
        internal RealiveHistory()
        {
            this.realiveInfo = null;
            this.historyId = null;
            this.optionInfo = null;
            this.fileList = new List<string>();
            this.isRealive = false;
            this.fileType = null;
            this.category = null;
            this.dataType = RealiveDataType.realive;
            this.historyType = RealiveHistoryType.overlay;
            this.ngList = new List<NGInfo>();
            return;
        }

        /**
         * カテゴリ名称の重複が存在するかチェックする.
         * <P>
         * 親で同名称の子の存在チェックをカテゴリ名称の重複チェックとしている。
         * @param categoryName カテゴリ名称
         * @return true:存在する。false:存在しない。
         */
        public bool isCategoryNameCheck(string categoryName)
        {
            // A realive entry has no childs list, so asking it for duplicates answers false.
            if (this.childs == null) return false;
            foreach (RealiveHistory child in this.childs) {
                // Only direct category children are compared, one level deep. Realive entries and
                // grandchildren are ignored, so the same name may appear under different parents.
                if (child.dataType != RealiveDataType.category) continue;
                // string.Equals is ordinal and case-sensitive, so "News" and "news" count as
                // different names.
                if (child.categoryName.Equals(categoryName)) return true;
            }
            return false;

        }

        /**
         * カテゴリ名称の重複が存在するかチェックする.
         * <P>
         * 親で同名称の子の存在チェックをカテゴリ名称の重複チェックとしている。
         * 指定した情報自身はチェック対象外とする。
         * @param categoryName カテゴリ名称
         * @param nonTargetInfo チェック対象外の情報
         * @return true:存在する。false:存在しない。
         */
        public bool isCategoryNameCheck(string categoryName, RealiveHistory nonTargetInfo)
        {
            if (this.childs == null) return false;
            foreach (RealiveHistory child in this.childs) {
                // Skips by reference identity. A rename can then check the parent's other children
                // without matching the category being renamed against its own current name.
                if (child == nonTargetInfo) continue;
                if (child.dataType != RealiveDataType.category) continue;
                if (child.categoryName.Equals(categoryName)) return true;
            }
            return false;

        }

        /**
         * カテゴリ情報のリアライブ実行中存在チェック.
         * @return true:存在する。false:存在しない。
         */
        public bool isRealiveCheck()
        {
            // Walks childs depth first and stops at the first hit. For example, a category holding
            // an entry with isRealive false and then a subcategory containing an entry with
            // isRealive true sets false on the first child, gets true from the recursion, and
            // returns true.
            bool isFind = false;
            foreach (RealiveHistory child in this.childs)
            {
                switch (child.dataType) {
                    case RealiveDataType.category:
                        if (child.isRealiveCheck()) {
                            isFind = true;
                        }
                        break;
                    case RealiveDataType.realive:
                        // Plain assignment is enough here because the loop breaks as soon as
                        // isFind becomes true, so a later false never overwrites a found entry.
                        isFind = child.isRealive;
                        break;
                }
                if (isFind) break;
            }
            return isFind;
        }
        /**
         * カテゴリ新規追加.
         * @return カテゴリ空情報
         */
        public RealiveHistory addCategory(string categoryName)
        {
            // The new category gets this node as its parent and is appended at the end of childs.
            // The name is not checked here; isCategoryNameCheck does that separately.
            RealiveHistory newInfo = new RealiveHistory(categoryName);
            newInfo.category = this;
            this.childs.Add(newInfo);
            return newInfo;
        }

        /**
         * 情報削除.
         */
        public void remove()
        {
            // Only deletes files and folders on disk. Nodes stay in childs and keep their parent
            // link; this method does not detach them from the tree.
            switch (dataType) {
                // カテゴリの場合は子も削除
                case RealiveDataType.category:
                    foreach (RealiveHistory child in childs) {
                        child.remove();
                    }
                    break;
                // リアライブ情報の場合
                case RealiveDataType.realive:
                    removeFile();
                    break;
                default:
                    return;
            }

        }
        /**
         * ファイル削除.
         */
        public void removeFile()
        {
            // The folder to delete comes from the first file whose path contains a backslash: for
            // "dir\sub\a.dat" it becomes "dir\sub". Later files are not used to derive a folder.
            string dirPath = null;
            for (int loop = 0; loop < fileList.Count; loop++) {
                
                string file = fileList[loop];
                if (dirPath == null) {
                    int lockPos = file.LastIndexOf("\\");
                    if (lockPos != -1) {
                        dirPath = file.Substring(0, lockPos);
                    }
                    
                }
                // Missing files are skipped and deletion errors are swallowed, so one locked file
                // does not stop the rest of the list from being processed.
                if (System.IO.File.Exists(file)) {
                    try {
                        System.IO.File.Delete(file);
                    } catch {
                        // 何もしない
                    }
                }
            }
            // When the list is empty or no path contains a backslash, the folder falls back to
            // LiveCommentPath\historyId from the option info.
            if (dirPath == null) {
                dirPath = this.optionInfo.realive.LiveCommentPath + "\\" + this.historyId;
            }
            
            if (System.IO.Directory.Exists(dirPath)) {
                
                try {
                    // Directory.Delete without the recursive flag removes only an empty folder. If
                    // anything is left in it, the exception is swallowed and the folder stays.
                    System.IO.Directory.Delete(dirPath);
                    
                } catch {
                    // 何もしない
                }
            }
                
        }

        /**
         * クローン.
         */
        public RealiveHistory clone()
        {
            // The copy starts from the internal constructor, so fields not assigned below keep its
            // defaults. For example, a cloned category keeps historyType overlay and has an empty
            // fileList and ngList.
            RealiveHistory work = new RealiveHistory();
            work.dataType = this.dataType;
            switch (work.dataType) {
                case RealiveDataType.category:
                    // The copied category shares the original's parent reference, while each
                    // copied child gets category set to the new copy. Below its root, the copied
                    // subtree therefore points only to copied nodes.
                    work.category = this.category;
                    work.categoryName = this.categoryName;
                    work.childs = new List<RealiveHistory>();
                    foreach (RealiveHistory info in this.childs) {
                        RealiveHistory cloneWork = info.clone();
                        cloneWork.category = work;
                        work.childs.Add(cloneWork);
                    }
                    break;
                case RealiveDataType.realive:
                    work.historyId = this.historyId;
                    work.category = this.category;
                    work.endDate = this.endDate;
                    work.startDate = this.startDate;
                    work.fileType = this.fileType;
                    work.isRealive = this.isRealive;
                    work.isPlaying = this.isPlaying;
                    work.historyType = this.historyType;
                    work.isGraphOption = this.isGraphOption;
                    
                    // A new list is filled with the same path strings, so adding or removing paths
                    // on the copy leaves the original list unchanged.
                    work.fileList = new List<string>();
                    foreach (string file in this.fileList) {
                        work.fileList.Add(file);
                    }
                    if (this.optionInfo != null) {
                        work.optionInfo = this.optionInfo.Clone();
                    }
                    work.realiveInfo = this.realiveInfo.clone();
                    // RealiveInfo.clone does not copy Id, and its setter is internal, so the Id is
                    // restored here right after cloning.
                    work.realiveInfo.Id = this.realiveInfo.Id;
                    // Each NG entry is cloned into the copy's list, which the internal constructor
                    // created empty.
                    foreach (NGInfo ng in this.ngList)
                    {
                        NGInfo ngCloneInfo = ng.clone();
                        work.ngList.Add(ngCloneInfo);
                    }
                    break;
            }
            return work;
        }

        /**
         * 作成リアライブ数取得.
         * @return 作成リアライブ数
         */
        public int historyCount()
        {
            // Counts realive entries at any depth without counting categories. A category with two
            // entries and a subcategory holding three returns 5.
            int result = 0;
            foreach (RealiveHistory child in this.childs) {
                switch (child.dataType) {
                    case RealiveDataType.realive:
                        result++;
                        break;
                    case RealiveDataType.category:
                        result += child.historyCount();
                        break;
                }
            }
            return result;
        }

    }
  
    /**
     * リアライブ予定データ情報.
     */
    public class RealiveInfo
    {
        /// <summary>
        /// Set only within the assembly and not copied by clone; RealiveHistory.clone copies it
        /// separately.
        /// </summary>
        public String Id
        {
            internal set;
            get;
        }
        /**
         * TCNote2IDの識別ID情報。
         */
        public String tcNoteId { get; set; }

        /** リアライブ名称 */
        public String RealiveName { get; set; }

        /** アプリケーション設定情報 */
        public ApplicationInfo appInfo { get; set; }

        /** リアルタイム取得メディア情報 */
        public LiveMediaInfo liveMedia { get; set; }

        /** リアライブ形式 */
        public RealiveType realiveType { get; set; }

        /** 作成リアライブ履歴情報 */
        public RealiveHistory realiveHistory { get; set; }

        /** データタイプ */
        public RealiveDataType dataType { get; set; }

        /** 子情報(カテゴリ用) */
        public List<RealiveInfo> childs {
            // Created only by the category constructor and the category branch of clone; realive
            // entries leave it null.
            get;
            private set;
        }

        /** カテゴリ名 */
        public string categoryName { get; set; }

        /** 親カテゴリ */
        public RealiveInfo category { get; set; }

        /**
         * コンストラクタ.
         */
        public RealiveInfo()
        {
            // A realive entry starts with fresh ApplicationInfo and LiveMediaInfo objects and the
            // normal realive type, while childs stays null.
            this.appInfo = new ApplicationInfo();
            this.liveMedia = new LiveMediaInfo();
            this.dataType = RealiveDataType.realive;
            this.category = null;
            this.categoryName = null;
            this.realiveType = RealiveType.normal;
            this.tcNoteId = null;
            return;
        }
        /**
         * コンストラクタ(カテゴリ用)
         */
        public RealiveInfo(string categoryName)
        {

            // On this path appInfo, liveMedia and realiveType are left at their defaults, so
            // appInfo and liveMedia are null.
            this.dataType = RealiveDataType.category;
            this.childs = new List<RealiveInfo>();
            this.category = null;
            this.categoryName = categoryName;
            return;
        }

        /**
         * 情報を複製する.
         * リアライブ抽出用であるため、一部Cloneしないものがある。
         * @return 複製したRealiveInfo
         */
        public RealiveInfo clone()
        {
            // For realive entries, the default constructor's fresh appInfo and liveMedia are
            // replaced below. For categories they remain as new empty objects rather than null.
            RealiveInfo work = new RealiveInfo();
            
            work.dataType = this.dataType;
            
            // The parent and realiveHistory are shared references, not copies. Cloned children
            // keep the category reference copied from each original child.
            work.category = category;
            work.realiveHistory = this.realiveHistory;
            switch (dataType) {
                case RealiveDataType.category:
                    work.categoryName = this.categoryName;
                    work.childs = new List<RealiveInfo>();
                    foreach (RealiveInfo child in this.childs)
                    {
                        RealiveInfo cloneWork = child.clone();
                        work.childs.Add(cloneWork);
                    }
                    break;
                case RealiveDataType.realive:
                    // basicClone copies every ApplicationInfo setting, while liveMedia.clone
                    // copies only the fields for its selected media.
                    work.appInfo = this.appInfo.basicClone();
                    work.RealiveName = this.RealiveName;
                    work.liveMedia = this.liveMedia.clone();
                    work.realiveType = this.realiveType;
                    work.tcNoteId = this.tcNoteId;
                    break;
            }
            return work;
        }
    }
    /**
    * アプリケーション設定情報格納情報クラス
    */
    public class ApplicationInfo
    {
        /** - TCPlayerのパス名 */
        public String AppPath { get; set; }
        /** - TCPlayerへのコマンドライン引数  */
        public String Args { get; set; }
        /**
         * - TCPlayerの表示位置調整方法 
         * - PositonMode型のモードを指定する。
         *   (targetLTBR : 右クリックで選択したウインドウの座標に調整する（要補正）,
         *    moveLT：リアライブ指定ウインドウの左上座標から位置を決定する(要補正)
         *    moveLTSize: リアライブ指定ウインドウの左上座標とサイズから位置を決定する(要補正)
         *    setting: targetLTBRとmoveLT・moveLTSizeのモードで補正する数値を調整する)
         */
        public PositionMode positionMode { get; set; }

        /** - X座標の補正値 */
        public int diffLeft { get; set; }
        /** - Y座標の補正値 */
        public int diffTop { get; set; }
        /** - サイズ可変リアライブ RealiveWindow使用時にRightを変更する補正値 */
        public int diffRight { get; set; }
        /** - サイズ可変リアライブ RealiveWindow使用時にBottomを変更する補正値 */
        public int diffBottom { get; set; }
        /** 日付自動変更フラグ. true:日付自動変更 : false:日付指定 */
        public bool liveDateFlag { get; set; }

        /** 日付指定 */
        public DateTime liveDate { get; set; }

        /**
         * 日付指定終了フラグ。 
         * これが立っていると終了日付を指定したことになる。
        */
        public bool isEndDate { get; set; }

        /**
         * 終了日付の指定。
         */
        public DateTime endDate { get; set; }

        /* 開始条件モード - 即起動モード  */
        public bool autoStartMode { get; set; }

        /* 終了条件モード - 即終了モード  */
        public bool autoEndMode { get; set; }

        /**
         * コンストラクタ
         */
        public ApplicationInfo()
        {
            // Both dates default to the construction time, and all four offsets default to 0 with
            // targetLeftTopRightBottom positioning.
            this.AppPath = null;
            this.Args = null;
            this.positionMode = PositionMode.targetLeftTopRightBottom;
            this.diffLeft = 0;
            this.diffTop = 0;
            diffRight = 0;
            diffBottom = 0;
            this.liveDateFlag = false;
            this.liveDate = DateTime.Now;
            this.autoStartMode = false;
            this.autoEndMode = false;

            this.endDate = DateTime.Now;
            this.isEndDate = false;
            return;
        }

        /**
         * 情報を複製する（基本情報のみ）.
         * @return 複製したApplicationInfo
         */
        public ApplicationInfo basicClone()
        {
            // The new object is initialized with every property of this class, so the DateTime.Now
            // defaults from its constructor are overwritten by the source's values.
            return new ApplicationInfo
            {
                AppPath = this.AppPath,
                Args = this.Args,
                positionMode = this.positionMode,
                diffLeft = this.diffLeft,
                diffTop = this.diffTop,
                diffRight = this.diffRight,
                diffBottom = this.diffBottom,
                liveDateFlag = this.liveDateFlag,
                liveDate = this.liveDate,
                autoStartMode = this.autoStartMode,
                isEndDate = this.isEndDate,
                endDate = this.endDate,
                autoEndMode = this.autoEndMode
            };
        }
    }

    /**
     * リアライブ取得メディア情報格納クラス
     */
    public class LiveMediaInfo
    {
        /**メディア指定クラス*/
        public LiveMediaEnum media { get; set; }
        /**2ch板情報**/
        public Quarivex.lib.lib2ch.Board2chInfo boardInfo { get; set; }
        /** 2ch正規表現使用モード。true:正規表現モード、false:単純モード*/
        public Boolean useRegExp { get; set; }

        /**2chスレッド名**/
        public String thread { get; set; }
        /** @brief ハッシュタグ    */
        public String HashTag { get; set; }
        /** @brief ニコ生チャンネル情報  */
        public NicoLiveAPI.NicoChannelListInfo channelListInfo { get; set; }
        public LiveMediaInfo()
        {
        }
        /**
         * メディア情報の複製。
         */
        public LiveMediaInfo clone()
        {
            // Only the fields belonging to the selected media are copied. A twitter entry copies
            // HashTag alone, while boardInfo, thread, useRegExp and channelListInfo stay null or
            // false.
            LiveMediaInfo work = new LiveMediaInfo();
            work.media = this.media;
            switch (work.media)
            {
                case LiveMediaEnum.live2ch:
                    work.boardInfo = this.boardInfo.clone();
                    work.thread = this.thread;
                    work.useRegExp = this.useRegExp;
                    break;
                case LiveMediaEnum.liveNico:
                    work.channelListInfo = this.channelListInfo.clone();
                    break;
                case LiveMediaEnum.twitter:
                    work.HashTag = this.HashTag;
                    break;
            }
            return work;
        }

       
    }
}
