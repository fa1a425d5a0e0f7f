/*
 * Tests reading, converting and saving realive history lists. The data is the repository's example
 * history, or temporary copies of it altered by string replacement. loadHistory uses the newer
 * reader and falls back to the older one based on the file version. loadRealive feeds one history
 * entry into a RealivePortal as a local comment source, and timedTexts flattens the resulting
 * comments into "text:vpos" pairs. The last test checks that the player's history list appears
 * only while overlay is enabled and after the option has been saved to a file.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DalvoDex.overlay.data;
using DalvoDex.player;
using DalvoDex.player.core;
using DalvoDex.player.data;
using Xunit;

namespace JaldeFen.Tests
{
    public class HistoryTests
    {
        // 実況履歴の例（examples/data/history）はリポジトリのルートからの相対パスでデータファイルを指す
        internal static string repositoryRoot()
        {
            // Walks up parent directories from the test base directory until one contains an
            // examples folder. If no ancestor has one, GetDirectoryName eventually yields null and
            // Path.Combine throws.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "examples")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            Directory.SetCurrentDirectory(dir);
            return dir;
        }

        static RealiveHistoryList2 loadHistory(string file)
        {
            RealiveHistoryList2 history = new RealiveHistoryList2(new OptionInfo());
            // Reads with loadFromFile4 first. If the version it finds is older than
            // newformat_version, the file is read again with the older loadFromFile, so the 3.5
            // example goes through both readers.
            history.loadFromFile4(file);
            if (history.FileVersion < RealiveHistoryList2.newformat_version)
            {
                history.loadFromFile(file);
            }
            return history;
        }

        [Fact]
        public void historyListLoadsVersion35AndRefusesNewFormat()
        {
            string file = exampleHistory();
            RealiveHistoryList2 history = loadHistory(file);
            Assert.Equal(3.5M, history.FileVersion);
            Assert.Equal(new[] { "H2CH", "HTWITTER", "HNICOJK" }, history.historyList.Select(h => h.historyId));
            Assert.Equal(LiveMediaEnum.twitter, history["HTWITTER"].realiveInfo.liveMedia.media);

            string newFormat = Path.GetTempFileName();
            // The same content with version 4 is expected to make loading throw.
            File.WriteAllText(newFormat, File.ReadAllText(file).Replace("version=\"3.5\"", "version=\"4\""));
            Assert.ThrowsAny<Exception>(() => loadHistory(newFormat));
        }

        internal static string exampleHistory()
        {
            return Path.Combine(repositoryRoot(), "examples/data/history/dalvodex_history.xml");
        }

        static RealivePortal loadRealive(RealiveHistory entry)
        {
            nicoComment.graphics = null;
            RealivePortal portal = new RealivePortal(new OptionInfo(), new NGCommentList(), new Form());
            portal.commentColor = "white";
            portal.loadLocalComment(new CommentUrlInfo { commentMediaType = CommentMediaType.realiveHistory, realiveHistory = entry }, null, 1000);
            return portal;
        }

        // コメントを「本文:vpos」で並べる
        static string timedTexts(MoviePortal portal)
        {
            return string.Join(",", Enumerable.Range(0, portal.Count).Select(i => portal.nicocomment(i).text.Trim() + ":" + portal.nicocomment(i).vpos));
        }

        /// <summary>
        /// The NG word "二つ目" hides only the second 2ch post. The command rule "^184$" is checked
        /// here to leave the Nico Jikkyo comment visible, so its expected output matches the row
        /// without NG.
        /// </summary>
        [Theory]
        [InlineData("H2CH", null, NGInfoType.comment, false, "2chの書き込み:300,2chの二つ目:800")]
        [InlineData("H2CH", "二つ目", NGInfoType.comment, false, "2chの書き込み:300")]
        [InlineData("HTWITTER", null, NGInfoType.comment, false, "Twitterのつぶやき #sample:500")]
        [InlineData("HNICOJK", null, NGInfoType.comment, false, "ニコニコ実況のコメント:700")]
        [InlineData("HNICOJK", "^184$", NGInfoType.command, true, "ニコニコ実況のコメント:700")]
        public void realivePortalTurnsRecordedPostsIntoTimedComments(string historyId, string ngWord, NGInfoType ngType, bool regExp, string expected)
        {
            RealiveHistory entry = loadHistory(exampleHistory())[historyId];
            if (historyId == "HTWITTER")
            {
                // 例のTwitterデータは日本時間で書かれている：この環境の時刻帯で同じ時刻を書き直す
                string json = Path.GetTempFileName();
                // Rewrites the post time as the UTC form of the same local clock time, in
                // Twitter's date layout with +0000. This keeps the expected vpos of 500
                // independent of the machine's time zone.
                File.WriteAllText(json, File.ReadAllText(entry.fileList[0]).Replace("Sat Jan 01 00:00:05 +0900 2011",
                    new DateTime(2011, 1, 1, 0, 0, 5, DateTimeKind.Local).ToUniversalTime().ToString("ddd MMM dd HH:mm:ss +0000 yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                entry.fileList[0] = json;
            }
            if (ngWord != null)
            {
                entry.ngList.Add(new NGInfo { ngType = ngType, text = ngWord, isRegExp = regExp });
            }
            RealivePortal portal = loadRealive(entry);
            Assert.Equal(expected, timedTexts(portal));
            // Posting into a portal built from a history entry is expected to return -97.
            Assert.Equal(-97, portal.PostComment("", "x", 0));
        }

        [Fact]
        public void twoChHistoryReadsDatesWithoutWeekdayAndStripsEachLink()
        {
            RealiveHistory entry = loadHistory(exampleHistory())["H2CH"];
            entry.fileList[0] = Path.GetTempFileName();
            // The first line has a date without a weekday. The second line has two anchors, which
            // must collapse to their link text. The posts are two seconds apart and come out 200
            // vpos apart (400 and 600).
            File.WriteAllText(entry.fileList[0],
                "名無しさん<><>2011/01/01 00:00:04.00 ID:abc123<> 曜日なし <>スレ\n" +
                "名無しさん<><>2011/01/01(土) 00:00:06.00 ID:def456<> <a href=\"http://a.example/\" target=\"_blank\">http://a.example/</a> と " +
                "<a href=\"http://b.example/\" target=\"_blank\">http://b.example/</a> <>\n", System.Text.Encoding.UTF8);

            Assert.Equal("曜日なし:400,http://a.example/ と http://b.example/:600", timedTexts(loadRealive(entry)));
        }

        [Fact]
        public void historySavedAndReloadedKeepsItsSettings()
        {
            // version1のファイル（バージョンなし、dalvodexにIDなし）、ラジオのニコニコ実況
            string file = Path.GetTempFileName();
            // The three replacements drop the version attribute, remove the id from the H2CH
            // entry, and turn the tv entry into radio with a radikoId. This makes the old reader
            // handle a version-less file.
            File.WriteAllText(file, File.ReadAllText(exampleHistory()).Replace(" version=\"3.5\"", "")
                .Replace("<dalvodex id=\"H2CH\"", "<dalvodex").Replace("type=\"tv\"", "type=\"radio\" radikoId=\"TBS\""));
            RealiveHistoryList history = new RealiveHistoryList(new OptionInfo());
            history.loadFromFile(file);
            // Replaces every entry with its clone before editing, so the saved file comes from the
            // cloned data.
            for (int i = 0; i < history.historyList.Count; i++)
            {
                history.historyList[i] = history.historyList[i].clone();
            }
            history["HTWITTER"].realiveInfo.realiveType = RealiveType.tcnote;
            history["HTWITTER"].realiveInfo.tcNoteId = "NOTE1";
            history["HNICOJK"].realiveInfo.appInfo.isEndDate = true;
            history["HNICOJK"].realiveInfo.appInfo.endDate = new DateTime(2011, 1, 2, 3, 4, 5);
            history.saveToFile(file);

            RealiveHistoryList reloaded = new RealiveHistoryList(new OptionInfo());
            reloaded.loadFromFile(file);
            // The id removed from the file comes back as H2CH after saving and reloading.
            Assert.Equal("H2CH", reloaded["H2CH"].realiveInfo.Id);
            Assert.Equal("NOTE1", reloaded["HTWITTER"].realiveInfo.tcNoteId);
            Assert.Equal(new DateTime(2011, 1, 2, 3, 4, 5), reloaded["HNICOJK"].realiveInfo.appInfo.endDate);
            // A radio entry's channelListInfo is a NicoRadioChannelListInfo, which carries the
            // radikoId that was written in.
            Assert.Equal("TBS", ((DalvoDex.overlay.NicoLiveAPI.NicoRadioChannelListInfo)reloaded["HNICOJK"].realiveInfo.liveMedia.channelListInfo).radikoId);
        }

        [Fact]
        public void playerLoadsHistoryOnlyWithOverlayEnabledAndTrial()
        {
            OptionInfo option = new OptionInfo();
            option.overlayOption.isOverlayEnabled = true;
            option.overlayOption.overlayPath = Path.Combine(repositoryRoot(), "examples/data/history");
            string dir = PlayerTests.tempDir();
            string favorite = PlayerTests.writeFavorite(dir, "");
            // Starts and immediately closes a player, then reads the history list from the
            // MediaPlayerControl singleton.
            Func<RealiveHistoryList> start = () =>
            {
                PlayerTests.startPlayer(PlayerMode.FAVORITE, favorite, "TCF1", 0, option).Close();
                return MediaPlayerControl.getInstance().realiveHistoryList;
            };

            // Expects null before the option is saved, three entries after saving, and null again
            // once overlay is switched off.
            Assert.Null(start());
            option.FileSave(Path.Combine(dir, "playeroption.xml"));
            Assert.Equal(3, start().historyList.Count);
            option.overlayOption.isOverlayEnabled = false;
            Assert.Null(start());
        }
    }
}
