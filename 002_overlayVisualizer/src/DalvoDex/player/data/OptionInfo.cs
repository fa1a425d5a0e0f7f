/*
 * Holds the player's settings, fills them with defaults in the constructor, and reads and writes
 * them as playeroption.xml in the startup folder. loadFromFile walks the XML with a forward-only
 * reader and uses section flags so that child elements are accepted only inside their parent
 * section. Some bad values fall back to defaults and others throw out of the load. FileSave writes
 * the same nesting back and creates trial data when neither a share code nor a trial code is held.
 * copy transfers every readable, settable property from another instance by reflection.
 */
using System;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

using System.Windows.Forms;
using evrolin.shareware;
using evrolin.shareware.data;
using DalvoDex.player.utils;

namespace DalvoDex.player.data
{
    /// <summary>
    /// プレイヤーオプションを管理するクラス
    /// </summary>
    public class OptionInfo
    {
        private const string option_file = "playeroption.xml";

        /// <summary>
        /// This is the highest file version the loader accepts; a PlayerOption version above it
        /// throws. It matches current_version, which FileSave writes.
        /// </summary>
        private const decimal current_version_decimal = 5.2m;
        /// <summary>
        /// This version is assumed for files whose PlayerOption element has no version attribute.
        /// </summary>
        private const decimal current_version_decimal_2 = 2m;

        private const string current_version = "5.2";

        private const string commentmode_local = "local";
        private const string commentmode_portal = "portal";

        private const decimal defalutUpdownViewTime = 2.5m;

        /// <summary>
        /// Files at or above this version must carry share-code or trial data, while older files
        /// may omit it.
        /// </summary>
        private const decimal trialcode_version = 5.2m;

        /// <summary>
        /// Becomes true only when the XML loop finishes without throwing, and is exposed through
        /// isLoadFile.
        /// </summary>
        private bool _isload;

        public string userId { get; set; }
        public string password { get; set; }

        public string smallFont { get; set; }
        public decimal smallSize { get; set; }
        public string normalFont { get; set; }
        public decimal normalSize { get; set; }
        public string largeFont { get; set; }
        public decimal largeSize { get; set; }
        public string commentColor { get; set; }
        public bool commentShadow { get; set; }
        public decimal commentSpeed { get; set; }
        public decimal upDownViewTime { get; set; }

        public bool commentAutoSave { get; set; }

        public string commentPath { get; set; }

        public bool commentAutoDelete { get; set; }

        public decimal FileVersion { get; set; }

        public OverlayOption overlayOption { get; set; }

        public GraphViewOption graphViewOption { get; set; }

        public string shareCode { get; set; }

        public AnalyzeInfo shareCodeAnalyze { get; set; }

        public string trialCode { get; set; }

        /// <summary>
        /// A value of -1 means no trial parameter; values read from the file must lie in
        /// 10001–65535.
        /// </summary>
        public int trialParam { get; set; }

        /// <summary>
        /// Filled by CodeLogic when a trial code and parameter are loaded, or set to 14 days ahead
        /// when FileSave creates a new trial.
        /// </summary>
        public DateTime trialDate { get; set; }

        public string favoritePath { get; set; }

        public string groupPath { get; set; }

        public NGInfoList ngList { get; set; }

        public PenaltyOutOption penaltyOutOption { get; set; }

        /// <summary>
        /// constractor
        /// </summary>
        public OptionInfo()
        {
            // The size, speed and view-time defaults set below are the same values the loader
            // falls back to for out-of-range or unparsable entries.
            this.userId = "";
            this.password = "";

            this.smallFont = "ＭＳ Ｐゴシック";
            this.smallSize = 12m;
            this.normalFont = "ＭＳ Ｐゴシック";
            this.normalSize = 20m;
            this.largeFont = "ＭＳ Ｐゴシック";
            this.largeSize = 28m;
            this.commentSpeed = 100m;
            this.upDownViewTime = defalutUpdownViewTime;
            this.commentAutoSave = false;
            this.commentPath = null;
            this.commentAutoDelete = false;

            this.FileVersion = current_version_decimal;
            this.commentColor = "white";
            this.commentShadow = false;

            overlayOption = new OverlayOption();
            graphViewOption = new GraphViewOption();

            this.shareCode = null;
            this.shareCodeAnalyze = null;

            // Comment loading starts in portal mode with both intervals at zero. Local mode and
            // its intervals come only from a LoadComment element.
            this.commentMode = LoadCommentMode.portal;
            this.loadCommentInterval = 0;
            this.recentLoadCommentInterval = 0;

            this.trialCode = null;
            this.trialParam = -1;
            // orderStartDate takes the construction time and has a private setter, so only this
            // constructor and copy change it.
            this.orderStartDate = DateTime.Now;

            this.favoritePath = TenUtils.getDefaultFavoritePath();
            this.groupPath = TenUtils.getDefaultGroupPath();
            this.ngList = new NGInfoList();
            this.penaltyOutOption = new PenaltyOutOption();
        }

        /// <summary>
        /// 他のオプション設定の内容をコピーする。
        /// </summary>
        public void copy(OptionInfo optionInfo)
        {
            // Copies every public property that has a getter and a setter of any visibility, which
            // includes orderStartDate's private setter and isLoadFile. Reference-typed values such
            // as overlayOption, graphViewOption, ngList and penaltyOutOption are assigned as
            // references, so both instances then share those objects.
            foreach (System.Reflection.PropertyInfo property in typeof(OptionInfo).GetProperties())
            {
                if (property.CanRead && property.GetSetMethod(true) != null)
                {
                    property.SetValue(this, property.GetValue(optionInfo, null), null);
                }
            }
        }

        /// <summary>
        /// オプションファイルからオプション設定を読み込む。
        /// </summary>
        public void loadFromFile()
        {
            // The default path is the startup folder and playeroption.xml joined with a backslash.
            loadFromFile(TenUtils.getStartupPath() + "\\" + option_file);
        }

        /// <summary>
        /// 指定されたオプションファイルからオプション設定を読み込む。
        /// </summary>
        public void loadFromFile(String targetFile)
        {
            XmlTextReader reader = null;
            String str;
         
            // These flags record which section the reader is currently inside. A start tag sets a
            // flag and the matching end tag clears it. Child elements that need a section throw
            // when its flag is false.
            bool isCorrectAccount = false;
            bool isViewOption = false;
            bool isCommentOption = false;
            bool isoverlayOption = false;
            bool isGraphViewOption = false;

            String versionStr;

            ErrorInfo.Instance.ClearError();

            // Reset before reading, so a load that throws inside the loop leaves isLoadFile false.
            this._isload = false;
            try
            {
                reader = new XmlTextReader(targetFile);
                // This first Read consumes the first node, which in files written by FileSave is
                // the XML declaration, so the loop's first Read lands on the PlayerOption root.
                reader.Read();
                
                while (reader.Read())
                {
                   
                    if (reader.NodeType == XmlNodeType.Element)
                    {

                        if (reader.LocalName.Equals("PlayerOption"))
                        {
                            versionStr = reader.GetAttribute("version");
                            if (versionStr != null && versionStr.Length > 0)
                            {
                                 // Parsed with the invariant culture, so "5.2" means 5.2 whatever
                                 // the machine's locale. For example, "5.3" exceeds 5.2 and
                                 // throws, while "5.0" is accepted.
                                 FileVersion = decimal.Parse(versionStr, System.Globalization.CultureInfo.InvariantCulture);

                                 if (FileVersion > current_version_decimal)
                                 {
                                     throw new Exception("このオプションファイルは未サポートです。");
                                 }

                            }
                            else
                            {
                                // With no version attribute the file is treated as version 2,
                                // which lets it skip the trial-data requirements that apply from
                                // version 5.2.
                                this.FileVersion = current_version_decimal_2;

                            }
                        }

                        else if( reader.LocalName.Equals("AccountInfo") )
                        {
                            // AccountInfo only opens its section; the account values themselves
                            // come from the NicoNico child.
                            isCorrectAccount = true;
                            continue;
                        }
                        else if( reader.LocalName.Equals("ViewOption") )
                        {
                            isViewOption = true;
                            continue;
                        }
                        else if( reader.LocalName.Equals("CommentOption") )
                        {
                            isCommentOption = true;

                            str = reader.GetAttribute("autoSave");

                            // A missing or malformed autoSave or autoDelete attribute is read as
                            // false instead of rejecting the file.
                            try
                            {
                                commentAutoSave = Boolean.Parse(str);
                            }
                            catch (Exception)
                            {
                                commentAutoSave = false;
                            }

                            str = reader.GetAttribute("autoDelete");

                            try
                            {
                                commentAutoDelete = Boolean.Parse(str);
                            }
                            catch (Exception)
                            {
                                commentAutoDelete = false;
                            }

                            continue;
                        }
                        else if (reader.LocalName.Equals("Folder"))
                        {
                            // A missing attribute keeps the current path, which by default comes
                            // from TenUtils.
                            favoritePath = reader.GetAttribute("favorite") ?? favoritePath;
                            groupPath = reader.GetAttribute("group") ?? groupPath;
                            continue;
                        }
                        else if (reader.LocalName.Equals("ngcomment"))
                        {
                            // Each ngcomment element is read from this element's attributes
                            // through FavoriteInfo.readNGInfo and passed to ngList.add. No
                            // enclosing section is required.
                            ngList.add(FavoriteInfo.readNGInfo(reader.GetAttribute));
                            continue;
                        }
                        else if (reader.LocalName.Equals("PenaltyOut"))
                        {
                            // Boolean.Parse throws on a missing or malformed value, and nothing in
                            // this method catches it, so such a file fails to load. countLimit is
                            // read only when countFilter is true, which matches how FileSave
                            // writes it.
                            penaltyOutOption.isCountFilter = Boolean.Parse(reader.GetAttribute("countFilter"));
                            if (penaltyOutOption.isCountFilter)
                            {
                                penaltyOutOption.countFilter = new PenaltyOut();
                                penaltyOutOption.countFilter.limitCount = int.Parse(reader.GetAttribute("countLimit"));
                            }
                            penaltyOutOption.isCommandFilter = Boolean.Parse(reader.GetAttribute("commandFilter"));
                            continue;
                        }
                        else if (reader.LocalName.Equals("CommandFilter"))
                        {
                            // Each CommandFilter element adds one entry to the list; a missing or
                            // non-numeric limitCount throws out of the load.
                            PenaltyOut filter = new PenaltyOut();
                            filter.command = reader.GetAttribute("command");
                            filter.limitCount = int.Parse(reader.GetAttribute("limitCount"));
                            penaltyOutOption.commandFilterList.Add(filter);
                            continue;
                        }
                        else if (reader.LocalName.Equals("Download"))
                        {
                            // Download is accepted only inside CommentOption; anywhere else it
                            // rejects the file.
                            if ( ! isCommentOption )
                            {
                                throw new Exception("オプションファイル不正(Code001)");
                            }

                            commentPath = reader.GetAttribute("path");
                            if (commentPath == null || commentPath.Trim().Length == 0)
                            {
                                throw new Exception("オプションファイル不正(Code002)");
                            }

                            // A saved path that no longer exists is kept, but auto-save is
                            // switched off. Because commentMode is forced to portal after the loop
                            // when auto-save is off, this also drops local comment loading.
                            if (!System.IO.Directory.Exists(commentPath))
                            {
                                commentAutoSave = false;
                            }

                            continue;
                        }
                        else if (reader.LocalName.Equals("LoadComment"))
                        {
                            if ( ! isCommentOption )
                            {
                                throw new Exception("オプションファイル不正(Code003)");
                            }

                            str = reader.GetAttribute("mode");
                            if ( str == null || str.Trim().Length == 0 )
                            {
                                throw new Exception("オプションファイル不正(Code004)");
                            }

                            // Only "local" and "portal" are recognised; any other non-empty mode
                            // leaves commentMode unchanged.
                            if (commentmode_local.Equals(str))
                            {
                                commentMode = LoadCommentMode.local;

                                str = reader.GetAttribute("interval");
                                try
                                {
                                    loadCommentInterval = int.Parse(str);
                                }
                                catch
                                {
                                    throw new Exception("オプションファイル不正(Code005)");
                                }

                                // Each interval must lie in 0–999, so a value of 1000 rejects the
                                // file.
                                if ( loadCommentInterval < 0 || loadCommentInterval > 999 )
                                {
                                    throw new Exception("オプションファイル不正(Code006)");
                                }

                                str = reader.GetAttribute("recentInterval");
                                try
                                {
                                    recentLoadCommentInterval = int.Parse(str);
                                }
                                catch
                                {
                                    throw new Exception("オプションファイル不正(Code007)");
                                }

                                if ( recentLoadCommentInterval < 0 || recentLoadCommentInterval > 999 )
                                {
                                    throw new Exception("オプションファイル不正(Code008)");
                                }
                            }
                            else if (commentmode_portal.Equals(str))
                            {
                                commentMode = LoadCommentMode.portal;
                            }
                            continue;
                        }
                        else if (reader.LocalName.Equals("NicoNico"))
                        {
                            // The account element is accepted only inside AccountInfo.
                            if( ! isCorrectAccount )
                            {
                                throw new Exception("オプションファイル不正(Code011)");
                            }

                            userId = reader.GetAttribute("email");
                            this.password = reader.GetAttribute("password");
                            // パスワードはユーザー単位で暗号化して保存している（旧ファイルは平文のpassword属性）
                            str = reader.GetAttribute("protectedPassword");
                            // When protectedPassword is present, it replaces the plain password
                            // attribute read above. The value is Base64 text of DPAPI data
                            // protected under the current Windows user, so it decrypts only for
                            // that user. A decoding or unprotect failure propagates and aborts the
                            // load.
                            if (str != null)
                            {
                                this.password = Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(str), null, DataProtectionScope.CurrentUser));
                            }
                            continue;

                        } else if (reader.LocalName.Equals("Font"))
                        {
                            if ( ! isViewOption )
                            {
                                throw new Exception("オプションファイル不正(Code021)");
                            }

                            str = reader.GetAttribute("type");
                            // Each type reads its font name and size, and an unknown type is
                            // ignored. A size that fails to parse or lies outside 8–50 falls back
                            // to that type's constructor default; for example, a small size of
                            // "60" becomes 12. Sizes are parsed with the current culture, matching
                            // the culture-dependent ToString used by FileSave.
                            if ("small".Equals(str))
                            {
                                smallFont = reader.GetAttribute("name");
                                str = reader.GetAttribute("size");
                                try
                                {
                                    smallSize = decimal.Parse(str);
                                    if (smallSize < 8m || smallSize > 50m)
                                    {
                                        smallSize = 12m;
                                    }
                                }
                                catch (Exception)
                                {
                                    smallSize = 12m;
                                }
                                continue;
                            }
                            if ("normal".Equals(str))
                            {
                                normalFont = reader.GetAttribute("name");
                                str = reader.GetAttribute("size");
                                try
                                {
                                    normalSize = decimal.Parse(str);
                                    if (normalSize < 8m || normalSize > 50m)
                                    {
                                        normalSize = 20m;
                                    }
                                }
                                catch (Exception)
                                {
                                    normalSize = 20m;
                                }
                                continue;
                            }
                            if ("large".Equals(str))
                            {
                                largeFont = reader.GetAttribute("name");
                                str = reader.GetAttribute("size");
                                try
                                {
                                    largeSize = decimal.Parse(str);
                                    if (largeSize < 8m || largeSize > 50m)
                                    {
                                        largeSize = 28m;
                                    }
                                }
                                catch (Exception)
                                {
                                    largeSize = 28m;
                                }
                                continue;
                            }
                            continue;
                        }
                        else if (reader.LocalName.Equals("CommentSpeed"))
                        {
                            if (!isViewOption)
                            {
                                throw new Exception("オプションファイル不正(Code031)");
                            }

                            str = reader.GetAttribute("rate");
  
                            try
                            {
                                commentSpeed = decimal.Parse(str);
                                // A rate outside 20–500, or one that does not parse, falls back to
                                // 100, so "600" loads as 100.
                                if (commentSpeed < 20m || commentSpeed > 500m)
                                {
                                    commentSpeed = 100m;
                                }
                            }
                            catch (Exception)
                            {
                                commentSpeed = 100m;
                            }

                            continue;
                        }
                        else if (reader.LocalName.Equals("UpDownViewTime"))
                        {
                            if (!isViewOption)
                            {
                                throw new Exception("オプションファイル不正(Code041)");
                            }

                            str = reader.GetAttribute("time");

                            try
                            {
                                upDownViewTime = decimal.Parse(str);

                                // A value outside 1–10 falls back to 2.5, so "12" gives 2.5.
                                // Unlike the comment speed, text that does not parse rejects the
                                // file.
                                if ( upDownViewTime < 1m || upDownViewTime > 10m )
                                {
                                    upDownViewTime = defalutUpdownViewTime;
                                }
                            }
                            catch (Exception)
                            {
                                throw new Exception("オプションファイル不正(Code042)");
                            }
                            continue;
                        }
                        
                        else if (reader.LocalName.Equals("CommentColor"))
                        {
                            if (!isViewOption)
                            {
                                throw new Exception("オプションファイル不正(Code051)");
                            }

                            str = reader.GetAttribute("value");

                            // The colour must pass TenUtils.checkColor; getOptionFontColor later
                            // maps the recognised names to Color values.
                            if ( ! TenUtils.checkColor(str) )
                            {
                                throw new Exception("オプションファイル不正(Code052)");
                            }

                            commentColor = str;
                            continue;
                        }
                        else if (reader.LocalName.Equals("CommentShadow"))
                        {
                            if (!isViewOption)
                            {
                                throw new Exception("オプションファイル不正(Code061)");
                            }

                            str = reader.GetAttribute("value");
                            try
                            {
                                commentShadow = Boolean.Parse(str);
                            }
                            catch (Exception)
                            {
                                throw new Exception("オプションファイル不正(Code062)");
                            }
                            continue;
                        }
                        else if (reader.LocalName.Equals("OverlayOption"))
                        {
                            isoverlayOption = true;
                            str = reader.GetAttribute("use");
                            try
                            {
                                  // The use attribute must be a valid Boolean. The paths are read
                                  // and checked only when the overlay is enabled.
                                  overlayOption.isOverlayEnabled = Boolean.Parse(str);
                            }
                            catch (Exception)
                            {
                                throw new Exception("オプションファイル不正(Code071)");
                            }
                            if ( overlayOption.isOverlayEnabled )
                            {
                                overlayOption.overlayPath = reader.GetAttribute("overlayPath");
                                if ( overlayOption.overlayPath == null || overlayOption.overlayPath.Trim().Length == 0)
                                {
                                    throw new Exception("オプションファイル不正(Code072)");
                                }
                                // A missing overlay or live-comment directory disables the overlay
                                // but keeps the path. Both paths must still be non-empty, or the
                                // file is rejected.
                                if ( ! System.IO.Directory.Exists(overlayOption.overlayPath ) )
                                {
                                    overlayOption.isOverlayEnabled = false;
                                }
                                 overlayOption.liveCommentPath = reader.GetAttribute("liveCommentPath");
                                 if (overlayOption.liveCommentPath == null || overlayOption.liveCommentPath.Trim().Length == 0)
                                 {
                                     throw new Exception("オプションファイル不正(Code073)");
                                 }

                                 if ( ! System.IO.Directory.Exists(overlayOption.liveCommentPath) )
                                 {
                                     overlayOption.isOverlayEnabled = false;
                                 }
                            }
                            continue;
                        }
                        else if (reader.LocalName.Equals("AsciiArtView"))
                        {
                            // AsciiArtView is valid only inside OverlayOption, which FileSave
                            // writes only when the overlay is enabled.
                            if (!isoverlayOption)
                            {
                                throw new Exception("オプションファイル不正(Code081)");
                            }

                            str = reader.GetAttribute("sethidden");
                            try
                            {
                                overlayOption.notChangeAAFlag = Boolean.Parse(str);
                            }
                            catch (Exception)
                            {
                                throw new Exception("オプションファイル不正(Code082)");
                            }
  
                            overlayOption.AAChars = reader.GetAttribute("AAChar");
                            str = reader.GetAttribute("AACount");

                            try
                            {
                                // A count that does not parse or lies outside 10–100 rejects the
                                // file.
                                overlayOption.leastAACharCount = int.Parse(str);

                                if (overlayOption.leastAACharCount < 10 ||
                                    overlayOption.leastAACharCount > 100)
                                {
                                    throw new Exception("オプションファイル不正(Code083)");
                                }

                            }
                            catch (Exception)
                            {
                                throw new Exception("オプションファイル不正(Code084)");
                            }
                            continue;
                        }

                        else if ( reader.LocalName.Equals( "GraphViewOption"))
                        {
                            // There is no continue here, but the if/else chain ends this iteration
                            // anyway; the child graph elements are handled on later reads.
                            isGraphViewOption = true;
                        }

                        else if (reader.LocalName.Equals("CommentGraph"))
                        {
                            if (!isGraphViewOption)
                            {
                                throw new Exception("オプションファイル不正(Code091)");
                            }

                            str = reader.GetAttribute("color");
                            if (!TenUtils.checkColor(str))
                            {
                                throw new Exception("オプションファイル不正(Code092)");
                            }

                            graphViewOption.commentGraphColor = str;
                            continue;
                        }
                        else if (reader.LocalName.Equals("TimeLineGraph"))
                        {
                            if (!isGraphViewOption)
                            {
                                throw new Exception("オプションファイル不正(Code101)");
                            }

                            str = reader.GetAttribute("view");
                            try
                            {
                                graphViewOption.isTimeLine = Boolean.Parse(str);
                            }
                            catch
                            {
                                throw new Exception("オプションファイル不正(Code102)");
                            }

                            str = reader.GetAttribute("color");
                            if (!TenUtils.checkColor(str))
                            {
                                throw new Exception("オプションファイル不正(Code103)");
                            }

                            graphViewOption.timeLineColor = str;
                            continue;
                        }
                        else if (reader.LocalName.Equals("SumGraph"))
                        {
                            if (!isGraphViewOption)
                            {
                                throw new Exception("オプションファイル不正(Code111)");
                            }

                            str = reader.GetAttribute("view");
                            try
                            {
                                graphViewOption.isSumGraph = Boolean.Parse(str);
                            }
                            catch
                            {
                                throw new Exception("オプションファイル不正(Code112)");
                            }

                            str = reader.GetAttribute("color");
                            if (!TenUtils.checkColor(str))
                            {
                                throw new Exception("オプションファイル不正(Code113)");
                            }

                            graphViewOption.sumGraphColor = str;
                            continue;
                        }

                        else if (reader.LocalName.Equals("ShareWare"))
                        {
                            // A share code takes priority: when present it is analysed, and
                            // continue skips the trial attributes. If the analysis throws, both
                            // share fields are cleared. For a version 5.2 file, the check after
                            // the loop then fails, because no trial code was read either.
                            shareCode = reader.GetAttribute("code");
                            this.shareCodeAnalyze = null;

                            if (shareCode != null)
                            {
                                try
                                {
                                    shareCodeAnalyze = ShareCodeUtils.shareCodeAnalyze(shareCode);
                                }
                                catch (Exception)
                                {
                                    shareCodeAnalyze = null;
                                    shareCode = null;
                                }
                                continue;
                            }

                            trialCode = reader.GetAttribute("trialcode");

                            // For files at version 5.2 or above, a missing trial code or trial
                            // parameter rejects the file. Older files may lack them, which leaves
                            // trialCode null or trialParam at -1.
                            if (trialCode == null || trialCode.Length == 0)
                            {
                                if( FileVersion >= trialcode_version )
                                {
                                    throw new Exception("オプションファイル不正(Code121)");
                                }
                            }

                            str = reader.GetAttribute("trialparam");

                            if (str == null || str.Length == 0)
                            {
                                this.trialParam = -1;
                                if (FileVersion >= trialcode_version)
                                {
                                    throw new Exception("オプションファイル不正(Code122)");
                                }
                            }
                            else
                            {
                                try
                                {
                                    this.trialParam = int.Parse( str );
                                }
                                catch
                                {
                                    throw new Exception("オプションファイル不正(Code123)");
                                }
                                // Accepted parameters lie in 10001–65535, so 9999 or 70000 rejects
                                // the file.
                                if (this.trialParam < 10001 || this.trialParam > 65535)
                                {
                                    throw new Exception("オプションファイル不正(Code124)");
                                }
                            }

                            // CodeLogic derives the trial date only when both the code and the
                            // parameter were read. Any failure in that step rejects the file.
                            if (this.trialParam != -1 && trialCode != null)
                            {
                                try
                                {
                                    CodeLogic logic = new CodeLogic();
                                    this.trialDate = logic.getTrialDate(this.trialCode, this.trialParam);
                                }
                                catch
                                {
                                    throw new Exception("オプションファイル不正(Code125)");
                                }
                            }
                        }
                    }
                 
                    else if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        // End tags clear the section flags, so a child element that appears after
                        // its section closes is rejected.
                        if (reader.LocalName.Equals("AccountInfo"))
                        {
                            isCorrectAccount = false;
                        }
                        else if (reader.LocalName.Equals("ViewOption"))
                        {
                            isViewOption = false;
                        }
                        else if (reader.LocalName.Equals("CommentOption"))
                        {
                            isCommentOption = false;
                        }
                        else if (reader.LocalName.Equals("OverlayOption"))
                        {
                            isoverlayOption = false;
                        }
                        else if (reader.LocalName.Equals("GraphViewOption"))
                        {
                            isGraphViewOption = false;
                        }
                    }
                }
                this._isload = true;
            }
            finally
            {
                if (reader != null)
                {
                    // The reader is closed in finally so the file is released even when a check
                    // above throws. The exception itself still propagates to the caller.
                    reader.Close();
                }
            }

            // Local comment loading needs auto-save, so with auto-save off the mode is forced to
            // portal whatever the LoadComment element said.
            if (!this.commentAutoSave)
            {
                this.commentMode = LoadCommentMode.portal;
            }

            // For version 5.2 files, at least one of a successfully analysed share code or a trial
            // code must have been loaded.
            if( FileVersion >= trialcode_version )
            {
               if(this.shareCodeAnalyze == null && this.trialCode == null )
               {
                    throw new Exception("オプションファイル不正(Code131)");
               }
            }
        }

        /// <summary>
        /// オプション設定をファイルに保存する。
        /// </summary>
        public void saveToFile()
        {
            ErrorInfo.Instance.ClearError();

            // Always saves to the default startup-folder path, whatever path was given to
            // loadFromFile.
            String targetFile = TenUtils.getStartupPath() + "\\" + option_file;
            String fileType = "オプションファイル";

            // FileSave is passed as a callback that receives the target file name.
            SaveFileUtils.saveToFile(fileType , targetFile, FileSave);
        }


        public void FileSave(String stFileName)
        {

            XmlTextWriter writer = null;
            try
            {
                writer = new XmlTextWriter(stFileName, System.Text.Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                // WriteStartDocument writes the XML declaration, which is the node that
                // loadFromFile's first Read skips.
                writer.WriteStartDocument(true);

                writer.WriteStartElement("PlayerOption");
                // Always writes the current version, so a file loaded as an older version is saved
                // as 5.2. On its next load it must then meet the 5.2 trial-data rules.
                writer.WriteAttributeString("version", current_version);

                // AccountInfo
                writer.WriteStartElement("AccountInfo");
                writer.WriteStartElement("NicoNico");
                writer.WriteAttributeString("email", userId);
                // Only the protected form of the password is written: its UTF-8 bytes are
                // protected with DPAPI for the current user and then Base64-encoded. A null
                // password is saved as empty, and no plain password attribute is written.
                writer.WriteAttributeString("protectedPassword", Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(this.password ?? ""), null, DataProtectionScope.CurrentUser)));
                writer.WriteEndElement();
                writer.WriteEndElement();

                // ViewOption
                writer.WriteStartElement("ViewOption");

                // Font
                writer.WriteStartElement("Font");
                writer.WriteAttributeString("type", "small");
                writer.WriteAttributeString("name", this.smallFont);
                // Decimals are written with ToString in the current culture, which decimal.Parse
                // in loadFromFile reads back under the same culture.
                writer.WriteAttributeString("size", this.smallSize.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("Font");
                writer.WriteAttributeString("type", "normal");
                writer.WriteAttributeString("name", this.normalFont);
                writer.WriteAttributeString("size", this.normalSize.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("Font");
                writer.WriteAttributeString("type", "large");
                writer.WriteAttributeString("name", this.largeFont);
                writer.WriteAttributeString("size", this.largeSize.ToString());
                writer.WriteEndElement();

                // CommentColor
                writer.WriteStartElement("CommentColor");
                writer.WriteAttributeString("value", this.commentColor);
                writer.WriteEndElement();

                // CommentShadow
                writer.WriteStartElement("CommentShadow");
                writer.WriteAttributeString("value", this.commentShadow.ToString());
                writer.WriteEndElement();

                // CommentSpeed
                writer.WriteStartElement("CommentSpeed");
                writer.WriteAttributeString("rate", this.commentSpeed.ToString());
                writer.WriteEndElement();

                // UpDownView
                writer.WriteStartElement("UpDownViewTime");
                writer.WriteAttributeString("time", this.upDownViewTime.ToString());
                writer.WriteEndElement();

                writer.WriteEndElement(); // viewOption

                // Folder is written outside ViewOption, and the loader accepts it without any
                // enclosing section.
                writer.WriteStartElement("Folder");
                writer.WriteAttributeString("favorite", this.favoritePath);
                writer.WriteAttributeString("group", this.groupPath);
                writer.WriteEndElement();

                // NGList
                writer.WriteStartElement("NGList");
                // The loader never looks for NGList itself; it reads the entries by their own
                // element name.
                FavoriteInfo.writeNGList(writer, this.ngList);
                writer.WriteEndElement();

                // PenaltyOut
                writer.WriteStartElement("PenaltyOut");
                writer.WriteAttributeString("countFilter", this.penaltyOutOption.isCountFilter.ToString());
                if (this.penaltyOutOption.isCountFilter)
                {
                    // countLimit is written only when the count filter is on, which matches the
                    // loader.
                    writer.WriteAttributeString("countLimit", this.penaltyOutOption.countFilter.limitCount.ToString());
                }
                writer.WriteAttributeString("commandFilter", this.penaltyOutOption.isCommandFilter.ToString());
                foreach (PenaltyOut filter in this.penaltyOutOption.commandFilterList)
                {
                    writer.WriteStartElement("CommandFilter");
                    writer.WriteAttributeString("command", filter.command);
                    writer.WriteAttributeString("limitCount", filter.limitCount.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();

                // CommentOption
                writer.WriteStartElement("CommentOption");

                writer.WriteAttributeString("autoSave", this.commentAutoSave.ToString());
                writer.WriteAttributeString("autoDelete", this.commentAutoDelete.ToString());

                // Download is written only when auto-save is on and a path exists, because the
                // loader rejects a Download element with an empty path.
                if (this.commentAutoSave && commentPath != null)
                {
                    writer.WriteStartElement("Download");
                    writer.WriteAttributeString("path", this.commentPath);
                    writer.WriteEndElement();
                }
                writer.WriteStartElement("LoadComment");
                    // Only local mode writes its two intervals; portal mode writes just the mode.
                    switch(commentMode)
                    {
                        case LoadCommentMode.local:
                           writer.WriteAttributeString("mode", commentmode_local );
                           writer.WriteAttributeString("interval", loadCommentInterval.ToString());
                           writer.WriteAttributeString("recentInterval", recentLoadCommentInterval.ToString());
                           break;
                        case LoadCommentMode.portal:
                           writer.WriteAttributeString("mode", commentmode_portal );
                           break;
                    }
                writer.WriteEndElement();


                writer.WriteEndElement(); // commentOption

                writer.WriteStartElement("OverlayOption");
                writer.WriteAttributeString("use", this.overlayOption.isOverlayEnabled.ToString()); 
                // The paths and the AsciiArtView child are written only when the overlay is
                // enabled, so the settings of a disabled overlay are not kept across a save and
                // load.
                if ( this.overlayOption.isOverlayEnabled )
                {
                    writer.WriteAttributeString("overlayPath", this.overlayOption.overlayPath);
                    writer.WriteAttributeString("liveCommentPath", this.overlayOption.liveCommentPath);
                    writer.WriteStartElement("AsciiArtView");
                    writer.WriteAttributeString("sethidden", this.overlayOption.notChangeAAFlag.ToString());
                    writer.WriteAttributeString("AAChar",this.overlayOption.AAChars);
                    writer.WriteAttributeString("AACount", this.overlayOption.leastAACharCount.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();

                writer.WriteStartElement("GraphViewOption");

                writer.WriteStartElement("CommentGraph");
                writer.WriteAttributeString("color", this.graphViewOption.commentGraphColor);
                writer.WriteEndElement();

                writer.WriteStartElement("TimeLineGraph");
                writer.WriteAttributeString("view", this.graphViewOption.isTimeLine.ToString());
                writer.WriteAttributeString("color", this.graphViewOption.timeLineColor);
                writer.WriteEndElement();

                writer.WriteStartElement("SumGraph");
                writer.WriteAttributeString("view", this.graphViewOption.isSumGraph.ToString());
                writer.WriteAttributeString("color", this.graphViewOption.sumGraphColor);
                writer.WriteEndElement();

                writer.WriteEndElement();

                if ( shareCode != null)
                {
                    writer.WriteStartElement("ShareWare");
                    writer.WriteAttributeString("code", this.shareCode );
                    writer.WriteEndElement();
                }
                else
                {
                    // With neither a share code nor a trial code, a new trial is created: a
                    // parameter from CodeLogic, a date 14 days from now, and a code built from
                    // both. These are stored on this instance, so later saves reuse the same trial
                    // instead of creating another.
                    if (this.trialCode == null)
                    {
                        CodeLogic logic = new CodeLogic();
                        this.trialParam = logic.createTrialParam();
                        this.trialDate = DateTime.Now.AddDays( 14d );
                        this.trialCode = logic.trialCodePublish(trialDate, trialParam);
                    }

                    writer.WriteStartElement("ShareWare");
                    writer.WriteAttributeString("trialcode", this.trialCode );
                    writer.WriteAttributeString("trialparam", this.trialParam.ToString());
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }
            finally 
            {
                if (writer != null)
                {
                    // Flush and Close run in finally, so buffered output is written and the file
                    // released even if a write above throws.
                    writer.Flush();
                    writer.Close();
                }
            }
        }

        public bool IsOptionFileExist()
        {
            String targetFile = TenUtils.getStartupPath() + "\\" + option_file;
            return System.IO.File.Exists( targetFile );
        }

        public bool isLoadFile
        {
            get { return _isload; }
            set { this._isload = value; }
        }

        public LoadCommentMode commentMode { get; set; }

        public int loadCommentInterval { get; set; }
        public int recentLoadCommentInterval { get; set; }

        public DateTime orderStartDate { get; private set; }

        /// <summary>
        /// 現在のコメント文字色の設定をColorオブジェクトで返す。
        /// </summary>
        /// <returns>Colorオブジェクト</returns>
        public Color getOptionFontColor()
        {
            Color optionFontColor = Color.White;

            // A colour name that is not listed, or null, keeps the White default; for example,
            // "gray" returns White.
            switch (commentColor )
            {
                case "white":
                    optionFontColor = Color.White;
                    break;
                case "red":
                    optionFontColor = Color.Red;
                    break;
                case "pink":
                    optionFontColor = Color.Pink;
                    break;
                case "orange":
                    optionFontColor = Color.Orange;
                    break;
                case "yellow":
                    optionFontColor = Color.Yellow;
                    break;
                case "green":
                    optionFontColor = Color.Green;
                    break;
                case "cyan":
                    optionFontColor = Color.Cyan;
                    break;
                case "blue":
                    optionFontColor = Color.Blue;
                    break;
                case "purple":
                    optionFontColor = Color.Purple;
                    break;
                case "black":
                    optionFontColor = Color.Black;
                    break;
            }

            return optionFontColor;
        }
    }

    /// <summary>
    /// オーバーレイの設定を管理する。
    /// </summary>
    public class OverlayOption
    {
        // オーバーレイ機能を利用するかどうか
        public bool isOverlayEnabled { get; set; }

        // コメント保存先のパス
        public string overlayPath { get; set; }

        /// <summary>
        /// The live-comment directory is required and existence-checked only when the overlay is
        /// enabled.
        /// </summary>
        public string liveCommentPath { get; set; }

        public bool notChangeAAFlag { get; set; }

        public string AAChars { get; set; }

        /// <summary>
        /// Loaded values must lie in 10–100, and the constructor default of 10 is the lowest
        /// accepted value.
        /// </summary>
        public int leastAACharCount { get; set; }

        public OverlayOption()
        {
            this.isOverlayEnabled = false;
            this.overlayPath = "";
            this.liveCommentPath = "";
            this.notChangeAAFlag = false;
            this.AAChars = "";
            leastAACharCount = 10;
        }
    }

    /// <summary>
    /// グラフ表示の設定を管理する。
    /// </summary>
    public class GraphViewOption
    {
        /// <summary>
        /// These defaults are applied by the constructor.
        /// </summary>
        public const string defaultCommentGraphColor = "blue";
        public const string defaultTimeLineColor = "red";
        public const string defaultSumGraphColor = "green";

        public const bool defaultIsTimeLine = true;
        public const bool defaultIsSumGraph = false;

        public string commentGraphColor { get; set; }

        public bool isTimeLine { get; set; }
        public string timeLineColor { get; set; }

        public bool isSumGraph { get; set; }
        public string sumGraphColor { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy. Because every property is a string or a bool,
        /// changing the copy's settings does not affect the original.
        /// </summary>
        public GraphViewOption clone()
        {
            return (GraphViewOption)MemberwiseClone();
        }

        public GraphViewOption()
        {
            this.commentGraphColor = defaultCommentGraphColor;
            this.isTimeLine = defaultIsTimeLine;
            this.timeLineColor = defaultTimeLineColor;
            this.isSumGraph = defaultIsSumGraph;
            this.sumGraphColor = defaultSumGraphColor;
        }

    }

}
