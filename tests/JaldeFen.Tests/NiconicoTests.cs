using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using DalvoDex.player;
using DalvoDex.player.core;
using DalvoDex.player.data;
using Xunit;

namespace JaldeFen.Tests
{
    // stubs/server の代替サーバを、データフォルダの複製で起動し、プログラムのプロキシにする
    public class StandInServer : IDisposable
    {
        public string data { get; private set; }
        private Process process;

        public StandInServer()
        {
            string root = HistoryTests.repositoryRoot();
            data = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // The destination does not exist yet, so cp -r creates it as the copy; waiting ensures
            // the server never starts on a half-copied folder.
            Process.Start("cp", "-r \"" + Path.Combine(root, "stubs/server/data") + "\" \"" + data + "\"").WaitForExit();
            string certdir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".jaldefen-standin");
            // Port 0 lets the script pick a free port; stdout is redirected so the chosen port can
            // be read back below.
            process = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(root, "stubs/server/standin.py") + "\" --port 0 --data \"" + data + "\" --certdir \"" + certdir + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // Blocks until the script prints its first line and takes its last space-separated
            // token as the port; a line without a numeric last token makes int.Parse throw and the
            // fixture fails.
            int port = int.Parse(process.StandardOutput.ReadLine().Split(' ').Last());
            Process.Start(new ProcessStartInfo("cert-sync", "--user \"" + Path.Combine(certdir, "cert.pem") + "\"") { UseShellExecute = false, RedirectStandardOutput = true }).WaitForExit();
            // DefaultWebProxy is process-wide, so every later WebRequest in the test run, in any
            // class, goes through this server.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
            MoviePortal.init(new IniFileInfo().regExpIniInfo);
        }

        public void Dispose()
        {
            // Only the server process is stopped; the temporary data copy is left on disk.
            process.Kill();
        }
    }

    public class NiconicoTests : IClassFixture<StandInServer>
    {
        const string URL = "http://www.nicovideo.jp/watch/sm9";
        private StandInServer server;

        public NiconicoTests(StandInServer server)
        {
            this.server = server;
        }

        static OptionInfo account(string password)
        {
            OptionInfo option = new OptionInfo();
            option.userId = "user@example.jp";
            option.password = password;
            return option;
        }

        /// <summary>
        /// Clears the shared drawing Graphics before creating a portal, asserts that login
        /// succeeds, and only then loads up to 1000 comments from the same URL.
        /// </summary>
        static MoviePortal load(string url, OptionInfo option, Form parent)
        {
            nicoComment.graphics = null;
            MoviePortal portal = MoviePortal.createMoviePortalObject(url, option, new NGCommentList(), parent);
            portal.commentColor = "white";
            Assert.True(portal.login(url));
            portal.loadLocalComment(new CommentUrlInfo { commentMediaType = CommentMediaType.commentUrl, commentUrl = url }, null, 1000);
            return portal;
        }

        [Fact]
        public void niconicoLoadsRefreshesAndPostsThroughStandIn()
        {
            Form parent = new Form();
            // Reading Handle forces the form's window handle to be created before the form is
            // handed to the portals as their parent.
            IntPtr handle = parent.Handle;
            MoviePortal portal = load(URL, account("secret"), parent);
            Assert.Equal(new[] { "最初のコメント", "赤い弾幕", "上に固定" }, Enumerable.Range(0, portal.Count).Select(i => portal.nicocomment(i).text));
            Assert.Equal(1200, portal.playCount);
            Assert.Equal(34, portal.myListCount);
            Assert.Contains("陰陽師", portal.tags);

            // A return of 0 is treated as a successful post; the text must then appear in the
            // thread file inside the fixture's data copy.
            Assert.Equal(0, portal.PostComment("red", "投稿したコメント", 500));
            Assert.Contains("投稿したコメント", File.ReadAllText(Path.Combine(server.data, "niconico/threads/1173108780.json")));
            // After update, updateList must hold only the comment posted above, not the three
            // loaded earlier.
            portal.update();
            Assert.Equal(new[] { "投稿したコメント" }, portal.updateList.Select(c => c.text));

            // チャンネル動画のスレッドはview_counterなしで返る
            MoviePortal channel = load("http://www.nicovideo.jp/watch/1300000200", account("secret"), parent);
            Assert.Equal(new[] { "チャンネルのコメント" }, Enumerable.Range(0, channel.Count).Select(i => channel.nicocomment(i).text));
            // No assertion: the update must simply complete for a thread returned without a view
            // counter.
            channel.update();

            MoviePortal dvd = load("http://dvd.nicovideo.jp/watch/dv100", account("secret"), parent);
            Assert.Equal(new[] { "DVDのコメント", "青いコメント" }, Enumerable.Range(0, dvd.Count).Select(i => dvd.nicocomment(i).text));
            parent.Dispose();
        }

        [Fact]
        public void playerReportsLoginFailureAndLoadsWithRightPassword()
        {
            // Builds a favorite whose comment source is the watch URL rather than a local file,
            // with a 5-second WAV as the media.
            string dir = PlayerTests.tempDir();
            string favorite = Path.Combine(dir, "favorite.xml");
            File.WriteAllText(favorite,
                "<bookmarklist version=\"5.2\"><bookmark id=\"TCF1\" type=\"0\" name=\"nico\" filename=\"" + PlayerTests.writeWav(dir, 5) +
                "\" color=\"white\" shadow=\"False\"><comment type=\"url\" commenturl=\"" + URL + "\" commentcount=\"1000\" /></bookmark></bookmarklist>");

            MediaPlayerForm form = null;
            // The login failure must produce exactly one message box with this text; form is
            // assigned inside the lambda so it can still be closed afterwards.
            Assert.Equal(new[] { "コメントの取得に失敗しました。（原因：" + URL + "へのログインに失敗しました。）" },
                         PlayerTests.answer(() => form = PlayerTests.startPlayer(PlayerMode.FAVORITE, favorite, "TCF1", 0, account("wrong"))));
            form.Close();

            form = PlayerTests.startPlayer(PlayerMode.FAVORITE, favorite, "TCF1", 0, account("secret"));
            try
            {
                Assert.Equal("最初のコメント", PlayerTests.field<ListView>(form, "ListViewComment").Items[0].SubItems[1].Text);
                Assert.Equal("1200", PlayerTests.field<Label>(form, "lblPlayCount").Text);
            }
            finally
            {
                form.Close();
            }
        }
    }
}
