using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DalvoDex.overlay.data;
using DalvoDex.player;
using DalvoDex.player.core;
using DalvoDex.player.data;
using DalvoDex.player.utils;
using Xunit;

namespace JaldeFen.Tests
{
    public class GraphTests
    {
        /// <summary>
        /// vpos is in hundredths of a second, so the four comments sit at 1, 1.2, 3 and 4 s. The
        /// tests below count on those times.
        /// </summary>
        static string writeFavorite()
        {
            string dir = PlayerTests.tempDir();
            return PlayerTests.writeFavorite(dir,
                "<chat no=\"1\" vpos=\"100\" date=\"1293840000\" user_id=\"a\">one</chat>" +
                "<chat no=\"2\" vpos=\"120\" date=\"1293840060\" user_id=\"b\">two</chat>" +
                "<chat no=\"3\" vpos=\"300\" date=\"1293840120\" user_id=\"b\">three</chat>" +
                "<chat no=\"4\" vpos=\"400\" date=\"1293840180\" user_id=\"c\">hidden</chat>");
        }

        /// <summary>
        /// Presses the button through the dialog's nonpublic field of that name, from inside the
        /// callback while the dialog is shown.
        /// </summary>
        static void pressDuringDialog(Form dialog, string button)
        {
            ((Button)dialog.GetType().GetField(button, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dialog)).PerformClick();
        }

        [Fact]
        public void graphCountsCommentsTogglesSeriesAndSeeks()
        {
            OptionInfo option = PlayerTests.trialOption();
            option.ngList.add(new NGInfo { ngType = NGInfoType.comment, text = "hidden" });
            string favorite = writeFavorite();
            MediaPlayerForm form = PlayerTests.startPlayer(PlayerMode.FAVORITE, favorite, "TCF1", 0, option);
            try
            {
                ToolStripButton button = PlayerTests.field<ToolStripButton>(form, "btnGraph");
                // The handler is invoked directly rather than through the button, so the checked
                // state a real click would set is set by hand first.
                button.Checked = true;
                PlayerTests.click(form, "btnGraph_Click");
                GraphView graph = form.graphView;
                Assert.True(graph.Visible);
                Chart chart = PlayerTests.field<Chart>(graph, "commentChart");
                Series comments = chart.Series["commentTimeChart"];
                // One-second buckets: two comments fall in second 1 and one in second 3. The
                // comment at 4 s is dropped by the NG word "hidden".
                Assert.Equal(new double[] { 0, 2, 0, 1 }, comments.Points.Select(p => p.YValues[0]));
                Assert.Equal(TenUtils.getCommentColor(form.currentFavorInfo.graphViewOption.commentGraphColor), comments.Color);

                CheckBox timeLine = PlayerTests.field<CheckBox>(graph, "chkTimeBar");
                CheckBox total = PlayerTests.field<CheckBox>(graph, "chkTotalGraphView");
                // Compares against the checkbox itself both before and after the toggle, so the
                // default state does not matter.
                Assert.Equal(timeLine.Checked, chart.Series.IndexOf("playline") != -1);
                timeLine.Checked = !timeLine.Checked;
                Assert.Equal(timeLine.Checked, chart.Series.IndexOf("playline") != -1);
                total.Checked = true;
                // This is the running total of the bucket counts 0, 2, 0, 1.
                Assert.Equal(new double[] { 0, 2, 2, 3 }, chart.Series["sumTimeChart"].Points.Select(p => p.YValues[0]));
                total.Checked = false;
                Assert.Equal(-1, chart.Series.IndexOf("sumTimeChart"));

                // Where a bar lands depends on layout, so every pixel is hit-tested until one
                // falls on the bar for second 3.
                Point target = Enumerable.Range(0, chart.Width * chart.Height).Select(i => new Point(i % chart.Width, i / chart.Width))
                    .First(p => { HitTestResult hit = chart.HitTest(p.X, p.Y); return hit.Series == comments && hit.PointIndex == 3; });
                typeof(GraphView).GetMethod("commentChart_MouseDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(graph, new object[] { chart, new MouseEventArgs(MouseButtons.Left, 2, target.X, target.Y, 0) });
                // Double-clicking the bar for second 3 must seek into that second.
                Assert.InRange(form.currentPosition, 3.0, 3.5);

                string image = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
                Assert.Equal(new[] { "グラフイメージを保存しました。" }, PlayerTests.click(graph, "btnSaveGraphImage_Click", null, DialogResult.OK, dialog =>
                {
                    // The file-name box is taken as the first combo box with empty text, and the
                    // button is found by its Save caption.
                    dialog.Controls.OfType<ComboBox>().First(c => c.Text.Length == 0).Text = image;
                    dialog.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
                }));
                using (Image saved = Image.FromFile(image))
                {
                    Assert.Equal(System.Drawing.Imaging.ImageFormat.Png, saved.RawFormat);
                }

                // Hiding the window is expected to store its size and position. The restart below
                // checks the position.
                graph.Location = new Point(123, 45);
                graph.Visible = false;
                Assert.Equal(graph.Width, form.currentFavorInfo.graphViewIniInfo.width);
            }
            finally
            {
                form.Close();
            }

            // 移動したグラフウィンドウは再起動後も同じ位置に開く
            form = PlayerTests.startPlayer(PlayerMode.FAVORITE, favorite, "TCF1", 0, option);
            try
            {
                Assert.Equal(new Point(123, 45), form.graphView.Location);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void graphSettingsAreConfirmedSavedAndShown()
        {
            string favorite = writeFavorite();
            MediaPlayerForm form = PlayerTests.startPlayer(PlayerMode.FAVORITE, favorite, "TCF1", 0, PlayerTests.trialOption());
            try
            {
                PlayerTests.field<ToolStripButton>(form, "btnGraph").Checked = true;
                PlayerTests.click(form, "btnGraph_Click");
                // Yes answers the confirmation that the graph edit asks for.
                var messages = PlayerTests.click(form, "btnEditGraphView_Click", null, DialogResult.Yes, dialog =>
                {
                    ((ComboBox)dialog.Controls.Find("cmbCommentGraphColor", true)[0]).Text = "red";
                    ((CheckBox)dialog.Controls.Find("chkSumGraphView", true)[0]).Checked = true;
                    pressDuringDialog(dialog, "btnEdit");
                });
                Assert.Equal(new[] { "グラフビューの設定を変更してよろしいですか？" }, messages);

                Chart chart = PlayerTests.field<Chart>(form.graphView, "commentChart");
                Assert.Equal(TenUtils.getCommentColor("red"), chart.Series["commentTimeChart"].Color);
                // Loading the file again proves the settings were written to it, not just kept in
                // memory.
                FavoriteInfo restarted = new FavoriteInfo("TCF1", favorite);
                restarted.loadFromFile();
                Assert.Equal("red", restarted.graphViewOption.commentGraphColor);
                Assert.True(restarted.graphViewOption.isSumGraph);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void commentShiftRulesApplyAtOnceAndSurviveRestart()
        {
            string favorite = writeFavorite();
            MediaPlayerForm form = PlayerTests.startPlayer(PlayerMode.FAVORITE, favorite, "TCF1");
            try
            {
                PlayerTests.click(form, "btnCommentShift_Click");
                EditCommentShiftForm shift = form.commentShiftForm;
                PlayerTests.field<ComboBox>(shift, "cmbCommentMedia").SelectedIndex = 0;
                // Adding with no verb chosen is refused, and so is moving with no rule selected.
                Assert.Equal(new[] { "コメントシフトの動作を指定してください。" }, PlayerTests.click(shift, "btnAdd_Click"));
                Assert.Equal(new[] { "コメントシフト情報を選択してください。" }, PlayerTests.click(shift, "btnUp_Click"));

                PlayerTests.field<ComboBox>(shift, "cmbVerb").SelectedIndex = 2;
                PlayerTests.field<NumericUpDown>(shift, "numShiftValue").Value = 5;
                PlayerTests.click(shift, "btnAdd_Click");
                ListView list = PlayerTests.field<ListView>(form, "ListViewComment");
                // A shift of 5 seconds turns 1, 1.2, 3 and 4 s into 6, 6.2, 8 and 9 s, shown to
                // the whole second.
                Assert.Equal(new[] { "00:06", "00:06", "00:08", "00:09" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));

                Assert.Equal(new[] { "お気に入りに保存しました。" }, PlayerTests.click(shift, "btnSaveFavorite_Click"));
                PlayerTests.click(shift, "btnClose_Click");
            }
            finally
            {
                form.Close();
            }

            form = PlayerTests.startPlayer(PlayerMode.FAVORITE, favorite, "TCF1");
            try
            {
                ListView list = PlayerTests.field<ListView>(form, "ListViewComment");
                // The saved rule is applied again on load.
                Assert.Equal("00:06", list.Items[0].Text);
                PlayerTests.click(form, "btnCommentShift_Click");
                EditCommentShiftForm shift = form.commentShiftForm;
                PlayerTests.field<ComboBox>(shift, "cmbCommentMedia").SelectedIndex = 0;
                PlayerTests.field<ListView>(shift, "lstCommentShift").Items[0].Selected = true;
                Assert.Equal(new[] { "指定したコメントシフトを削除してもよろしいですか？", "指定したコメントシフトを削除しました。" },
                             PlayerTests.click(shift, "btnDel_Click", null, DialogResult.Yes));
                // With the rule deleted, the first comment is back at 1 s.
                Assert.Equal("00:01", list.Items[0].Text);
            }
            finally
            {
                form.Close();
            }
        }

        /// <summary>
        /// Expected vpos of the comment at 1 s: prevShift 5 gives 100 − 500, held at 0; backShift 5
        /// gives 100 + 500; setTime 20 puts it at 20 s.
        /// </summary>
        [Theory]
        [InlineData(CommentShiftMode.noShift, 0, 100)]
        [InlineData(CommentShiftMode.prevShift, 5, 0)]
        [InlineData(CommentShiftMode.backShift, 5, 600)]
        [InlineData(CommentShiftMode.setTime, 20, 2000)]
        public void shiftRuleAppliesUntilNextRule(CommentShiftMode mode, int value, int expected)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<packet><chat no=\"1\" vpos=\"100\" date=\"1293840000\" user_id=\"a\">a</chat><chat no=\"2\" vpos=\"400\" date=\"1293840000\" user_id=\"a\">b</chat></packet>");
            CommentUrlInfo urlInfo = new CommentUrlInfo { commentMediaType = CommentMediaType.localFile, commentFileType = CommentFileType.nico, commentFilePath = file };
            // This rule covers positions from 0 up to the rule at 3 s. The comment at vpos 400
            // lies beyond it.
            urlInfo.commentShiftList.Add(new CommentShiftInfo { targetPosition = 0, mode = mode, shift = value, viewPos = value });
            urlInfo.commentShiftList.Add(new CommentShiftInfo { targetPosition = 3, mode = CommentShiftMode.noShift });
            Form parent = new Form();
            nicoComment.graphics = null;
            LocalFilePortal portal = new LocalFilePortal(new OptionInfo(), new NGCommentList(), parent);
            portal.commentColor = "white";

            portal.loadLocalComment(urlInfo, null, 1000);

            Assert.Equal(expected, portal.nicocomment(0).shiftVPos);
            // The later noShift rule leaves the second comment where it was.
            Assert.Equal(400, portal.nicocomment(1).shiftVPos);
            parent.Dispose();
        }
    }
}
