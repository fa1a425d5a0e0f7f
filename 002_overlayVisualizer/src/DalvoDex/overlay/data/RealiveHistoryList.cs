/*
 * Holds a tree of history entries, where each top-level item in historyList is either a history or
 * a category that can hold more categories and histories, and moves that tree to and from an XML
 * file. loadFromFile reads the file with an XmlTextReader. It tracks element depth, a stack of
 * open categories and flags for the open container element, and attaches a history or category to
 * its parent only when that element closes. saveToFile hands FileSave to SaveFileUtils, which
 * walks the tree recursively and writes the same layout as version 3.5. recreate copies each
 * history's files into a folder under the configured comment path, and convertCategory finds or
 * creates a category path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using Quarivex.lib.lib2ch;
using DalvoDex.overlay;
using DalvoDex.player.data;
using DalvoDex.overlay.NicoLiveAPI;
using DalvoDex.player.utils;
using DalvoDex.player;

namespace DalvoDex.overlay.data
{
    /// <summary>
    /// Owns the top-level list of the tree. Nested entries live in each category's childs list, so
    /// methods that must see the whole tree recurse through categories, while the indexer and the
    /// name checks look only at the top level.
    /// </summary>
    public class RealiveHistoryList
    {
        /// <summary>
        /// File name constants. They are not used by the load and save code here, which always
        /// takes its path from the caller.
        /// </summary>
        public const String history_file = "dalvodex_history.xml";
        public const String player_history_file = "tcplayer_overlay_history.xml";

        /// <summary>
        /// Attribute values for the overlay positionmode. Each maps one-to-one to a PositionMode
        /// value in both loadFromFile and saveHistory, so a new mode needs an entry in both places
        /// or it will not survive a save and reload.
        /// </summary>
        public const String posmode_each = "each";
        public const String posmode_bothleft = "bothleft";
        public const String posmode_bothright = "bothright";
        public const String posmode_topfixed = "topfixed";
        public const String posmode_bottomfixed = "bottomfixed";

        /// <summary>
        /// Values of the livemedia type attribute. mediatype_twitter is also compared against the
        /// element name when loading, while saveHistory writes the literal "twitter" element, so
        /// this constant must stay equal to that literal.
        /// </summary>
        public const String mediatype_2ch = "2ch";
        public const String mediatype_twitter = "twitter";
        public const String mediatype_nicojk = "nicojk";

        /// <summary>
        /// Values of the niconico type attribute. They choose which channel-list class the loader
        /// creates: plain, radio or BS.
        /// </summary>
        public const String nico_channeltype_tv = "tv";
        public const String nico_channeltype_radio = "radio";
        public const String nico_channeltype_bs = "bs";

        /// <summary>
        /// Values of the dalvodex type attribute. realivetype_normal is also the string the loader
        /// matches for the "normal" font type, so changing it changes font parsing too.
        /// </summary>
        public const String realivetype_normal = "normal";
        public const String realivetype_tcnote = "tcnote";

        /// <summary>
        /// Top-level entries in document order. The setter is private, but callers can still add to
        /// or remove from the list itself.
        /// </summary>
        public List<RealiveHistory> historyList { get; private set; }

        /// <summary>
        /// Numbered formats used for comparisons while loading. Version 1 files may omit the
        /// dalvodex id, and from version 2 on it is required.
        /// </summary>
        public decimal file_version_1 = 1;  // version1取得ファイルフォーマット
        public decimal file_version_2 = 2;  // version2取得ファイルフォーマット
        public decimal file_version_3 = 3;  // version3取得ファイルフォーマット
        public decimal file_version_3_5 = 3.5M; // version3.5取得ファイルフォーマット

        /// <summary>
        /// Written as the version attribute on save. It must match file_version, or a file this
        /// class writes could be refused when loaded again.
        /// </summary>
        public const String file_version_str = "3.5";

        /// <summary>
        /// Also the highest version loadFromFile accepts. A file that declares a higher version is
        /// refused.
        /// </summary>
        public decimal file_version = 3.5M; // Save用ファイルフォーマット

        /// <summary>
        /// Version of the file read last. It starts at file_version, becomes the declared version
        /// during loading, and becomes file_version_1 when the root has no version attribute.
        /// </summary>
        public decimal FileVersion { get; set; }

        // オプション設定
        public OptionInfo optionInfo { get; set; }

        // 取得実況覧用トップメニュー項目
        public ToolStripMenuItem topMenuItem { get; set; }

        // DalvoDexオーバーレイ用実況情報ファイル名
        public String overlayFile { get; set; }

        /// <summary>
        /// Linear search of the top-level list only, comparing historyId with Equals. It returns
        /// the first match, and returns null when nothing matches or when the entry sits inside a
        /// category.
        /// </summary>
        public RealiveHistory this[String historyId]
        {
            get
            {
                foreach (RealiveHistory relalive in historyList)
                {
                    if (relalive.historyId.Equals(historyId))
                    {
                        return relalive;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Starts with an empty list and the save version as the current version. The option
        /// settings given here are later read by recreate for the comment folder path.
        /// </summary>
        public RealiveHistoryList(OptionInfo optionInfo)
        {
            historyList = new List<RealiveHistory>();
            FileVersion = file_version;
            overlayFile = "";
            this.optionInfo = optionInfo;
        }

        /// <summary>
        /// Appends at the top level with no duplicate id check, so two entries can share an id and
        /// the indexer will return the earlier one.
        /// </summary>
        public void Add(RealiveHistory realiveHistory)
        {
            historyList.Add(realiveHistory);
        }

        // 指定カテゴリ配下にある取得覧情報のリアライブIDチェック
        private bool isRealiveIdCheck(RealiveHistory category, String realiveId)
        {
            // Walks the category recursively and returns false as soon as a history with the given
            // id appears at any depth, otherwise true. The result of a child category overwrites
            // checkFlag, and the loop stops on false, so a match deep in the tree ends the whole
            // search. An empty category returns true.
            bool checkFlag = true;
            foreach (RealiveHistory childInfo in category.childs)
            {
                switch (childInfo.dataType)
                {
                    case RealiveDataType.category:
                        checkFlag = isRealiveIdCheck(childInfo, realiveId);
                        break;
                    case RealiveDataType.realive:
                        if (realiveId.Equals(childInfo.historyId))
                        {
                            checkFlag = false;
                        }
                        break;
                }
                if (!checkFlag)
                {
                    break;
                }
            }
            return checkFlag;
        }

        /// <summary>
        /// True when a top-level category already has this exact, case-sensitive name. Categories
        /// nested inside other categories are not checked. A null list gives false.
        /// </summary>
        public bool isCategoryNameCheck(String categoryName)
        {
            if (historyList == null)
            {
                return false;
            }

            foreach (RealiveHistory realiveInfo in historyList)
            {
                if (realiveInfo.dataType == RealiveDataType.category)
                {
                    if (realiveInfo.categoryName.Equals(categoryName))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Same top-level name test, but it skips the one entry passed in. That entry is therefore
        /// not reported as a duplicate of its own current name.
        /// </summary>
        public bool isCategoryNameCheck(String categoryName, RealiveHistory nonTargetInfo)
        {
            if (historyList == null)
            {
                return false;
            }

            foreach (RealiveHistory realiveInfo in historyList)
            {
                if (realiveInfo.dataType == RealiveDataType.category)
                {
                    if (realiveInfo != nonTargetInfo && realiveInfo.categoryName.Equals(categoryName))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Builds an entry with the name-taking constructor, the same one the loader uses for
        /// category elements. It has no parent and is appended at the end of the top-level list. No
        /// check for duplicate names is made here.
        /// </summary>
        public RealiveHistory addCategory(String categoryName)
        {
            RealiveHistory category = new RealiveHistory(categoryName);
            category.category = null;
            historyList.Add(category);

            return category;
        }

        /// <summary>
        /// Reads the XML in one forward pass. Each element is first checked for depth, then handled
        /// by name. Histories and categories are attached to the tree only when they close. Any
        /// invalid value throws an Exception with a message and stops the read. Entries closed
        /// before the failure stay in historyList, so a failed load can leave a partial tree.
        /// </summary>
        public void loadFromFile(String filename)
        {
            String value;

            // These flags record which container element is open: livemedia, overlay, viewOption,
            // liveMediaOption, filelist, NGList or graphViewOption. Child elements check the
            // matching flag and throw when they appear outside their container. Each flag is
            // cleared when its container closes.
            bool firstLiveMediaFlag = false;
            bool firstOverlayFlag = false;
            bool firstViewFlag = false;
            bool firstLiveFlag = false;
            bool firstFileSetFlag = false;
            bool ngListFlag = false;
            bool firstGraphSetFlag = false;
            String version;
            // Counts file entries within the current filelist that were skipped as duplicates or
            // as missing on disk. It is reset at each filelist.
            int fileDeleteCount = 0;

            // Objects under construction. Each one is created when its start element is read,
            // filled by child elements, and handed to its owner when its end element is read.
            // Elements that need them throw while they are null.
            RealiveInfo realiveInfo = null;
            RealiveHistory realiveHistory = null;
            RealiveHistory group = null;
            OverlayOptionInfo option = null;

            // エラー情報初期化
            ErrorInfo.Instance.ClearError();

            XmlTextReader reader = null;
            // nCount is the depth of the current element, where the root is 1. categoryList is the
            // stack of categories still open, and its top is the parent of any new history or
            // category.
            int nCount = 0;
            List<RealiveHistory> categoryList = new List<RealiveHistory>();
            List<RealiveInfo> realiveInfoList = new List<RealiveInfo>();
            try
            {
                // A missing file is an error and not an empty list, so callers must catch it.
                if (!System.IO.File.Exists(filename))
                {
                    throw new Exception("実況履歴ファイルがありません。");
                }

                reader = new XmlTextReader(filename);
                // With no resolver, DTDs or external entities that the document references are not
                // fetched.
                reader.XmlResolver = null;
                // Steps past the first node before the loop starts. A file written by FileSave
                // begins with the XML declaration, so the loop starts at the root element.
                reader.Read();
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // Raised on every start element and lowered on every end element and after
                        // every self-closing element, so it always holds the current element's
                        // depth when checkElement runs.
                        nCount++;

                        // 要素が正しい階層にあるかチェック
                        if (!checkElement(reader, nCount, categoryList.Count))
                        {
                            throw new Exception("実況履歴ファイル不正(Code001)");
                        }

                        if (reader.LocalName.Equals("historylist"))
                        {
                            // The version attribute is parsed with the invariant culture, so "3.5"
                            // is read the same way whatever the machine's locale.
                            version = reader.GetAttribute("version");
                            if (version != null && version.Length > 0)
                            {
                                FileVersion = decimal.Parse(version, System.Globalization.CultureInfo.InvariantCulture);
                                // For example, "3.5" loads, while "4" throws as unsupported. An
                                // unparsable version makes decimal.Parse throw its own exception,
                                // which is not wrapped.
                                if (FileVersion > this.file_version)
                                {
                                    throw new Exception("このバージョンではサポートしていない実況履歴ファイルです。");
                                }
                            }
                            else
                            {
                                FileVersion = this.file_version_1;
                            }
                        }
                        else if (reader.LocalName.Equals("category"))
                        {
                            // A category needs a non-blank name. Its parent is the category on top
                            // of the stack, if there is one. It is pushed now and attached to its
                            // parent or to the top level when it closes.
                            value = reader.GetAttribute("name");
                            if (value == null || value.Trim().Length == 0)
                            {
                                throw new Exception("name不正");
                            }
                            group = new RealiveHistory(value);
                            if (categoryList.Count > 0)
                            {
                                group.category = categoryList[categoryList.Count - 1];
                            }
                            categoryList.Add(group);
                        }
                        else if (reader.LocalName.Equals("history"))
                        {
                            realiveHistory = new RealiveHistory();

                            // A history needs a non-blank id. It takes the innermost open category
                            // as its parent but is attached to the tree only at its end element.
                            value = reader.GetAttribute("id");
                            if (value == null || value.Trim().Length == 0)
                            {
                                throw new Exception("id不正");
                            }
                            realiveHistory.historyId = value;

                            value = reader.GetAttribute("name");
                            if (categoryList.Count > 0)
                            {
                                realiveHistory.category = categoryList[categoryList.Count - 1];
                            }
                        }
                        else if (reader.LocalName.Equals("live"))
                        {
                            // Start and end times are required. DateTime.Parse follows the current
                            // culture, which is also the culture saveHistory formats with. A
                            // missing or bad value throws.
                            if (realiveHistory == null)
                            {
                                throw new Exception("実況履歴ファイル不正(Code011)");
                            }
                            value = reader.GetAttribute("start");
                            try
                            {
                                realiveHistory.startDate = DateTime.Parse(value);
                            }
                            catch (Exception)
                            {
                                throw new Exception("live:startの値不正");
                            }

                            value = reader.GetAttribute("end");
                            try
                            {
                                realiveHistory.endDate = DateTime.Parse(value);
                            }
                            catch (Exception)
                            {
                                throw new Exception("live:endの値不正");
                            }
                        }
                        else if (reader.LocalName.Equals("filelist"))
                        {
                            // Opens a file list for the current history and resets the count of
                            // skipped files for this list.
                            if (realiveHistory == null)
                            {
                                throw new Exception("実況履歴ファイル不正(Code021)");
                            }
                            firstFileSetFlag = true;
                            fileDeleteCount = 0;

                            value = reader.GetAttribute("filetype");
                            // Reads realiveHistory.realiveInfo, which is assigned only when the
                            // dalvodex element closes, so dalvodex must come before filelist, as
                            // saveHistory writes it. A missing filetype defaults per media. For
                            // 2ch, only dat is allowed. For Twitter, xml or json is allowed. For
                            // niconico, only xml is allowed.
                            if (realiveHistory.realiveInfo.liveMedia.media == LiveMediaEnum.live2ch)
                            {
                                if (value == null || value.Trim().Length == 0)
                                {
                                    value = "dat";
                                }
                                else if (!value.Equals("dat"))
                                {
                                    throw new Exception("実況履歴ファイル不正(Code022)");
                                }

                                realiveHistory.fileType = value;

                            }
                            else if (realiveHistory.realiveInfo.liveMedia.media == LiveMediaEnum.twitter)
                            {
                                if (value == null || value.Trim().Length == 0)
                                {
                                    value = "xml";
                                }
                                else if (!value.Equals("xml") && !value.Equals("json"))
                                {
                                    throw new Exception("実況履歴ファイル不正(Code023)");
                                }
                                realiveHistory.fileType = value;
                            }
                            else if (realiveHistory.realiveInfo.liveMedia.media == LiveMediaEnum.liveNico)
                            {
                                if (value == null || value.Trim().Length == 0)
                                {
                                    value = "xml";
                                }
                                else if (!value.Equals("xml"))
                                {
                                    throw new Exception("実況履歴ファイル不正(Code024)");
                                }
                                realiveHistory.fileType = value;
                            }
                        }
                        else if (reader.LocalName.Equals("file"))
                        {
                            if (realiveHistory == null)
                            {
                                throw new Exception("実況履歴ファイル不正(Code031)");
                            }
                            // A file element is valid only inside an open filelist. Both index and
                            // name are required.
                            if (!firstFileSetFlag)
                            {
                                throw new Exception("実況履歴ファイル不正(Code032)");
                            }
                            value = reader.GetAttribute("index");
                            if (value == null || value.Trim().Length == 0)
                            {
                                throw new Exception("file:index不正");
                            }
                            String fileName = reader.GetAttribute("name");
                            if (fileName == null || fileName.Trim().Length == 0)
                            {
                                throw new Exception("file:name不正");
                            }
                            try
                            {
                                int index = int.Parse(value);

                                // A name that is already in the list is skipped and counted as
                                // deleted, so each path appears at most once.
                                if (realiveHistory.fileList.Contains(fileName))
                                {
                                    fileDeleteCount++;
                                }
                                else if (System.IO.File.Exists(fileName))
                                {
                                    // Files that exist are normally appended. With indexes 1, 2, 3
                                    // written in order, the list length minus the skip count never
                                    // exceeds the index, so each file is added at the end. Insert
                                    // happens only when a smaller index follows larger ones. For
                                    // example, after indexes 5 and 6 the count is 2, and an index
                                    // of 1 is inserted at position 1.
                                    if (realiveHistory.fileList.Count - fileDeleteCount > index)
                                    {
                                        realiveHistory.fileList.Insert(index, fileName);
                                    }
                                    else
                                    {
                                        realiveHistory.fileList.Add(fileName);
                                    }
                                    index = index - fileDeleteCount;
                                }
                                else
                                {
                                    // A file that no longer exists on disk is dropped silently and
                                    // counted, so the loaded list can be shorter than the saved
                                    // one.
                                    fileDeleteCount++;
                                }
                            }
                            catch (Exception)
                            {
                                // Any failure in this block ends here. That includes a non-numeric
                                // index and a negative index that makes Insert throw.
                                throw new Exception("file:index不正");
                            }
                        }
                        else if (reader.LocalName.Equals("dalvodex"))
                        {
                            // Starts the info object for the current history. It is assigned to
                            // the history when dalvodex closes.
                            if (realiveHistory == null)
                            {
                                throw new Exception("実況履歴ファイル不正(Code041)");
                            }

                            realiveInfo = new RealiveInfo();
                            value = reader.GetAttribute("id");
                            if (value == null || value.Trim().Length == 0)
                            {
                                // Version 1 files have no id here, so the history's own id is
                                // reused. For any later version a missing id is an error.
                                if (this.FileVersion >= this.file_version_2)
                                {
                                    throw new Exception("実況履歴ファイル不正(Code042)");
                                }
                                else
                                {
                                    // version1のファイルはIDを持たないので、取得履歴のIDを使う
                                    realiveInfoList.Add(realiveInfo);
                                    value = realiveHistory.historyId;
                                }
                            }
                            realiveInfo.Id = value;

                            value = reader.GetAttribute("name");
                            realiveInfo.RealiveName = value;

                            // A missing type means normal. Any value other than normal or tcnote
                            // throws.
                            value = reader.GetAttribute("type");
                            if (value != null)
                            {
                                if (realivetype_normal.Equals(value))
                                {
                                    realiveInfo.realiveType = RealiveType.normal;
                                }
                                else if (realivetype_tcnote.Equals(value))
                                {
                                    realiveInfo.realiveType = RealiveType.tcnote;
                                }
                                else
                                {
                                    throw new Exception("実況履歴ファイル不正(Code043)");
                                }

                            }
                            else
                            {
                                realiveInfo.realiveType = RealiveType.normal;
                            }

                            // A tcnote entry needs the tcnoteid attribute to be present, although
                            // an empty string is accepted.
                            if (realiveInfo.realiveType == RealiveType.tcnote)
                            {
                                value = reader.GetAttribute("tcnoteid");
                                if (value == null)
                                {
                                    throw new Exception("実況履歴ファイル不正(Code044)");
                                }
                                else
                                {
                                    realiveInfo.tcNoteId = value;
                                }
                            }
                        }
                        else if (reader.LocalName.Equals("realive"))
                        {
                            // Date settings for the entry. setdate and isEndDate are optional, and
                            // date is always required.
                            if (realiveInfo == null)
                            {
                                throw new Exception("実況履歴ファイル不正(Code051)");
                            }

                            // bool.Parse accepts True or False in any letter case. saveHistory
                            // writes bool.ToString(), which gives True or False.
                            value = reader.GetAttribute("setdate");
                            if (value != null)
                            {
                                try
                                {
                                    bool set = bool.Parse(value);
                                    realiveInfo.appInfo.liveDateFlag = set;
                                }
                                catch(Exception)
                                {
                                    throw new Exception("realive:setdateの値不正");
                                }
                            }
                            value = reader.GetAttribute("date");
                            try
                            {
                                DateTime time = DateTime.Parse(value);
                                realiveInfo.appInfo.liveDate = time;
                            }
                            catch (Exception)
                            {
                                throw new Exception("realive:dateの値不正");
                            }

                            // A missing isEndDate means false, and then no endDate is read.
                            value = reader.GetAttribute("isEndDate");
                            if (value != null)
                            {
                                try
                                {
                                    bool set = bool.Parse(value);
                                    realiveInfo.appInfo.isEndDate = set;
                                }
                                catch (Exception)
                                {
                                    throw new Exception("実況履歴ファイル不正(Code074)");
                                }
                            }
                            else
                            {
                                realiveInfo.appInfo.isEndDate = false;
                            }

                            if (realiveInfo.appInfo.isEndDate)
                            {
                                // endDate is required only when isEndDate is true, and a missing
                                // or bad value throws.
                                value = reader.GetAttribute("endDate");
                                try
                                {
                                    DateTime time = DateTime.Parse(value);
                                    realiveInfo.appInfo.endDate = time;
                                }
                                catch (Exception)
                                {
                                    throw new Exception("実況履歴ファイル不正(Code075)");
                                }
                            }
                        }
                        else if (reader.LocalName.Equals("application"))
                        {
                            // Path and arguments are stored as read, and either may be null when
                            // the attribute is absent.
                            if (realiveInfo == null)
                            {
                                throw new Exception("実況履歴ファイル不正(Code061)");
                            }
                            value = reader.GetAttribute("filename");
                            realiveInfo.appInfo.AppPath = value;

                            value = reader.GetAttribute("args");
                            realiveInfo.appInfo.Args = value;
                        }
                        else if (reader.LocalName.Equals("overlay"))
                        {
                            // An unknown or missing positionmode leaves the mode the RealiveInfo
                            // already had. The flag set below lets a diff child be accepted.
                            value = reader.GetAttribute("positionmode");
                            if (posmode_each.Equals(value))
                            {
                                realiveInfo.appInfo.positionMode = PositionMode.targetLeftTopRightBottom;
                            }
                            else if (posmode_bothleft.Equals(value))
                            {
                                realiveInfo.appInfo.positionMode = PositionMode.targetBothLeftTop;
                            }
                            else if (posmode_bothright.Equals(value))
                            {
                                realiveInfo.appInfo.positionMode = PositionMode.targetBothRightBottom;
                            }
                            else if (posmode_topfixed.Equals(value))
                            {
                                realiveInfo.appInfo.positionMode = PositionMode.targetTopFixed;
                            }
                            else if (posmode_bottomfixed.Equals(value))
                            {
                                realiveInfo.appInfo.positionMode = PositionMode.targetBottomFixed;
                            }
                            firstOverlayFlag = true;
                        }
                        else if (reader.LocalName.Equals("diff"))
                        {
                            // diff is valid only inside an open overlay. All four offsets must
                            // parse as integers.
                            if (realiveInfo == null)
                            {
                                throw new Exception("実況履歴ファイル不正(Code071)");
                            }
                            if (!firstOverlayFlag)
                            {
                                throw new Exception("実況履歴ファイル不正(Code072)");
                            }
                            value = reader.GetAttribute("left");
                            try
                            {
                                realiveInfo.appInfo.diffLeft = int.Parse(value);
                            }
                            catch (Exception)
                            {
                                throw new Exception("diff:leftの値不正");
                            }

                            value = reader.GetAttribute("top");
                            try
                            {
                                realiveInfo.appInfo.diffTop = int.Parse(value);
                            }
                            catch (Exception)
                            {
                                throw new Exception("diff:topの値不正");
                            }

                            value = reader.GetAttribute("right");
                            try
                            {
                                realiveInfo.appInfo.diffRight = int.Parse(value);
                            }
                            catch (Exception)
                            {
                                throw new Exception("diff:rightの値不正");
                            }

                            value = reader.GetAttribute("bottom");
                            try
                            {
                                realiveInfo.appInfo.diffBottom = int.Parse(value);
                            }
                            catch (Exception)
                            {
                                throw new Exception("diff:bottomの値不正");
                            }
                        }
                        else if (reader.LocalName.Equals("livemedia"))
                        {
                            // The media type must be one of the three known values. It must come
                            // before its detail element, which checks the flag set below.
                            if (realiveInfo == null)
                            {
                                throw new Exception("実況履歴ファイル不正(Code081)");
                            }
                            value = reader.GetAttribute("type");
                            if (mediatype_2ch.Equals(value))
                            {
                                realiveInfo.liveMedia.media = LiveMediaEnum.live2ch;
                            }
                            else if (mediatype_twitter.Equals(value))
                            {
                                realiveInfo.liveMedia.media = LiveMediaEnum.twitter;
                            }
                            else if (mediatype_nicojk.Equals(value))
                            {
                                realiveInfo.liveMedia.media = LiveMediaEnum.liveNico;
                            }
                            else
                            {
                                throw new Exception("livemedia:typeの値不正");
                            }
                            firstLiveMediaFlag = true;
                        }
                        else if (reader.LocalName.Equals("live2ch"))
                        {
                            // 2ch details. regexp must be a valid boolean. Board name and URL are
                            // passed to Board2chInfo as read, and either may be null.
                            if (realiveInfo == null)
                            {
                                throw new Exception("実況履歴ファイル不正(Code091)");
                            }
                            if (!firstLiveMediaFlag)
                            {
                                throw new Exception("実況履歴ファイル不正(Code092)");
                            }
                            String regStr;
                            value = reader.GetAttribute("regexp");
                            try
                            {
                                realiveInfo.liveMedia.useRegExp = bool.Parse(value);
                            }
                            catch (Exception)
                            {
                                throw new Exception("live2ch:regexpの値不正");
                            }
                            value = reader.GetAttribute("threadname");
                            realiveInfo.liveMedia.thread = value;
                            regStr = reader.GetAttribute("boardname");
                            String url2 = reader.GetAttribute("boardurl");
                            realiveInfo.liveMedia.boardInfo = new Board2chInfo(regStr, url2);
                        }
                        else if (reader.LocalName.Equals(mediatype_twitter))
                        {
                            // Twitter details are valid only inside an open livemedia. The hash
                            // tag is stored as read.
                            if (realiveInfo == null)
                            {
                                throw new Exception("実況履歴ファイル不正(Code101)");
                            }
                            if (!firstLiveMediaFlag)
                            {
                                throw new Exception("実況履歴ファイル不正(Code102)");
                            }
                            value = reader.GetAttribute("hash");
                            realiveInfo.liveMedia.HashTag = value;
                        }
                        else if (reader.LocalName.Equals("niconico"))
                        {
                            // niconico details are valid only inside an open livemedia. The type
                            // attribute is required and picks the channel class.
                            if (realiveInfo == null)
                            {
                                throw new Exception("実況ファイル不正(Code111)");
                            }
                            if (!firstLiveMediaFlag)
                            {
                                throw new Exception("実況ファイル不正(Code112)");
                            }
                            value = reader.GetAttribute("type");

                            // tv creates the base NicoChannelListInfo, radio creates
                            // NicoRadioChannelListInfo, and bs creates NicoBsChannelListInfo. Any
                            // other value throws before any other attribute is read.
                            NicoChannelListInfo channelInfo = null;
                            if (nico_channeltype_tv.Equals(value))
                            {
                                channelInfo = new NicoChannelListInfo();
                            }
                            else if (nico_channeltype_radio.Equals(value))
                            {
                                channelInfo = new NicoRadioChannelListInfo();
                            }
                            else if (nico_channeltype_bs.Equals(value))
                            {
                                channelInfo = new NicoBsChannelListInfo();
                            }
                            else
                            {
                                throw new Exception("実況ファイル不正(Code113)");
                            }

                            // id and no must be integers. name and videoId are copied as read and
                            // may be null.
                            value = reader.GetAttribute("id");
                            try
                            {
                                channelInfo.channelId = int.Parse(value);
                            }
                            catch (Exception)
                            {
                                throw new Exception("実況ファイル不正(Code114)");
                            }

                            value = reader.GetAttribute("no");
                            try
                            {
                                channelInfo.no = int.Parse(value);
                            }
                            catch (Exception)
                            {
                                throw new Exception("実況ファイル不正(Code115)");
                            }
                            value = reader.GetAttribute("name");
                            channelInfo.channelName = value;

                            value = reader.GetAttribute("videoId");
                            channelInfo.videoId = value;

                            // radikoId is read only when the created object reports the radio
                            // channel type, and it is then stored through the radio subclass.
                            if (channelInfo.channelType == NicoChannelType.radio)
                            {
                                value = reader.GetAttribute("radikoId");
                                ((NicoRadioChannelListInfo)channelInfo).radikoId = value;
                            }

                            realiveInfo.liveMedia.channelListInfo = channelInfo;
                        }
                        else if (reader.LocalName.Equals("optionInfo"))
                        {
                            // Creates an option object with OverlayOptionInfo's own defaults.
                            // Child elements replace some of those values, and the object is
                            // assigned to the history when optionInfo closes.
                            if (realiveHistory == null)
                            {
                                throw new Exception("実況履歴ファイル不正(Code121)");
                            }
                            option = new OverlayOptionInfo();
                        }
                        else if (reader.LocalName.Equals("viewOption"))
                        {
                            // Opens the display options, which lets font, color, shadow, speed and
                            // display-time elements be accepted.
                            if (option == null)
                            {
                                throw new Exception("実況履歴ファイル不正(Code131)");
                            }
                            firstViewFlag = true;
                        }
                        else if (reader.LocalName.Equals("font"))
                        {
                            if (option == null)
                            {
                                throw new Exception("実況履歴ファイル不正(Code141)");
                            }
                            if (!firstViewFlag)
                            {
                                throw new Exception("実況履歴ファイル不正(Code142)");
                            }
                            // The type chooses small, normal or large, and an unknown type is
                            // ignored. Each size must lie from 6 to 50. Anything out of range or
                            // unparsable falls back to 12, 20 or 28. For example, a size of 60 for
                            // large becomes 28.
                            value = reader.GetAttribute("type");
                            if ("small".Equals(value))
                            {
                                option.smallFont = reader.GetAttribute("name");
                                value = reader.GetAttribute("size");
                                try
                                {
                                    option.smallSize = decimal.Parse(value);
                                    if (option.smallSize < 6 || option.smallSize > 50)
                                    {
                                        option.smallSize = 12;
                                    }
                                }
                                catch (Exception)
                                {
                                    option.smallSize = 12;
                                }
                            }
                            else if (realivetype_normal.Equals(value))
                            {
                                option.normalFont = reader.GetAttribute("name");
                                value = reader.GetAttribute("size");
                                try
                                {
                                    option.normalSize = decimal.Parse(value);
                                    if (option.normalSize < 6 || option.normalSize > 50)
                                    {
                                        option.normalSize = 20;
                                    }
                                }
                                catch (Exception)
                                {
                                    option.normalSize = 20;
                                }
                            }
                            else if ("large".Equals(value))
                            {
                                option.largeFont = reader.GetAttribute("name");
                                value = reader.GetAttribute("size");
                                try
                                {
                                    option.largeSize = decimal.Parse(value);
                                    if (option.largeSize < 6 || option.largeSize > 50)
                                    {
                                        option.largeSize = 28;
                                    }
                                }
                                catch (Exception)
                                {
                                    option.largeSize = 28;
                                }
                            }
                        }
                        else if (reader.LocalName.Equals("commentSpeed"))
                        {
                            if (option == null)
                            {
                                throw new Exception("実況履歴ファイル不正(Code151)");
                            }
                            if (!firstViewFlag)
                            {
                                throw new Exception("実況履歴ファイル不正(Code152)");
                            }
                            // The rate must lie from 20 to 500. Anything out of range or
                            // unparsable becomes 100, so a rate of 10 is stored as 100.
                            value = reader.GetAttribute("rate");
                            try
                            {
                                option.commentSpeed = decimal.Parse(value);
                                if (option.commentSpeed < 20 || option.commentSpeed > 500)
                                {
                                    option.commentSpeed = 100;
                                }
                            }
                            catch (Exception)
                            {
                                option.commentSpeed = 100;
                            }
                        }
                        else if (reader.LocalName.Equals("upDownViewTime"))
                        {
                            if (option == null)
                            {
                                throw new Exception("実況履歴ファイル不正(Code181)");
                            }
                            if (!firstViewFlag)
                            {
                                throw new Exception("実況履歴ファイル不正(Code182)");
                            }
                            // The time must lie from 1 to 10 and falls back to 2.5 when out of
                            // range. Unlike the font sizes, an unparsable value throws.
                            value = reader.GetAttribute("time");
                            try
                            {
                                option.upDownViewTime = decimal.Parse(value);
                                if (option.upDownViewTime < 1 || option.upDownViewTime > 10)
                                {
                                    option.upDownViewTime = (decimal)2.5;
                                }
                            }
                            catch (Exception)
                            {
                                throw new Exception("実況履歴ファイル不正(Code183)");
                            }
                        }
                        else if (reader.LocalName.Equals("commentColor"))
                        {
                            if (option == null)
                            {
                                throw new Exception("実況履歴ファイル不正(Code161)");
                            }
                            if (!firstViewFlag)
                            {
                                throw new Exception("実況履歴ファイル不正(Code162)");
                            }
                            // The color string must pass TenUtils.checkColor, or the load fails.
                            value = reader.GetAttribute("value");
                            if (!TenUtils.checkColor(value))
                            {
                                throw new Exception("実況履歴ファイル不正(Code163)");
                            }
                            option.commentColor = value;
                        }
                        else if (reader.LocalName.Equals("commentShadow"))
                        {
                            // The shadow value must be a valid boolean, otherwise the load fails.
                            if (!firstViewFlag)
                            {
                                throw new Exception("実況履歴ファイル不正(Code171)");
                            }
                            value = reader.GetAttribute("value");
                            try
                            {
                                option.commentShadow = bool.Parse(value);
                            }
                            catch (Exception)
                            {
                                throw new Exception("実況履歴ファイル不正(Code172)");
                            }
                        }
                        else if (reader.LocalName.Equals("liveMediaOption"))
                        {
                            // Opens the per-media options, which lets the media2ch, twitterOption
                            // and asciiArtView elements be accepted.
                            if (option == null)
                            {
                                throw new Exception("実況履歴ファイル不正(Code191)");
                            }
                            firstLiveFlag = true;
                        }
                        else if (reader.LocalName.Equals("media2ch"))
                        {
                            if (option == null)
                            {
                                throw new Exception("実況履歴ファイル不正(Code201)");
                            }
                            if (!firstLiveFlag)
                            {
                                throw new Exception("実況履歴ファイル不正(Code202)");
                            }
                            // A bad or missing nextRes becomes 900, and a bad or missing interval
                            // becomes 5000.
                            value = reader.GetAttribute("nextRes");
                            try
                            {
                                option.option2ch.nextListViewPos = int.Parse(value);
                            }
                            catch (Exception)
                            {
                                option.option2ch.nextListViewPos = 900;
                            }
                            value = reader.GetAttribute("interval");
                            try
                            {
                                option.option2ch.TimeLineInterval = int.Parse(value);
                            }
                            catch (Exception)
                            {
                                option.option2ch.TimeLineInterval = 5000;
                            }
                            // An unparsable or missing range leaves the default that
                            // OverlayOptionInfo already set.
                            value = reader.GetAttribute("range");
                            try
                            {
                                int range = int.Parse(value);
                                option.option2ch.TimeLineRange = range;
                            }
                            catch
                            {
                                // プレイヤー側のデフォルト値を使う
                            }
                            // A missing autoSelectMode means none, which matches saveHistory
                            // omitting the attribute for none. An unknown value throws.
                            value = reader.GetAttribute("autoSelectMode");
                            if (value == null)
                            {
                                option.option2ch.autoThreadSelectMode = AutoThreadSelectMode.none;
                            }
                            else if ("newest".Equals(value))
                            {
                                option.option2ch.autoThreadSelectMode = AutoThreadSelectMode.newest;
                            }
                            else if ("oldest".Equals(value))
                            {
                                option.option2ch.autoThreadSelectMode = AutoThreadSelectMode.oldest;
                            }
                            else if ("most".Equals(value))
                            {
                                option.option2ch.autoThreadSelectMode = AutoThreadSelectMode.most;
                            }
                            else if ("fewest".Equals(value))
                            {
                                option.option2ch.autoThreadSelectMode = AutoThreadSelectMode.fewest;
                            }
                            else
                            {
                                throw new Exception("実況履歴ファイル不正(Code231)");
                            }
                        }
                        else if (reader.LocalName.Equals("twitterOption"))
                        {
                            if (option == null)
                            {
                                throw new Exception("実況履歴ファイル不正(Code211)");
                            }
                            if (!firstLiveFlag)
                            {
                                throw new Exception("実況履歴ファイル不正(Code212)");
                            }
                            // A bad or missing interval becomes 1000. A bad range keeps the
                            // existing default.
                            value = reader.GetAttribute("interval");
                            try
                            {
                                option.twitter.TimeLineInterval = int.Parse(value);
                            }
                            catch (Exception)
                            {
                                option.twitter.TimeLineInterval = 1000;
                            }
                            value = reader.GetAttribute("range");
                            try
                            {
                                int range = int.Parse(value);
                                option.twitter.TimeLineRange = range;
                            }
                            catch
                            {
                                // プレイヤー側のデフォルト値を使う
                            }
                        }
                        else if (reader.LocalName.Equals("asciiArtView"))
                        {
                            // Any parse failure here keeps the existing setting. AAChar is stored
                            // as read and may be null.
                            if (!firstLiveFlag)
                            {
                                throw new Exception("実況履歴ファイル不正(Code221)");
                            }
                            value = reader.GetAttribute("sethidden");
                            try
                            {
                                option.realive.NotVisibleAAFlag = bool.Parse(value);
                            }
                            catch (Exception)
                            {
                                // オプションONに設定にしない
                            }
                            option.realive.AAChars = reader.GetAttribute("AAChar");
                            value = reader.GetAttribute("AACount");
                            try
                            {
                                option.realive.LeastAACharCount = int.Parse(value);
                            }
                            catch (Exception)
                            {
                                // プレイヤー側のデフォルト設定を使う
                            }
                        }
                        else if (reader.LocalName.Equals("NGList"))
                        {
                            // Replaces the history's NG list with a new empty one before its
                            // NGInfo children are added.
                            if (realiveHistory == null)
                            {
                                throw new Exception("実況履歴ファイル不正(Code261)");
                            }
                            ngListFlag = true;
                            realiveHistory.ngList = new List<NGInfo>();
                        }
                        else if (reader.LocalName.Equals("NGInfo"))
                        {
                            // NGInfo is valid only inside an open NGList. type must be id or
                            // comment, and text must be non-blank.
                            if (!ngListFlag)
                            {
                                throw new Exception("オプションファイル不正(Code271)");
                            }
                            NGInfo ngInfo = new NGInfo();
                            value = reader.GetAttribute("type");
                            if ("id".Equals(value))
                            {
                                ngInfo.ngType = NGInfoType.id;
                            }
                            else if ("comment".Equals(value))
                            {
                                ngInfo.ngType = NGInfoType.comment;
                            }
                            else
                            {
                                throw new Exception("オプションファイル不正(Code272)");
                            }
                            ngInfo.text = reader.GetAttribute("text");
                            if (ngInfo.text == null || ngInfo.text.Trim().Length == 0)
                            {
                                throw new Exception("オプションファイル不正(Code273)");
                            }
                            // regexp must be a valid boolean, otherwise the whole load fails.
                            value = reader.GetAttribute("regexp");
                            try
                            {
                                ngInfo.isRegExp = bool.Parse(value);
                            }
                            catch (Exception)
                            {
                                throw new Exception("オプションファイル不正(Code274)");
                            }
                            realiveHistory.ngList.Add(ngInfo);
                        }
                        else if(reader.LocalName.Equals("graphViewOption"))
                        {
                            // Marks the history as having graph options, which decides whether
                            // saveHistory writes them again. This also lets the graph child
                            // elements be accepted.
                            if (option == null)
                            {
                                throw new Exception("実況履歴ファイル不正(Code281)");
                            }
                            firstGraphSetFlag = true;
                            realiveHistory.isGraphOption = true;

                            // Position and size are optional. When present, each must be an
                            // integer, otherwise the load fails.
                            value = reader.GetAttribute("left");
                            if (value != null)
                            {
                                try
                                {
                                    option.graphViewOption.left = int.Parse(value);
                                }
                                catch
                                {
                                    throw new Exception("実況履歴ファイル不正(Code282)");
                                }
                            }
                            value = reader.GetAttribute("top");
                            if (value != null)
                            {
                                try
                                {
                                    option.graphViewOption.top = int.Parse(value);
                                }
                                catch
                                {
                                    throw new Exception("実況履歴ファイル不正(Code283)");
                                }
                            }
                            value = reader.GetAttribute("width");
                            if (value != null)
                            {
                                try
                                {
                                    option.graphViewOption.width = int.Parse(value);
                                }
                                catch
                                {
                                    throw new Exception("実況履歴ファイル不正(Code284)");
                                }
                            }
                            value = reader.GetAttribute("height");
                            if (value != null)
                            {
                                try
                                {
                                    option.graphViewOption.height = int.Parse(value);
                                }
                                catch
                                {
                                    throw new Exception("実況履歴ファイル不正(Code285)");
                                }
                            }
                        }
                        else if (reader.LocalName.Equals("commentGraph"))
                        {
                            if (option == null)
                            {
                                throw new Exception("実況履歴ファイル不正(Code291)");
                            }
                            if (!firstGraphSetFlag)
                            {
                                throw new Exception("実況履歴ファイル不正(Code292)");
                            }
                            // The comment graph color must pass TenUtils.checkColor.
                            value = reader.GetAttribute("color");
                            if (!TenUtils.checkColor(value))
                            {
                                throw new Exception("実況履歴ファイル不正(Code293)");
                            }
                            option.graphViewOption.commentGraphColor = value;
                        }
                        else if (reader.LocalName.Equals("timeLineGraph"))
                        {
                            if (option == null)
                            {
                                throw new Exception("実況履歴ファイル不正(Code301)");
                            }
                            if (!firstGraphSetFlag)
                            {
                                throw new Exception("実況履歴ファイル不正(Code302)");
                            }
                            // Both the visibility flag and the color are required and validated
                            // for the time-line graph.
                            value = reader.GetAttribute("view");
                            try
                            {
                                option.graphViewOption.isTimeLine = bool.Parse(value);
                            }
                            catch
                            {
                                throw new Exception("実況履歴ファイル不正(Code303)");
                            }
                            value = reader.GetAttribute("color");
                            if (!TenUtils.checkColor(value))
                            {
                                throw new Exception("実況履歴ファイル不正(Code304)");
                            }
                            option.graphViewOption.timeLineColor = value;
                        }
                        else if (reader.LocalName.Equals("sumGraph"))
                        {
                            if (option == null)
                            {
                                throw new Exception("実況履歴ファイル不正(Code311)");
                            }
                            if (!firstGraphSetFlag)
                            {
                                throw new Exception("実況履歴ファイル不正(Code312)");
                            }
                            // Both the visibility flag and the color are required and validated
                            // for the sum graph.
                            value = reader.GetAttribute("view");
                            try
                            {
                                option.graphViewOption.isSumGraph = bool.Parse(value);
                            }
                            catch
                            {
                                throw new Exception("実況履歴ファイル不正(Code313)");
                            }
                            value = reader.GetAttribute("color");
                            if (!TenUtils.checkColor(value))
                            {
                                throw new Exception("実況履歴ファイル不正(Code314)");
                            }
                            option.graphViewOption.sumGraphColor = value;
                        }
                        else if (reader.LocalName.Equals("liveGraphOption"))
                        {
                            if (option == null)
                            {
                                throw new Exception("実況履歴ファイル不正(Code321)");
                            }
                            if (!firstGraphSetFlag)
                            {
                                throw new Exception("実況履歴ファイル不正(Code322)");
                            }
                            // mode must be realtime or all. Any other value throws.
                            value = reader.GetAttribute("mode");
                            if ("realtime".Equals(value))
                            {
                                option.graphViewOption.chartViewMode = LiveChartViewEnum.realtime;
                            }
                            else if ("all".Equals(value))
                            {
                                option.graphViewOption.chartViewMode = LiveChartViewEnum.allview;
                            }
                            else
                            {
                                throw new Exception("実況履歴ファイル不正(Code323)");
                            }
                            // range must be an integer from 1 to 60. The bare catch also catches
                            // the Code324 exception thrown inside, so any failure here, range
                            // errors included, is reported as Code325.
                            value = reader.GetAttribute("range");
                            try
                            {
                                int range = int.Parse(value);
                                if (range < 1
                                    || range > 60)
                                {
                                    throw new Exception("実況履歴ファイル不正(Code324)");
                                }
                                option.graphViewOption.liveGraphViewRange = range;
                            }
                            catch
                            {
                                throw new Exception("実況履歴ファイル不正(Code325)");
                            }
                            // interval is optional. When present it must be a decimal from 1 to
                            // 60, and every failure inside, the Code326 range error included, is
                            // reported as Code327.
                            value = reader.GetAttribute("interval");
                            try
                            {
                                if(value != null)
                                {
                                    decimal interval = decimal.Parse(value);
                                    if (interval < 1
                                        || interval > 60)
                                    {
                                        throw new Exception("実況履歴ファイル不正(Code326)");
                                    }
                                    option.graphViewOption.graphViewInterval = interval;
                                }
                            }
                            catch
                            {
                                throw new Exception("実況履歴ファイル不正(Code327)");
                            }
                        }
                        // A self-closing element produces no EndElement node, so its depth is
                        // lowered here. The containers that can be written self-closing get their
                        // closing work done here too.
                        if (reader.IsEmptyElement)
                        {
                            nCount--;

                            if (reader.LocalName.Equals("filelist"))
                            {
                                firstFileSetFlag = false;
                            }
                            else if (reader.LocalName.Equals("category"))
                            {
                                // A category with no children is popped and attached at once,
                                // either to the enclosing category or to the top level.
                                group = categoryList[categoryList.Count - 1];
                                categoryList.Remove(group);
                                if (categoryList.Count == 0)
                                {
                                    historyList.Add(group);
                                }
                                else
                                {
                                    categoryList[categoryList.Count - 1].childs.Add(group);
                                }
                            }
                            else if (reader.LocalName.Equals("NGList"))
                            {
                                ngListFlag = false;
                            }
                        }
                    }
                    else if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        // A finished history is attached to the innermost open category, or to the
                        // top level when no category is open.
                        if (reader.LocalName.Equals("history"))
                        {
                            if (categoryList.Count == 0)
                            {
                                historyList.Add(realiveHistory);
                            }
                            else
                            {
                                categoryList[categoryList.Count - 1].childs.Add(realiveHistory);
                            }
                            // A history without an optionInfo element still gets a default option
                            // object.
                            if (realiveHistory.optionInfo == null)
                            {
                                realiveHistory.optionInfo = new OverlayOptionInfo();
                            }
                            // Clearing the current history makes any history-level element found
                            // later outside a history element throw.
                            realiveHistory = null;
                        }
                        else if (reader.LocalName.Equals("category"))
                        {
                            // Pops the closing category and attaches it to its parent category or
                            // to the top level. Siblings therefore keep their document order.
                            group = categoryList[categoryList.Count - 1];
                            categoryList.Remove(group);
                            if (categoryList.Count == 0)
                            {
                                historyList.Add(group);
                            }
                            else
                            {
                                categoryList[categoryList.Count - 1].childs.Add(group);
                            }
                        }
                        else if (reader.LocalName.Equals("dalvodex"))
                        {
                            // Hands the finished info object to the current history. From here on,
                            // filelist can read its media type.
                            realiveHistory.realiveInfo = realiveInfo;
                            realiveInfo = null;
                        }
                        else if (reader.LocalName.Equals("overlay"))
                        {
                            firstOverlayFlag = false;
                        }
                        else if (reader.LocalName.Equals("livemedia"))
                        {
                            firstLiveMediaFlag = false;
                        }
                        else if (reader.LocalName.Equals("filelist"))
                        {
                            firstFileSetFlag = false;
                        }
                        else if (reader.LocalName.Equals("optionInfo"))
                        {
                            // Hands the finished option object to the history and clears it, so
                            // option children outside an optionInfo element throw.
                            realiveHistory.optionInfo = option;
                            option = null;
                        }
                        else if (reader.LocalName.Equals("viewOption"))
                        {
                            firstViewFlag = false;
                        }
                        else if (reader.LocalName.Equals("liveMediaOption"))
                        {
                            firstLiveFlag = false;
                        }
                        else if (reader.LocalName.Equals("NGList"))
                        {
                            ngListFlag = false;
                        }
                        else if (reader.LocalName.Equals("graphViewOption"))
                        {
                            firstGraphSetFlag = false;
                        }
                        // Runs for every end element, keeping nCount equal to the depth of the
                        // next element.
                        nCount--;
                    }
                }
            }
            finally
            {
                // The reader is closed whether the load succeeds or throws.
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Checks only that an element name is allowed at its depth, after removing the depth taken
        /// up by open categories. It does not check the parent's name; the flags and null checks in
        /// loadFromFile enforce that. It returns false for an unknown name or a wrong depth.
        /// </summary>
        private bool checkElement(XmlTextReader reader, int nCount, int categoryCount)
        {
            bool rightElement = false;

            // Root要素チェック
            switch (nCount)
            {
                // Depth 1 must be the root. A category directly under the root is also accepted.
                case 1:
                    if (reader.LocalName.Equals("historylist"))
                    {
                        rightElement = true;
                    }
                    break;
                case 2:     // 履歴・実況カテゴリ
                    if (reader.LocalName.Equals("category"))
                    {
                        rightElement = true;
                    }
                    break;
            }

            // 要素チェック
            if (rightElement == false)
            {
                // Removing the open categories makes every history look as if it were at the top
                // level. For example, with two open categories, a history at depth 4 becomes 2,
                // its dalvodex at depth 5 becomes 3, realive at depth 6 becomes 4, and diff at
                // depth 7 becomes 5.
                switch (nCount - categoryCount)      // 以下では実況カテゴリ数を考慮しない
                {
                    case 2:     // 履歴・実況カテゴリコンテナ
                        if (reader.LocalName.Equals("history")
                            || reader.LocalName.Equals("category"))
                        {
                            rightElement = true;
                        }
                        break;
                    case 3:     // 取得詳細
                        if (reader.LocalName.Equals("dalvodex")
                            || reader.LocalName.Equals("live")
                            || reader.LocalName.Equals("optionInfo")
                            || reader.LocalName.Equals("filelist"))
                        {
                            rightElement = true;
                        }
                        break;
                    case 4:     // 取得リアライブ情報項目
                        if (reader.LocalName.Equals("realive")
                            || reader.LocalName.Equals("application")
                            || reader.LocalName.Equals("overlay")
                            || reader.LocalName.Equals("livemedia")
                            || reader.LocalName.Equals("viewOption")
                            || reader.LocalName.Equals("liveMediaOption")
                            || reader.LocalName.Equals("file")
                            || reader.LocalName.Equals("graphViewOption")
                            || reader.LocalName.Equals("NGList")
                            )
                        {
                            rightElement = true;
                        }
                        break;
                    case 5:     // 取得リアライブ情報詳細
                        if (reader.LocalName.Equals("diff")
                            || reader.LocalName.Equals("live2ch")
                            || reader.LocalName.Equals("twitter")
                            || reader.LocalName.Equals("niconico")
                            || reader.LocalName.Equals("font")
                            || reader.LocalName.Equals("commentColor")
                            || reader.LocalName.Equals("upDownViewTime")
                            || reader.LocalName.Equals("commentShadow")
                            || reader.LocalName.Equals("commentSpeed")
                            || reader.LocalName.Equals("media2ch")
                            || reader.LocalName.Equals("twitterOption")
                            || reader.LocalName.Equals("asciiArtView")
                            || reader.LocalName.Equals("commentGraph")
                            || reader.LocalName.Equals("timeLineGraph")
                            || reader.LocalName.Equals("sumGraph")
                            || reader.LocalName.Equals("liveGraphOption")
                            || reader.LocalName.Equals("NGInfo")
                            )
                        {
                            rightElement = true;
                        }
                        break;
                }
            }
            return rightElement;
        }

        /// <summary>
        /// Passes the label and FileSave to SaveFileUtils.saveToFile, with FileSave as the routine
        /// that writes the XML to the path it is given.
        /// </summary>
        public void saveToFile(String filename)
        {
            String message = "実況履歴ファイル";
            SaveFileUtils.saveToFile(message, filename, FileSave);
        }

        private void FileSave(String stFileName)
        {
            // Writes the whole tree as UTF-8 indented XML in the layout that loadFromFile reads
            // back. The writer is flushed and closed even when writing throws, so a failure can
            // leave a partial file.
            XmlTextWriter writer = null;

            // エラー情報初期化
            ErrorInfo.Instance.ClearError();

            try
            {
                // Opening the writer with a path creates the file, replacing any existing file of
                // that name.
                writer = new XmlTextWriter(stFileName, Encoding.UTF8);
                writer.Formatting = Formatting.Indented;

                ///////////////////////////////////
                // XML宣言を書き込む
                writer.WriteStartDocument(true);

                // The root carries file_version_str, which loadFromFile compares against
                // file_version.
                writer.WriteStartElement("historylist");        // Root要素
                writer.WriteAttributeString("version", file_version_str); // バージョン
                // Entries whose dataType is neither category nor realive are not written.
                foreach (RealiveHistory childInfo in historyList)
                {
                    switch (childInfo.dataType)
                    {
                        case RealiveDataType.category:
                            saveCategory(childInfo, writer);
                            break;
                        case RealiveDataType.realive:
                            saveHistory(childInfo, writer);
                            break;
                    }
                }
                writer.WriteEndElement();
            }
            finally
            {
                if (writer != null)
                {
                    writer.Flush();
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// Writes a category and its children recursively, in list order. A category with no
        /// children comes out as a self-closing element, which loadFromFile handles as an empty
        /// element.
        /// </summary>
        private void saveCategory(RealiveHistory category, XmlTextWriter writer)
        {
            writer.WriteStartElement("category");     // カテゴリ開始
            writer.WriteAttributeString("name", category.categoryName);
            foreach (RealiveHistory childInfo in category.childs)
            {
                switch (childInfo.dataType)
                {
                    case RealiveDataType.category:
                        saveCategory(childInfo, writer);
                        break;
                    case RealiveDataType.realive:
                        saveHistory(childInfo, writer);
                        break;
                }
            }
            writer.WriteEndElement();    // カテゴリ終了
        }

        // リアライブ情報の出力
        private void saveHistory(RealiveHistory realiveHistory, XmlTextWriter writer)
        {
            // Writes one history. The order matters: dalvodex comes before filelist, because the
            // loader reads the media type from realiveInfo, which is assigned when dalvodex
            // closes. It expects realiveInfo and optionInfo to be set.
            writer.WriteStartElement("history");     // 履歴開始
            writer.WriteAttributeString("id", realiveHistory.historyId);

            RealiveInfo realiveInfo = realiveHistory.realiveInfo;
            writer.WriteStartElement("dalvodex");
            writer.WriteAttributeString("id", realiveInfo.Id);
            writer.WriteAttributeString("name", realiveInfo.RealiveName);
            // Only tcnote writes a type attribute. A missing type is read back as normal.
            if (realiveInfo.realiveType == RealiveType.tcnote)
            {
                writer.WriteAttributeString("type", realivetype_tcnote);
                writer.WriteAttributeString("tcnoteid", realiveInfo.tcNoteId);
            }

            writer.WriteStartElement("realive");      // 取得開始
            writer.WriteAttributeString("setdate", realiveInfo.appInfo.liveDateFlag.ToString());
            // The custom format puts the culture's date separator in place of "/", and the loader
            // parses with the same current culture.
            writer.WriteAttributeString("date", realiveInfo.appInfo.liveDate.ToString("yyyy/MM/dd HH:mm:ss"));
            writer.WriteAttributeString("isEndDate", realiveInfo.appInfo.isEndDate.ToString());
            if (realiveInfo.appInfo.isEndDate)
            {
                writer.WriteAttributeString("endDate", realiveInfo.appInfo.endDate.ToString("yyyy/MM/dd HH:mm:ss"));
            }
            writer.WriteEndElement();

            writer.WriteStartElement("application");  // アプリケーション開始
            writer.WriteAttributeString("filename", realiveInfo.appInfo.AppPath);
            writer.WriteAttributeString("args", realiveInfo.appInfo.Args);
            writer.WriteEndElement();   // アプリケーション終了

            writer.WriteStartElement("overlay");      // 表示オプション
            // A position mode not listed here writes no attribute, and the loader then keeps
            // RealiveInfo's default mode.
            switch (realiveInfo.appInfo.positionMode)
            {
                case PositionMode.targetLeftTopRightBottom:
                    writer.WriteAttributeString("positionmode", posmode_each);
                    break;
                case PositionMode.targetBothLeftTop:
                    writer.WriteAttributeString("positionmode", posmode_bothleft);
                    break;
                case PositionMode.targetBothRightBottom:
                    writer.WriteAttributeString("positionmode", posmode_bothright);
                    break;
                case PositionMode.targetTopFixed:
                    writer.WriteAttributeString("positionmode", posmode_topfixed);
                    break;
                case PositionMode.targetBottomFixed:
                    writer.WriteAttributeString("positionmode", posmode_bottomfixed);
                    break;
            }
            writer.WriteStartElement("diff");
            writer.WriteAttributeString("left", realiveInfo.appInfo.diffLeft.ToString());
            writer.WriteAttributeString("top", realiveInfo.appInfo.diffTop.ToString());
            writer.WriteAttributeString("right", realiveInfo.appInfo.diffRight.ToString());
            writer.WriteAttributeString("bottom", realiveInfo.appInfo.diffBottom.ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();   // overlay終了

            // The media type attribute and the matching detail element are written together,
            // mirroring the livemedia and live2ch, twitter or niconico elements the loader checks.
            writer.WriteStartElement("livemedia");       // 実況利用
            switch (realiveInfo.liveMedia.media)
            {
                case LiveMediaEnum.live2ch:
                    writer.WriteAttributeString("type", mediatype_2ch);

                    writer.WriteStartElement("live2ch");      // 2ch利用
                    writer.WriteAttributeString("regexp", realiveInfo.liveMedia.useRegExp.ToString());
                    writer.WriteAttributeString("threadname", realiveInfo.liveMedia.thread);
                    writer.WriteAttributeString("boardname", realiveInfo.liveMedia.boardInfo.boardName);
                    writer.WriteAttributeString("boardurl", realiveInfo.liveMedia.boardInfo.boardUrl);
                    writer.WriteEndElement();   // live2ch終了
                    break;

                case LiveMediaEnum.twitter:
                    writer.WriteAttributeString("type", mediatype_twitter);

                    writer.WriteStartElement("twitter");      // twitter利用開始
                    writer.WriteAttributeString("hash", realiveInfo.liveMedia.HashTag);
                    writer.WriteEndElement();   // twitter利用終了
                    break;

                case LiveMediaEnum.liveNico:
                    writer.WriteAttributeString("type", mediatype_nicojk);

                    writer.WriteStartElement("niconico");      // niconico利用開始
                    // The radio case also writes radikoId through the radio subclass, matching the
                    // loader's cast.
                    switch (realiveInfo.liveMedia.channelListInfo.channelType)
                    {
                        case DalvoDex.overlay.NicoLiveAPI.NicoChannelType.tv:
                            writer.WriteAttributeString("type", nico_channeltype_tv);
                            break;
                        case DalvoDex.overlay.NicoLiveAPI.NicoChannelType.radio:
                            writer.WriteAttributeString("type", nico_channeltype_radio);
                            writer.WriteAttributeString("radikoId", ((NicoRadioChannelListInfo)realiveInfo.liveMedia.channelListInfo).radikoId);
                            break;
                        case DalvoDex.overlay.NicoLiveAPI.NicoChannelType.bs:
                            writer.WriteAttributeString("type", nico_channeltype_bs);
                            break;
                    }
                    writer.WriteAttributeString("id", realiveInfo.liveMedia.channelListInfo.channelId.ToString());
                    writer.WriteAttributeString("no", realiveInfo.liveMedia.channelListInfo.no.ToString());
                    writer.WriteAttributeString("name", realiveInfo.liveMedia.channelListInfo.channelName);
                    writer.WriteAttributeString("videoId", realiveInfo.liveMedia.channelListInfo.videoId);
                    writer.WriteEndElement();   // niconico利用終了
                    break;
            }
            writer.WriteEndElement();   // livemedia終了
            writer.WriteEndElement();   // dalvodex終了

            // The display options are always written in full, so a reload replaces every default
            // with the saved value, subject to the range checks.
            writer.WriteStartElement("optionInfo");      // 表示オプション
            // 表示オプション
            writer.WriteStartElement("viewOption");   // 表示オプション

            // 表示フォント
            writer.WriteStartElement("font");
            // Three font elements with types small, normal and large, the same names the loader
            // matches.
            writer.WriteAttributeString("type", "small");
            writer.WriteAttributeString("name", realiveHistory.optionInfo.smallFont);
            writer.WriteAttributeString("size", realiveHistory.optionInfo.smallSize.ToString());
            writer.WriteEndElement();   // small終了

            writer.WriteStartElement("font");
            writer.WriteAttributeString("type", "normal");
            writer.WriteAttributeString("name", realiveHistory.optionInfo.normalFont);
            writer.WriteAttributeString("size", realiveHistory.optionInfo.normalSize.ToString());
            writer.WriteEndElement();   // normal終了

            writer.WriteStartElement("font");
            writer.WriteAttributeString("type", "large");
            writer.WriteAttributeString("name", realiveHistory.optionInfo.largeFont);
            writer.WriteAttributeString("size", realiveHistory.optionInfo.largeSize.ToString());
            writer.WriteEndElement();   // large終了

            // コメント色
            writer.WriteStartElement("commentColor");
            writer.WriteAttributeString("value", realiveHistory.optionInfo.commentColor);
            writer.WriteEndElement();

            // コメント縁取り
            writer.WriteStartElement("commentShadow");
            writer.WriteAttributeString("value", realiveHistory.optionInfo.commentShadow.ToString());
            writer.WriteEndElement();

            // コメント速度
            writer.WriteStartElement("commentSpeed");
            writer.WriteAttributeString("rate", realiveHistory.optionInfo.commentSpeed.ToString());
            writer.WriteEndElement();

            // コメント表示時間
            writer.WriteStartElement("upDownViewTime");
            writer.WriteAttributeString("time", realiveHistory.optionInfo.upDownViewTime.ToString());
            writer.WriteEndElement();

            writer.WriteEndElement();   // 表示オプション終了

            // メディア情報
            writer.WriteStartElement("liveMediaOption");    // 実況取得開始
            // Only 2ch and Twitter have media-specific options. niconico writes none here, so its
            // options keep their defaults when loaded.
            switch (realiveHistory.realiveInfo.liveMedia.media)
            {
                case LiveMediaEnum.live2ch:
                    writer.WriteStartElement("media2ch");  // メディア情報

                    writer.WriteAttributeString("nextRes", realiveHistory.optionInfo.option2ch.nextListViewPos.ToString());
                    writer.WriteAttributeString("interval", realiveHistory.optionInfo.option2ch.TimeLineInterval.ToString());
                    writer.WriteAttributeString("range", realiveHistory.optionInfo.option2ch.TimeLineRange.ToString());
                    // none writes no attribute, and the loader reads a missing attribute back as
                    // none.
                    switch (realiveHistory.optionInfo.option2ch.autoThreadSelectMode)
                    {
                        case AutoThreadSelectMode.newest:
                            writer.WriteAttributeString("autoSelectMode", "newest");
                            break;
                        case AutoThreadSelectMode.oldest:
                            writer.WriteAttributeString("autoSelectMode", "oldest");
                            break;
                        case AutoThreadSelectMode.most:
                            writer.WriteAttributeString("autoSelectMode", "most");
                            break;
                        case AutoThreadSelectMode.fewest:
                            writer.WriteAttributeString("autoSelectMode", "fewest");
                            break;
                    }
                    writer.WriteEndElement();  // メディア情報終了
                    break;
                case LiveMediaEnum.twitter:
                    writer.WriteStartElement("twitterOption");  // メディア情報
                    writer.WriteAttributeString("interval", realiveHistory.optionInfo.twitter.TimeLineInterval.ToString());
                    writer.WriteAttributeString("range", realiveHistory.optionInfo.twitter.TimeLineRange.ToString());
                    writer.WriteEndElement();  // twitter情報終了
                    break;
                default:
                    break;
            }
            // Written for every media type. The loader accepts it inside any liveMediaOption.
            writer.WriteStartElement("asciiArtView");  // AA情報
            writer.WriteAttributeString("sethidden", realiveHistory.optionInfo.realive.NotVisibleAAFlag.ToString());
            writer.WriteAttributeString("AAChar", realiveHistory.optionInfo.realive.AAChars);
            writer.WriteAttributeString("AACount", realiveHistory.optionInfo.realive.LeastAACharCount.ToString());
            writer.WriteEndElement();  // AA情報終了

            writer.WriteEndElement();   // 実況取得情報終了

            // NGリスト
            if (realiveHistory.ngList.Count > 0)
            {
                // Written only when the list has entries, so an empty NG list is not stored as an
                // element.
                writer.WriteStartElement("NGList");
                foreach (NGInfo ngInfo in realiveHistory.ngList)
                {
                    writer.WriteStartElement("NGInfo");
                    switch (ngInfo.ngType)
                    {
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

            // グラフ情報
            if (realiveHistory.isGraphOption)
            {
                writer.WriteStartElement("graphViewOption");
                // Graph options are written only for histories marked by isGraphOption. Position
                // and size are included only when width and height are both positive, and the
                // loader treats them as optional.
                if (realiveHistory.optionInfo.graphViewOption.width > 0
                    && realiveHistory.optionInfo.graphViewOption.height > 0)
                {
                    // 値が不正じゃないときのみ情報を保存
                    writer.WriteAttributeString("left", realiveHistory.optionInfo.graphViewOption.left.ToString());
                    writer.WriteAttributeString("top", realiveHistory.optionInfo.graphViewOption.top.ToString());
                    writer.WriteAttributeString("width", realiveHistory.optionInfo.graphViewOption.width.ToString());
                    writer.WriteAttributeString("height", realiveHistory.optionInfo.graphViewOption.height.ToString());
                }

                writer.WriteStartElement("commentGraph");
                writer.WriteAttributeString("color", realiveHistory.optionInfo.graphViewOption.commentGraphColor);
                writer.WriteEndElement();   // commentGraph終了

                writer.WriteStartElement("timeLineGraph");
                writer.WriteAttributeString("view", realiveHistory.optionInfo.graphViewOption.isTimeLine.ToString());
                writer.WriteAttributeString("color", realiveHistory.optionInfo.graphViewOption.timeLineColor);
                writer.WriteEndElement();   // timeLineGraph終了

                writer.WriteStartElement("sumGraph");
                writer.WriteAttributeString("view", realiveHistory.optionInfo.graphViewOption.isSumGraph.ToString());
                writer.WriteAttributeString("color", realiveHistory.optionInfo.graphViewOption.sumGraphColor);
                writer.WriteEndElement();   // sumGraph終了

                writer.WriteStartElement("liveGraphOption");
                switch (realiveHistory.optionInfo.graphViewOption.chartViewMode)
                {
                    case LiveChartViewEnum.realtime:
                        writer.WriteAttributeString("mode", "realtime");
                        break;
                    case LiveChartViewEnum.allview:
                        writer.WriteAttributeString("mode", "all");
                        break;
                }
                writer.WriteAttributeString("range", realiveHistory.optionInfo.graphViewOption.liveGraphViewRange.ToString());
                writer.WriteAttributeString("interval", realiveHistory.optionInfo.graphViewOption.graphViewInterval.ToString());
                writer.WriteEndElement();   // liveGraph終了

                writer.WriteEndElement();   // graphViewOption終了
            }

            writer.WriteEndElement();   // optionInfo終了

            // The date range uses the same culture-dependent format as the realive dates.
            writer.WriteStartElement("live");  // 取得した実況の日付範囲
            writer.WriteAttributeString("start", realiveHistory.startDate.ToString("yyyy/MM/dd HH:mm:ss"));
            writer.WriteAttributeString("end", realiveHistory.endDate.ToString("yyyy/MM/dd HH:mm:ss"));
            writer.WriteEndElement();   // live終了

            // A null fileType is filled in with the media default before writing. This changes the
            // in-memory history as well.
            writer.WriteStartElement("filelist");  // 取得した実況のファイル一覧
            writer.WriteAttributeString("count", realiveHistory.fileList.Count.ToString());
            switch (realiveHistory.realiveInfo.liveMedia.media)
            {
                case LiveMediaEnum.live2ch:
                    if (realiveHistory.fileType == null)
                    {
                        realiveHistory.fileType = "dat";
                    }
                    writer.WriteAttributeString("filetype", realiveHistory.fileType);
                    break;
                case LiveMediaEnum.twitter:
                    if (realiveHistory.fileType == null)
                    {
                        realiveHistory.fileType = "xml";
                    }
                    writer.WriteAttributeString("filetype", realiveHistory.fileType);
                    break;
                case LiveMediaEnum.liveNico:
                    if (realiveHistory.fileType == null)
                    {
                        realiveHistory.fileType = "xml";
                    }
                    writer.WriteAttributeString("filetype", realiveHistory.fileType);
                    break;
            }
            // Indexes start at 1 and run in list order. The loader appends them in that order when
            // all files exist.
            int i = 1;
            foreach (String fileName in realiveHistory.fileList)
            {
                writer.WriteStartElement("file");     // 実況ファイル開始
                writer.WriteAttributeString("index", i.ToString());
                writer.WriteAttributeString("name", fileName);
                writer.WriteEndElement();   // 実況ファイル終了
                i++;
            }
            writer.WriteEndElement();   // filelist終了

            writer.WriteEndElement();   // 取得終了
        }

        //
        // リアライブ情報のファイル再生成
        //
        public void recreate(RealiveHistory realiveHistory)
        {
            // For a category, runs on every child recursively. For a history, moves its file list
            // into a folder named after historyId under the configured comment path.
            switch (realiveHistory.dataType)
            {
                case RealiveDataType.category:
                    {
                        foreach (RealiveHistory childInfo in realiveHistory.childs)
                        {
                            recreate(childInfo);
                        }
                    }
                    break;
                case RealiveDataType.realive:
                    {
                        // The folder is created on demand.
                        String dir = optionInfo.overlayOption.liveCommentPath + "\\" + realiveHistory.historyId;
                        DirectoryInfo historyDir = new DirectoryInfo(dir);
                        if (!historyDir.Exists)
                        {
                            historyDir.Create();
                        }

                        // 読み込んだファイルをHistory配下にコピー
                        for (int i = 0; i < realiveHistory.fileList.Count; i++)
                        {
                            String oldFileName = realiveHistory.fileList[i];
                            if (System.IO.File.Exists(oldFileName))
                            {
                                String fileName = System.IO.Path.GetFileName(oldFileName);
                                String newFileName = dir + "\\" + fileName;

                                // A file already in the target folder with the same file name is
                                // kept, not overwritten, and the entry is pointed at it. Two
                                // sources with the same file name from different folders therefore
                                // end up sharing one copy.
                                if (!System.IO.File.Exists(newFileName))
                                {
                                    System.IO.File.Copy(oldFileName, newFileName);
                                }
                                realiveHistory.fileList[i] = newFileName;
                            }
                            else
                            {
                                // Entries whose source file is gone are removed, and i steps back
                                // so the next entry is not skipped. For example, with a, missing b
                                // and c, after b is removed the loop moves on to c.
                                realiveHistory.fileList.RemoveAt(i);
                                i--;
                            }
                        }
                    }
                    break;
            }
        }

        public RealiveHistory convertCategory(RealiveInfo categoryInfo)
        {
            // Resolves the category chain of categoryInfo to category entries in this tree,
            // creating any level that is missing. The parent is resolved first by recursion. Then
            // the children of that parent, or the top-level list for a root category, are searched
            // for the first exact name match.
            RealiveHistory result = null;
            RealiveHistory parentCategoryInfo = null;

            if (categoryInfo.category != null)
            {
                // For example, for a chain A then B, the recursive call returns top-level A, found
                // or created. B is then looked up in A's childs and added through A's addCategory
                // if it is absent.
                parentCategoryInfo = convertCategory(categoryInfo.category);

                foreach (RealiveHistory childInfo in parentCategoryInfo.childs)
                {
                    if (childInfo.dataType == RealiveDataType.category)
                    {
                        if (childInfo.categoryName.Equals(categoryInfo.categoryName))
                        {
                            result = childInfo;
                            break;
                        }
                    }
                }
                if (result == null)
                {
                    result = parentCategoryInfo.addCategory(categoryInfo.categoryName);
                }
            }
            else
            {
                // A root-level category is looked up among top-level categories, and addCategory
                // creates it when none matches.
                foreach (RealiveHistory realiveInfo in historyList)
                {
                    if (realiveInfo.dataType == RealiveDataType.category)
                    {
                        if (realiveInfo.categoryName.Equals(categoryInfo.categoryName))
                        {
                            result = realiveInfo;
                            break;
                        }
                    }
                }
                if (result == null)
                {
                    result = addCategory(categoryInfo.categoryName);
                }
            }
            return result;
        }

        public int historyCount()
        {
            // Counts top-level histories and adds whatever each top-level category's own
            // historyCount returns.
            int count = 0;
            foreach (RealiveHistory childInfo in historyList)
            {
                if (childInfo.dataType == RealiveDataType.realive)
                {
                    count++;
                }
                else if (childInfo.dataType == RealiveDataType.category)
                {
                    count = count + childInfo.historyCount();
                }
            }
            return count;
        }
    }
}
