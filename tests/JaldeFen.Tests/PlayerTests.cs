/*
 * Shared helpers and player-level tests. The helpers create temporary folders, silent-length WAV
 * files and favorite XML files. startPlayer opens the player form through the MediaPlayerControl
 * singleton and then pumps messages. answer dismisses message boxes from a timer while an action
 * runs. field and click reach private members by reflection. The assembly-wide attribute stops
 * xUnit from running test classes in parallel, because every form shares the one control instance.
 * The tests cover favorites shown in the list and overlay, a failed comment load, draw-thread
 * lifetime, lane placement, writing a relatively-given favorite back on close, and parsing each
 * local comment file format.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DalvoDex.player;
using DalvoDex.player.core;
using DalvoDex.player.data;
using DalvoDex.player.utils;
using Xunit;

// フォームは1スレッドずつ作成する（MediaPlayerControlは単一のインスタンス）
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JaldeFen.Tests
{
    /// <summary>
    /// Its internal static helpers are also used by NiconicoTests and PortalTests.
    /// </summary>
    public class PlayerTests
    {
        // 試用期間の始まったオプション（初回保存で試用コードが発行される）
        internal static OptionInfo trialOption()
        {
            OptionInfo option = new OptionInfo();
            // Per the comment above, the first save issues a trial code, so the returned option is
            // already in its trial period.
            option.FileSave(Path.GetTempFileName());
            return option;
        }

        internal static string tempDir()
        {
            // A GUID name gives each call its own empty folder; FullName is returned so later
            // paths are absolute.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        }

        /// <summary>
        /// Writes a minimal PCM WAV file: 8000 samples per second, one channel, 8 bits, with
        /// zero-filled sample bytes. For 5 seconds, n = 40000, the RIFF size field is 36 + 40000 =
        /// 40036 and the file is 40044 bytes long. The name is fixed, so a second call in the same
        /// folder overwrites the first file.
        /// </summary>
        internal static string writeWav(string dir, int seconds)
        {
            string file = Path.Combine(dir, "media.wav");
            int n = 8000 * seconds;
            using (BinaryWriter w = new BinaryWriter(File.Create(file)))
            {
                // RIFF size counts everything after its own 8-byte header: 4 bytes for "WAVE", 24
                // for the fmt chunk, 8 for the data chunk header, plus n sample bytes.
                w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + n); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                // fmt chunk of length 16: format 1 (PCM), 1 channel, 8000 Hz, byte rate 8000,
                // block align 1, 8 bits per sample.
                w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
                w.Write(Encoding.ASCII.GetBytes("data")); w.Write(n); w.Write(new byte[n]);
            }
            return file;
        }

        /// <summary>
        /// comments is inserted unescaped into a &lt;packet&gt; element, so callers pass ready-made
        /// &lt;chat&gt; XML. The bookmark id is always TCF1, and name becomes the form title
        /// checked by the tests.
        /// </summary>
        internal static string writeFavorite(string dir, string comments, int seconds = 10, string name = "test")
        {
            string wav = writeWav(dir, seconds);
            string commentFile = Path.Combine(dir, "comments.xml");
            File.WriteAllText(commentFile, "<packet>" + comments + "</packet>", Encoding.UTF8);
            string favorite = Path.Combine(dir, "favorite.xml");
            File.WriteAllText(favorite,
                "<bookmarklist version=\"5.2\"><bookmark id=\"TCF1\" type=\"0\" name=\"" + name + "\" filename=\"" + wav +
                "\" color=\"white\" shadow=\"False\"><comment type=\"localfile\" filetype=\"nico\" filepath=\"" + commentFile +
                "\" commentcount=\"1000\" /></bookmark></bookmarklist>", Encoding.UTF8);
            return favorite;
        }

        internal static MediaPlayerForm startPlayer(PlayerMode mode, string file, string id, int port = 0, OptionInfo option = null)
        {
            // Each call re-initialises the utilities and the shared Graphics, and overwrites the
            // singleton's command line, options and ini data. A start therefore never inherits the
            // state left by a previous test's form.
            TenUtils.initialize();
            nicoComment.graphics = null;
            MediaPlayerControl control = MediaPlayerControl.getInstance();
            control.commandLineInfo = new CommandLineInfo { playerMode = mode, fileName = file, favoriteId = id, tcpPort = port };
            // A null option means a fresh default OptionInfo.
            control.optionInfo = option ?? new OptionInfo();
            control.iniFileInfo = new IniFileInfo();
            MoviePortal.init(control.iniFileInfo.regExpIniInfo);
            // The form is created only after the shared control carries the mode, file, favorite
            // id and options.
            MediaPlayerForm form = new MediaPlayerForm();
            form.Show();
            // Gives the form 1.5 seconds of message processing to load its favorite and start
            // playing before the caller inspects it.
            pump(1500);
            return form;
        }

        /// <summary>
        /// Keeps the UI thread's message queue running while a test waits; a plain Sleep would
        /// stall WinForms timers, painting and invoked callbacks.
        /// </summary>
        internal static void pump(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        // 表示されたメッセージボックスに答えながら操作を行い、そのメッセージを返す
        internal static List<string> answer(Action action, DialogResult result = DialogResult.OK, Action<Form> onDialog = null)
        {
            List<string> messages = new List<string>();
            List<Form> handled = new List<Form>();
            // This is a WinForms timer, so it ticks only while the UI thread processes messages,
            // such as inside a modal dialog's loop or pump. An action that blocks without pumping
            // never gets its dialogs answered.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // The open forms are copied first, because setting DialogResult closes a form and
                // would change Application.OpenForms during the loop.
                foreach (Form open in new List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    if (open.GetType().Name == "MessageBoxForm" && open.Visible)
                    {
                        // Message boxes are recognised by type name, and their text is read from
                        // the private msgbox_text field; setting DialogResult then closes the
                        // modal box.
                        messages.Add((string)open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open));
                        open.DialogResult = result;
                    }
                    else if (onDialog != null && open.Modal && open.Visible && !handled.Contains(open))
                    {
                        // Other modal forms are handed to onDialog once each; BeginInvoke runs the
                        // callback after this tick returns rather than inside it.
                        handled.Add(open);
                        open.BeginInvoke(onDialog, open);
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // The timer is disposed even if the action throws, so it cannot answer dialogs of
                // later tests.
                timer.Dispose();
            }
            return messages;
        }

        internal static List<string> click(Form form, string handler, EventArgs args = null, DialogResult result = DialogResult.OK, Action<Form> onDialog = null)
        {
            // Looks up a private instance event handler by name and calls it with a null sender
            // and the given or empty EventArgs, answering any dialogs it raises.
            MethodInfo method = form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
            return answer(() => method.Invoke(form, new object[] { null, args ?? EventArgs.Empty }), result, onDialog);
        }

        internal static T field<T>(object target, string name)
        {
            // Reads a private instance field by its exact name, declared on the object's runtime
            // type, and casts it to T.
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        [Fact]
        public void startOnFavoriteShowsCommentsInListAndOverlay()
        {
            string dir = tempDir();
            // Two chats: only the first, with the smaller vpos, is expected on the overlay after
            // startup.
            string favorite = writeFavorite(dir,
                "<chat no=\"1\" vpos=\"50\" date=\"1293840000\" user_id=\"a\">one</chat>" +
                "<chat no=\"2\" vpos=\"900\" date=\"1293840060\" user_id=\"b\">two</chat>");

            MediaPlayerForm form = startPlayer(PlayerMode.FAVORITE, favorite, "TCF1");
            try
            {
                ListView list = field<ListView>(form, "ListViewComment");
                Assert.Equal(2, list.Items.Count);
                Assert.Equal("one", list.Items[0].SubItems[1].Text);
                Assert.Equal("test", form.Text);

                MoviePortal portal = field<MoviePortal>(form, "nico");
                Assert.True(form.currentPosition > 0.5);
                // viewCount of 1 means "one" is on screen while "two" is not yet shown.
                Assert.Equal(1, portal.viewCount);
                Assert.Equal("one", portal.viewcomment(0).text);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void failedCommentLoadShowsErrorAndKeepsPlaying()
        {
            string dir = tempDir();
            string favorite = writeFavorite(dir, "");
            // Removing the comment file makes the comment load fail while the favorite and media
            // stay valid.
            File.Delete(Path.Combine(dir, "comments.xml"));

            // 描画スレッドの例外はプログラムを終了させる
            object crash = null;
            // The handler is process-wide, so it is removed in finally; crash stays null unless
            // some thread throws an unhandled exception.
            UnhandledExceptionEventHandler handler = (sender, e) => crash = e.ExceptionObject;
            AppDomain.CurrentDomain.UnhandledException += handler;
            MediaPlayerForm form = null;
            List<string> messages = answer(() => form = startPlayer(PlayerMode.FAVORITE, favorite, "TCF1"));
            try
            {
                // Exactly one error message, yet playback must still advance and the list stays
                // empty.
                Assert.StartsWith("コメントの取得に失敗しました。", Assert.Single(messages));
                pump(500);
                Assert.Null(crash);
                Assert.True(form.currentPosition > 0.5);
                Assert.Empty(field<ListView>(form, "ListViewComment").Items);
            }
            finally
            {
                AppDomain.CurrentDomain.UnhandledException -= handler;
                form.Close();
            }
        }

        [Fact]
        public void drawThreadRunsOncePerPlayAndWithoutACommentSource()
        {
            string dir = tempDir();
            string favorite = writeFavorite(dir, "<chat no=\"1\" vpos=\"50\" date=\"1293840000\" user_id=\"a\">one</chat>");
            object crash = null;
            UnhandledExceptionEventHandler handler = (sender, e) => crash = e.ExceptionObject;
            AppDomain.CurrentDomain.UnhandledException += handler;
            MediaPlayerForm form = startPlayer(PlayerMode.FAVORITE, favorite, "TCF1");
            try
            {
                // 停止してすぐ再生しても、前の描画スレッドは終わる
                System.Threading.Thread first = field<System.Threading.Thread>(form, "thread1");
                AxWMPLib.AxWindowsMediaPlayer player = field<AxWMPLib.AxWindowsMediaPlayer>(form, "axWindowsMediaPlayer1");
                player.Ctlcontrols.stop();
                player.Ctlcontrols.play();
                pump(500);
                // After 500 ms of pumping, the thread started by the earlier play must have ended.
                Assert.False(first.IsAlive);
                form.Close();

                // コメントの取得元がないお気に入りは、コメントなしで再生する
                File.WriteAllText(favorite, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(favorite), "<comment [^>]*/>", ""));
                form = startPlayer(PlayerMode.FAVORITE, favorite, "TCF1");
                pump(500);
                Assert.Null(crash);
                Assert.True(form.currentPosition > 0.5);
            }
            finally
            {
                AppDomain.CurrentDomain.UnhandledException -= handler;
                form.Close();
            }
        }

        [Fact]
        public void tallCommentIsNotPlacedOverAShorterOne()
        {
            nicoComment.graphics = null;
            // Builds 200-pixel-wide comments with a chosen left edge and height; the text and date
            // are the same for all of them.
            Func<int, int, nicoComment> comment = (left, height) => new nicoComment("x", "1293840000", 1, 0, "", "u", null, new OptionInfo()) { left = left, width = 200, height = height };
            CommentBackPositionList lanes = new CommentBackPositionList(640, 0, 400);
            nicoComment shorter = comment(500, 20);
            shorter.top = 50;
            // The shorter comment occupies rows 50 to 70 (top 50, height 20).
            lanes.addCommentPosition(shorter, 10);

            nicoComment tall = comment(640, 100);
            lanes.setCommentHeightPos(tall, 10);
            // The tall comment must lie wholly below row 70 or wholly above row 50, so it never
            // overlaps the shorter one.
            Assert.True(tall.top > 70 || tall.top + tall.height < 50, "top " + tall.top);
        }

        [Fact]
        public void favoriteGivenRelativelyIsWrittenBackOnClose()
        {
            string dir = tempDir();
            writeFavorite(dir, "");
            string current = Environment.CurrentDirectory;
            // The process working directory is changed so that "favorite.xml" resolves relatively;
            // it is restored in finally because the setting is process-wide.
            Environment.CurrentDirectory = dir;
            try
            {
                MediaPlayerForm form = startPlayer(PlayerMode.FAVORITE, "favorite.xml", "TCF1");
                form.Width = 640;
                // Closing must raise no message boxes and must dispose the form.
                Assert.Empty(answer(form.Close));
                Assert.True(form.IsDisposed);

                // Reloading the same favorite id from the relative path proves the new width 640
                // was written back on close.
                FavoriteInfo restarted = new FavoriteInfo("TCF1", "favorite.xml");
                restarted.loadFromFile();
                Assert.Equal(640, restarted.playerInfo.width);
            }
            finally
            {
                Environment.CurrentDirectory = current;
            }
        }

        /// <summary>
        /// Each row encodes a single red comment "hello" in one local file format, with both a
        /// named and a hex colour for the nico format. All rows expect one comment with vpos
        /// between 200 and 250 and a pure red foreground.
        /// </summary>
        [Theory]
        [InlineData(CommentFileType.nico, "<packet><chat no=\"1\" vpos=\"250\" date=\"1293840000\" mail=\"red\" user_id=\"u1\">hello</chat></packet>")]
        [InlineData(CommentFileType.nico, "<packet><chat no=\"1\" vpos=\"250\" date=\"1293840000\" mail=\"#f00\" user_id=\"u1\">hello</chat></packet>")]
        [InlineData(CommentFileType.himawari, "<packet><base d=\"1000\" />\n<c p=\"6y,1,0,1,0,0,'red'\">hello</c>\n<d n=\"1\" u=\"u1\" />")]
        [InlineData(CommentFileType.momo, "u1<>2011/01/01 00:00:00<>2<> hello <>red\n<>\n")]
        [InlineData(CommentFileType.nosub, "<root><data><playTime>2.5</playTime><message fontsize=\"20\" color=\"16711680\" mode=\"0\">hello</message><times>2011-01-01 00:00:00</times></data></root>")]
        public void localFilePortalLoadsEachFormat(CommentFileType type, string content)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, content, Encoding.UTF8);
            CommentUrlInfo urlInfo = new CommentUrlInfo();
            urlInfo.commentMediaType = CommentMediaType.localFile;
            urlInfo.commentFileType = type;
            urlInfo.commentFilePath = file;
            Form parent = new Form();
            nicoComment.graphics = null;
            LocalFilePortal portal = new LocalFilePortal(new OptionInfo(), new NGCommentList(), parent);
            portal.commentColor = "white";

            portal.loadLocalComment(urlInfo, null, 1000);

            // Trim is needed because some formats keep spaces around the text.
            Assert.Equal(1, portal.Count);
            nicoComment comment = portal.nicocomment(0);
            Assert.Equal("hello", comment.text.Trim());
            Assert.InRange(comment.vpos, 200, 250);
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), comment.foreColor.ToArgb());
            parent.Dispose();
        }
    }
}
