/*
 * Tests the 2ch client and the logger it writes to. The first test walks the whole flow: list
 * categories and boards, filter threads, read a thread twice to show that only new posts are
 * returned, then post from a thread and from a bare thread URL. Posting stores cookies in a
 * temporary file. ListLogger records each written line and throws on the content "unwritable".
 * This lets the second test show which lines are written, in what order, and that a failed write
 * does not stop the lines after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quarivex.lib.lib2ch;
using Quarivex.lib.log;
using Xunit;

namespace JaldeFen.Tests
{
    public class Lib2chTests : IClassFixture<StandInServer>
    {
        // 書き出した行を順に持つロガー（2chクライアントの呼び出し側と同じくLoggerを継承する）
        class ListLogger : Logger
        {
            public List<string> lines = new List<string>();
            public bool closed;

            public override void logWrite(LoggerInfo loggerInfo)
            {
                // Makes one write fail so the test can check that later queued lines are still
                // written.
                if (loggerInfo.content == "unwritable")
                {
                    throw new System.IO.IOException();
                }
                lines.Add(loggerInfo.level + ":" + loggerInfo.content);
            }

            public override void close()
            {
                closed = true;
            }
        }

        /// <summary>
        /// Takes the fixture only so that xUnit creates the StandInServer before these tests run.
        /// Nothing from it is kept.
        /// </summary>
        public Lib2chTests(StandInServer server)
        {
        }

        [Fact]
        public void listsBoardsAndThreadsReadsIncrementallyAndPostsWithConfirmation()
        {
            List<Board2chInfo> categories = new Lib2ch().getBoardInfoList();
            Assert.Equal(new[] { "実況ch", "ニュース" }, categories.Select(c => c.categoryName));
            Board2chInfo board = categories[0].boardList[0];
            Assert.Equal("http://hayabusa.2ch.net/livejupiter/", board.boardUrl);

            List<ThreadListInfo> threads = board.getThreadList();
            Assert.Equal(new[] { "サンプル実況スレ ", "雑談スレ " }, threads.Select(t => t.threadTitle));
            Assert.Equal(2, threads[0].count);
            // A new Board2chInfo with the regex "^雑" (regex flag true) keeps only the thread whose
            // title starts with that text.
            Assert.Equal(new[] { "雑談スレ " }, new Board2chInfo(board.boardName, board.boardUrl).getThreadList("^雑", true).Select(t => t.threadTitle));

            ListLogger logger = new ListLogger();
            LogFactory.addLog("2ch", logger);
            logger.start();
            ThreadInfo thread = new ThreadInfo(threads[0]);
            thread.logger = LogFactory.getLog("2ch");
            List<ArticleInfo> articles = thread.getArticleInfoList();
            Assert.Equal(new[] { " 一つ目の書き込み ", " 二つ目の書き込み " }, articles.Select(a => a.contents));
            Assert.Equal("abc123", articles[0].id);
            // A second read returns nothing, because only posts added since the previous read are
            // returned.
            Assert.Empty(thread.getArticleInfoList());

            // Uses a unique cookie file under the temporary folder so that runs do not share
            // cookies.
            string cookieFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + Cookie2chList.COOKIE_FILE);
            Cookie2chList.getInstance().FileName = cookieFile;
            Form parent = new Form();
            Assert.Equal(HttpUtils.WRITE_OK, thread.write(parent, "", "sage", "テストの書き込み", 1293840000));
            // After the write, the next read holds just the new post, numbered 3 after the two
            // earlier ones.
            ArticleInfo posted = thread.getArticleInfoList().Single();
            Assert.Equal(" テストの書き込み ", posted.contents);
            Assert.Equal(3, posted.no);
            Assert.Contains("HAP", System.IO.File.ReadAllText(cookieFile));
            ThreadInfo byUrl = new ThreadInfo("", "http://hayabusa.2ch.net/test/read.cgi/livejupiter/1293840000/");
            Assert.Equal(HttpUtils.WRITE_OK, byUrl.write(parent, "", "", "URLからの書き込み", 1293840001));
            // Ending the logger closes it. The collected lines include the thread content logged
            // while reading.
            logger.end();
            Assert.True(logger.closed);
            Assert.Contains(logger.lines, line => line.Contains("一つ目の書き込み"));
            parent.Dispose();
        }

        [Fact]
        public void loggerWritesQueuedLinesInOrderOnlyAfterStart()
        {
            ListLogger logger = new ListLogger();
            // Written before start, so it must not appear in lines.
            logger.info("before start");
            logger.start();
            logger.info("one");
            logger.info("unwritable");
            logger.debug("two");
            logger.warn("three");
            // Gives the queued writes time to run before the lines are checked.
            PlayerTests.pump(500);
            Assert.Equal(new[] { "info:one", "debug:two", "warn:three" }, logger.lines);
            logger.end();

            Assert.Equal(new[] { "info:one", "debug:two", "warn:three" }, logger.lines);
            Assert.True(logger.closed);
            Assert.False(logger.IsStart);
        }
    }
}
