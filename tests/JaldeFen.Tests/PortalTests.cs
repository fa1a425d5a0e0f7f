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
            return Enumerable.Range(0, portal.Count).Select(i => portal.nicocomment(i).text.Trim()).ToArray();
        }

        static MoviePortal load(string url, Form parent)
        {
            nicoComment.graphics = null;
            MoviePortal portal = MoviePortal.createMoviePortalObject(url, new OptionInfo(), new NGCommentList(), parent);
            portal.commentColor = "white";
            portal.login(url);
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
            Assert.Equal(expected.Split(','), texts(portal).OrderBy(t => t));
            Assert.NotEmpty(portal.tags);

            Assert.Equal(0, portal.PostComment("red", "サイトへの投稿", 500));
            Assert.Contains("サイトへの投稿", File.ReadAllText(Path.Combine(server.data, stored)));
            Assert.Contains("サイトへの投稿", texts(load(url, parent)));
            parent.Dispose();
        }

        [Fact]
        public void complexPortalCombinesSourcesCollectsErrorsAndRoutesPosts()
        {
            string local = Path.GetTempFileName();
            File.WriteAllText(local, "<packet><chat no=\"1\" vpos=\"100\" date=\"1293840000\" user_id=\"l\">ローカル</chat></packet>");
            CommentUrlInfo nico = new CommentUrlInfo { commentMediaType = CommentMediaType.commentUrl, commentUrl = "http://www.nicovideo.jp/watch/sm9", isPostCommentRange = true };
            nico.postCommentRange.startTime = 0;
            nico.postCommentRange.endTime = 5;
            List<CommentUrlInfo> urls = new List<CommentUrlInfo> {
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
            portal.login(urls);

            portal.loadLocalComment(urls, null, 1000);

            string[] all = texts(portal);
            Assert.Contains("最初のコメント", all);
            Assert.Contains("SayMoveの一つ目", all);
            Assert.Contains("ローカル", all);
            Assert.Single(portal.errorList);
            Assert.Contains("momovideo.net", portal.errorList[0]);

            Assert.Equal("http://www.nicovideo.jp/watch/sm9", portal.getPostPortalInfo(3).commentUrlInfo.commentUrl);
            Assert.Equal(0, portal.PostComment("", "範囲外の投稿", 800));
            Assert.Contains("範囲外の投稿", File.ReadAllText(Path.Combine(server.data, "saymove/comments/12345.json")));
            Assert.DoesNotContain("範囲外の投稿", File.ReadAllText(Path.Combine(server.data, "niconico/threads/1173108780.json")));
            parent.Dispose();
        }
    }
}
