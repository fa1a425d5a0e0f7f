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
            string file = Path.Combine(repositoryRoot(), "examples/data/history/dalvodex_history.xml");
            RealiveHistoryList2 history = loadHistory(file);
            Assert.Equal(3.5M, history.FileVersion);
            Assert.Equal(new[] { "H2CH", "HTWITTER", "HNICOJK" }, history.historyList.Select(h => h.historyId));
            Assert.Equal(LiveMediaEnum.twitter, history["HTWITTER"].realiveInfo.liveMedia.media);

            string newFormat = Path.GetTempFileName();
            File.WriteAllText(newFormat, File.ReadAllText(file).Replace("version=\"3.5\"", "version=\"4\""));
            Assert.ThrowsAny<Exception>(() => loadHistory(newFormat));
        }

        [Theory]
        [InlineData("H2CH", null, "2chの書き込み:300,2chの二つ目:800")]
        [InlineData("H2CH", "二つ目", "2chの書き込み:300")]
        [InlineData("HTWITTER", null, "Twitterのつぶやき #sample:500")]
        [InlineData("HNICOJK", null, "ニコニコ実況のコメント:700")]
        public void realivePortalTurnsRecordedPostsIntoTimedComments(string historyId, string ngWord, string expected)
        {
            RealiveHistory entry = loadHistory(Path.Combine(repositoryRoot(), "examples/data/history/dalvodex_history.xml"))[historyId];
            if (historyId == "HTWITTER")
            {
                // 例のTwitterデータは日本時間で書かれている：この環境の時刻帯で同じ時刻を書き直す
                string json = Path.GetTempFileName();
                File.WriteAllText(json, File.ReadAllText(entry.fileList[0]).Replace("Sat Jan 01 00:00:05 +0900 2011",
                    new DateTime(2011, 1, 1, 0, 0, 5, DateTimeKind.Local).ToUniversalTime().ToString("ddd MMM dd HH:mm:ss +0000 yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                entry.fileList[0] = json;
            }
            if (ngWord != null)
            {
                entry.ngList.Add(new NGInfo { ngType = NGInfoType.comment, text = ngWord });
            }
            Form parent = new Form();
            nicoComment.graphics = null;
            RealivePortal portal = new RealivePortal(new OptionInfo(), new NGCommentList(), parent);
            portal.commentColor = "white";

            portal.loadLocalComment(new CommentUrlInfo { commentMediaType = CommentMediaType.realiveHistory, realiveHistory = entry }, null, 1000);

            Assert.Equal(expected, string.Join(",", Enumerable.Range(0, portal.Count).Select(i => portal.nicocomment(i).text.Trim() + ":" + portal.nicocomment(i).vpos)));
            Assert.Equal(-97, portal.PostComment("", "x", 0));
            parent.Dispose();
        }

        [Fact]
        public void playerLoadsHistoryOnlyWithOverlayEnabledAndTrial()
        {
            OptionInfo option = new OptionInfo();
            option.overlayOption.isOverlayEnabled = true;
            option.overlayOption.overlayPath = Path.Combine(repositoryRoot(), "examples/data/history");
            string dir = PlayerTests.tempDir();
            string favorite = PlayerTests.writeFavorite(dir, "");
            Func<RealiveHistoryList> start = () =>
            {
                PlayerTests.startPlayer(PlayerMode.FAVORITE, favorite, "TCF1", 0, option).Close();
                return MediaPlayerControl.getInstance().realiveHistoryList;
            };

            Assert.Null(start());
            option.FileSave(Path.Combine(dir, "playeroption.xml"));
            Assert.Equal(3, start().historyList.Count);
            option.overlayOption.isOverlayEnabled = false;
            Assert.Null(start());
        }
    }
}
