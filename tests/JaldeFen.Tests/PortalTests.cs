using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DalvoDex.player.core;
using DalvoDex.player.data;
using Xunit;

namespace JaldeFen.Tests
{
    public class PortalTests : IClassFixture<StandInServer>
    {
        private StandInServer server;

        public PortalTests(StandInServer server)
        {
            this.server = server;
        }

        static string[] texts(MoviePortal portal)
        {
            // Texts are trimmed because some formats pad them with spaces.
            return Enumerable.Range(0, portal.Count).Select(i => portal.nicocomment(i).text.Trim()).ToArray();
        }

        static MoviePortal load(string url, Form parent)
        {
            nicoComment.graphics = null;
            MoviePortal portal = MoviePortal.createMoviePortalObject(url, new OptionInfo(), new NGCommentList(), parent);
            portal.commentColor = "white";
            portal.login(url);
            // Login is not asserted here, unlike NiconicoTests.load, since these sites are loaded
            // with an empty OptionInfo.
            portal.loadLocalComment(new CommentUrlInfo { commentMediaType = CommentMediaType.commentUrl, commentUrl = url }, null, 1000);
            return portal;
        }

        [Theory]
        [InlineData("http://momovideo.net/mediaview/playback/123", "momo/comments/123.json", "ももの一つ目,ももの二つ目")]
        [InlineData("http://say-move.org/comeplay.php?comeid=12345", "saymove/comments/12345.json", "SayMoveの一つ目,SayMoveの二つ目")]
        [InlineData("http://himado.in/555", "himawari/comments/555.json", "ひまわりの一つ目,ひまわりの二つ目")]
        public void siteLoadsAndStoresPosts(string url, string stored, string expected)
        {
            Form parent = new Form();
            IntPtr handle = parent.Handle;
            MoviePortal portal = load(url, parent);
            // Only the actual texts are sorted, so each expected list must already be written in
            // sorted order.
            Assert.Equal(expected.Split(','), texts(portal).OrderBy(t => t));
            Assert.NotEmpty(portal.tags);

            Assert.Equal(0, portal.PostComment("red", "サイトへの投稿", 500));
            Assert.Contains("サイトへの投稿", File.ReadAllText(Path.Combine(server.data, stored)));
            // A fresh portal loading the same URL must now return the post, so the server serves
            // stored posts back.
            Assert.Contains("サイトへの投稿", texts(load(url, parent)));
            parent.Dispose();
        }

        [Fact]
        public void complexPortalCombinesSourcesCollectsErrorsAndRoutesPosts()
        {
            string local = Path.GetTempFileName();
            File.WriteAllText(local, "<packet><chat no=\"1\" vpos=\"100\" date=\"1293840000\" user_id=\"l\">ローカル</chat></packet>");
            // Restricts this source's posting range to the start and end times 0 and 5.
            CommentUrlInfo nico = new CommentUrlInfo { commentMediaType = CommentMediaType.commentUrl, commentUrl = "http://www.nicovideo.jp/watch/sm9", isPostCommentRange = true };
            nico.postCommentRange.startTime = 0;
            nico.postCommentRange.endTime = 5;
            List<CommentUrlInfo> urls = new List<CommentUrlInfo> {
                new CommentUrlInfo { commentMediaType = CommentMediaType.commentUrl, commentUrl = "http://example.com/unknown" },
                nico,
                new CommentUrlInfo { commentMediaType = CommentMediaType.commentUrl, commentUrl = "http://say-move.org/comeplay.php?comeid=12345" },
                new CommentUrlInfo { commentMediaType = CommentMediaType.commentUrl, commentUrl = "http://momovideo.net/mediaview/playback/999" },
                new CommentUrlInfo { commentMediaType = CommentMediaType.localFile, commentFileType = CommentFileType.nico, commentFilePath = local }
            };
            OptionInfo option = new OptionInfo();
            option.userId = "user@example.jp";
            option.password = "secret";
            Form parent = new Form();
            IntPtr handle = parent.Handle;
            nicoComment.graphics = null;
            ComplexPortal portal = new ComplexPortal(option, new NGCommentList(), parent);
            portal.commentColor = "white";
            // Logging in over the whole list is what records the failures checked below.
            portal.login(urls);

            portal.loadLocalComment(urls, null, 1000);

            string[] all = texts(portal);
            Assert.Contains("最初のコメント", all);
            Assert.Contains("SayMoveの一つ目", all);
            Assert.Contains("ローカル", all);
            // Errors follow the URL list order: the unknown URL first, then the failing second
            // site entry.
            Assert.Equal(2, portal.errorList.Count);
            Assert.Contains("example.com", portal.errorList[0]);
            Assert.Contains("momovideo.net", portal.errorList[1]);

            Assert.Equal("http://www.nicovideo.jp/watch/sm9", portal.getPostPortalInfo(3).commentUrlInfo.commentUrl);
            // This post falls outside the ranged source, so it must land in the other site's
            // thread and not in the ranged one.
            Assert.Equal(0, portal.PostComment("", "範囲外の投稿", 800));
            Assert.Contains("範囲外の投稿", File.ReadAllText(Path.Combine(server.data, "saymove/comments/12345.json")));
            Assert.DoesNotContain("範囲外の投稿", File.ReadAllText(Path.Combine(server.data, "niconico/threads/1173108780.json")));

            // どれにもログインできなかった場合もエラーを集める
            ComplexPortal none = new ComplexPortal(option, new NGCommentList(), parent);
            // A list holding only the unknown URL still yields exactly one error.
            none.login(urls.GetRange(0, 1));
            Assert.Single(none.errorList);
            parent.Dispose();
        }

        // ローカルモード：保存済みのコメントファイル（全体1つと、取得するたびに増える更新2つ）を読み、
        // IDが前方一致する別の動画のファイルは読まない
        [Theory]
        [InlineData("http://say-move.org/comeplay.php?comeid=12345", "saymove_12345", "saymove_123456", "xml", "<packet><thread last_res=\"1\"/>{0}</packet>",
                    "<chat no=\"{0}\" vpos=\"{0}00\" date=\"1293840000\" user_id=\"u{0}\">{1}</chat>")]
        [InlineData("http://himado.in/555", "himado_555", "himado_5559", "xml", "<packet><base d=\"1000\" />\n{0}",
                    "<c p=\"{0}0,1,0,{0},0,0,''\">{1}</c>\n<d n=\"{0}\" u=\"u{0}\" />\n")]
        [InlineData("http://momovideo.net/mediaview/playback/123", "momo_123", "momo_1234", "dat", "{0}", "u{0}<>1293840000<>{0}<> {1} <>white\n<>\n")]
        public void localModeReadsOnlyThisVideosSavedFiles(string url, string key, string otherKey, string ext, string file, string comment)
        {
            string dir = PlayerTests.tempDir();
            string date = DateTime.Now.ToString("yyyyMMddHHmm");
            // Formats each comment with its 1-based number and text, joins them, and wraps them in
            // the format's file template.
            Action<string, string[]> save = (name, comments) => File.WriteAllText(Path.Combine(dir, name + "." + ext),
                string.Format(file, string.Concat(comments.Select((text, i) => string.Format(comment, i + 1, text)))));
            save(key + "_" + date + "00", new[] { "保存" });
            // Update files repeat earlier comments, yet exactly three texts are expected, so the
            // same comments across files are counted once.
            save(key + "_update_" + date + "01", new[] { "保存", "更新一" });
            save(key + "_update_" + date + "02", new[] { "保存", "更新一", "更新二" });
            // Its key starts with this video's key, but its content must never be loaded.
            save(otherKey + "_" + date + "00", new[] { "別の動画" });
            OptionInfo option = new OptionInfo { commentMode = LoadCommentMode.local, commentPath = dir, recentLoadCommentInterval = 0 };
            Form parent = new Form();
            IntPtr handle = parent.Handle;
            nicoComment.graphics = null;
            MoviePortal portal = MoviePortal.createMoviePortalObject(url, option, new NGCommentList(), parent);
            portal.commentColor = "white";
            portal.login(url);
            CommentUrlInfo urlInfo = new CommentUrlInfo { commentMediaType = CommentMediaType.commentUrl, commentUrl = url };

            portal.loadLocalComment(urlInfo, null, 1000);
            Assert.Equal(new[] { "保存", "更新一", "更新二" }, texts(portal).OrderBy(t => t));
            // No assertion: fetching new comments in local mode must just complete.
            portal.getNewComment(100);

            // 自動削除は同じ動画の古いファイルだけを消す
            option.commentAutoSave = option.commentAutoDelete = true;
            portal.loadComment(urlInfo, 1000);
            // With auto-save and auto-delete on, reloading must leave the other video's file in
            // place.
            Assert.True(File.Exists(Path.Combine(dir, otherKey + "_" + date + "00." + ext)));
            parent.Dispose();
        }
    }
}
