using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DalvoDex.overlay.data;
using DalvoDex.player;
using DalvoDex.player.data;
using DalvoDex.player.utils;
using Xunit;

namespace JaldeFen.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// Searches nested controls too. A name that is not found makes the [0] index throw, which
        /// fails the test at that point.
        /// </summary>
        static T control<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        static void press(Form form, string button)
        {
            control<Button>(form, button).PerformClick();
        }

        /// <summary>
        /// Drives the NG entry dialog that the handler opens. It fills the dialog and presses its
        /// OK button inside the callback, while the dialog is showing.
        /// </summary>
        static void addNG(Form dialog, string handler, string text)
        {
            PlayerTests.click(dialog, handler, null, DialogResult.OK, box =>
            {
                control<ComboBox>(box, "cmbNGType").SelectedIndex = 1;
                control<TextBox>(box, "txtNGText").Text = text;
                press(box, "btnOk");
            });
        }

        // 既定のフォント（ＭＳ Ｐゴシック）はこの環境にないので、入っているフォントを選ぶ
        static OptionDlg optionDialog(OptionInfo option)
        {
            OptionDlg dlg = new OptionDlg(option);
            foreach (string name in new[] { "cmbSmallFont", "cmbNormalFont", "cmbLargeFont" })
            {
                control<ComboBox>(dlg, name).SelectedIndex = 0;
            }
            return dlg;
        }

        /// <summary>
        /// Tests that open dialogs or the player call this first, so the shared MediaPlayerControl
        /// holds trial options and an empty IniFileInfo.
        /// </summary>
        static OptionInfo controlOptions()
        {
            TenUtils.initialize();
            MediaPlayerControl control = MediaPlayerControl.getInstance();
            control.optionInfo = PlayerTests.trialOption();
            control.iniFileInfo = new IniFileInfo();
            return control.optionInfo;
        }

        [Fact]
        public void optionDialogEditsSurviveSaveAndReopen()
        {
            string dir = PlayerTests.tempDir();
            OptionInfo option = controlOptions();
            option.favoritePath = option.groupPath = dir;
            OptionDlg dlg = optionDialog(option);
            control<CheckBox>(dlg, "chkNicoUsed").Checked = true;
            control<TextBox>(dlg, "txtEMail").Text = "user@example.jp";
            control<TextBox>(dlg, "txtPassword").Text = "secret";
            addNG(dlg, "btnNGAdd_Click", "bad");
            control<CheckBox>(dlg, "chkCommandFilter").Checked = true;
            PlayerTests.click(dlg, "btnCommandFilterAdd_Click", null, DialogResult.OK, filter =>
            {
                control<TextBox>(filter, "txtCommand").Text = "big";
                press(filter, "btnOk");
            });
            // The OK handler must accept all these edits without showing any message.
            Assert.Empty(PlayerTests.click(dlg, "BtnOkClick"));

            string file = Path.Combine(dir, "playeroption.xml");
            option.FileSave(file);
            // The password must not appear in the file as plain text, yet the asserts below
            // require it to load back unchanged.
            Assert.DoesNotContain("secret", File.ReadAllText(file));
            OptionInfo reloaded = new OptionInfo();
            reloaded.loadFromFile(file);
            Assert.Equal("user@example.jp", reloaded.userId);
            Assert.Equal("secret", reloaded.password);
            Assert.Equal("bad", reloaded.ngList.get(0).text);
            Assert.Equal("big", reloaded.penaltyOutOption.commandFilterList[0].command);
            OptionDlg reopened = new OptionDlg(reloaded);
            Assert.Equal("user@example.jp", control<TextBox>(reopened, "txtEMail").Text);
            // A reopened dialog must show exactly the one NG entry added above.
            Assert.Single(control<ListView>(reopened, "lstNGList").Items.Cast<ListViewItem>());
        }

        [Fact]
        public void malformedShareCodeIsRefused()
        {
            OptionInfo option = controlOptions();
            option.favoritePath = option.groupPath = PlayerTests.tempDir();
            OptionDlg dlg = optionDialog(option);
            control<TextBox>(dlg, "txtShareCode").Text = "ABCDE-ABCDE-ABCDE-ABCDE";
            // Answering Yes to re-enter the code must leave the dialog open, which
            // DialogResult.None shows.
            Assert.Equal(new[] { "シェアウェアコードが正しくありません。設定しなおしますか？" }, PlayerTests.click(dlg, "BtnOkClick", null, DialogResult.Yes));
            Assert.Equal(DialogResult.None, dlg.DialogResult);

            ShareCodeForm form = new ShareCodeForm("00000-00000-00000-00001", null);
            Assert.Equal(new[] { "シェアウェアコードが正しくありません。" }, PlayerTests.click(form, "btnOk_Click"));
            // A refused code leaves no analysis behind.
            Assert.Null(form.shareCodeAnalyze);
        }

        [Fact]
        public void editFavoriteChecksAndSavesWhatThePlayerPlays()
        {
            controlOptions();
            string dir = PlayerTests.tempDir();
            string file = PlayerTests.writeFavorite(dir, "<chat no=\"1\" vpos=\"100\" date=\"1293840000\" user_id=\"a\">bad one</chat>");
            FavoriteInfo favorite = new FavoriteInfo("TCF1", file);
            favorite.loadFromFile();
            EditFavorite dlg = new EditFavorite(favorite, new FavoriteList(null));

            control<TextBox>(dlg, "txtName").Text = "";
            // An empty favorite name is refused.
            Assert.Equal(new[] { "お気に入り名を設定してください。" }, PlayerTests.click(dlg, "BtnEditClick"));
            control<TextBox>(dlg, "txtName").Text = "edited";
            // Adds a second source that names the same comment file as the favorite's first
            // portal, so the edit check must reject it as a duplicate.
            PlayerTests.click(dlg, "btnAdd_Click", null, DialogResult.OK, url =>
            {
                control<RadioButton>(url, "radioLocalFile").Checked = true;
                control<ComboBox>(url, "cmbLocalFileType").SelectedIndex = 0;
                control<TextBox>(url, "txtLocalCommentFile").Text = favorite.portalList[0].commentFilePath;
                press(url, "btnOk");
            });
            Assert.Equal(new[] { "コメントURL、実況履歴、コメントファイルの重複指定があります。" }, PlayerTests.click(dlg, "BtnEditClick"));
            // Index 1 is the duplicate just added. With it gone, the edit passes.
            control<ListView>(dlg, "listUrl").Items.RemoveAt(1);
            addNG(dlg, "btnNGAdd_Click", "bad");
            Assert.Equal(new[] { "お気に入りを変更してよろしいですか？" }, PlayerTests.click(dlg, "BtnEditClick", null, DialogResult.Yes));
            favorite.saveToFile(dir);

            MediaPlayerForm player = PlayerTests.startPlayer(PlayerMode.FAVORITE, file, "TCF1");
            try
            {
                Assert.Equal("edited", player.Text);
                // The NG word "bad" matches inside "bad one", so the player lists the
                // hidden-comment text in its place.
                Assert.Equal("###このコメントは表示されません###", PlayerTests.field<ListView>(player, "ListViewComment").Items[0].SubItems[1].Text);
            }
            finally
            {
                player.Close();
            }
        }

        [Fact]
        public void editDvdFavoriteChoosesCommentTracksThroughDVDDlg()
        {
            controlOptions();
            string file = Path.Combine(PlayerTests.tempDir(), "dvd.xml");
            File.WriteAllText(file, "<bookmarklist version=\"5.2\"><bookmark id=\"TCF2\" type=\"1\" name=\"dvd\" dvddrive=\"D\" color=\"white\" shadow=\"False\">" +
                "<chapter name=\"t1\" url=\"wmpdvd://D/1\" target=\"yes\" /><chapter name=\"t2\" url=\"wmpdvd://D/2\" target=\"yes\" />" +
                "<comment type=\"url\" commenturl=\"http://dvd.nicovideo.jp/watch/dv100\" commentcount=\"1000\" /></bookmark></bookmarklist>");
            FavoriteInfo favorite = new FavoriteInfo("TCF2", file);
            favorite.loadFromFile();
            EditDvdFavorite dlg = new EditDvdFavorite(favorite, new FavoriteList(null));

            // The first OK, with no track checked, must raise the warning. After the first track
            // is checked, the second OK closes the dialog.
            Assert.Equal(new[] { "コメント対象のトラックを選択してください。" }, PlayerTests.click(dlg, "BtnDVDCommentSetClick", null, DialogResult.OK, tracks =>
            {
                CheckedListBox list = control<CheckedListBox>(tracks, "lstDVDTrack");
                list.SetItemChecked(0, false);
                list.SetItemChecked(1, false);
                press(tracks, "btnOk");
                list.SetItemChecked(0, true);
                press(tracks, "btnOk");
            }));
            PlayerTests.click(dlg, "BtnEditClick", null, DialogResult.Yes);
            // Only the first track stays a comment target.
            Assert.Equal(new[] { true, false }, favorite.playMediaInfo.trackList.Select(t => t.commentTarget));
        }

        [Fact]
        public void commandFilterAndHistoryDialogsCheckTheirInput()
        {
            CommandFilterDlg filter = new CommandFilterDlg(new PenaltyOut { command = "big", limitCount = 3 });
            // Reports "red" as already registered, so the duplicate check can be tested without a
            // real filter list.
            filter.onCommandCheck = (command, except) => command == "red";
            control<TextBox>(filter, "txtCommand").Text = "red";
            Assert.Equal(new[] { "既に登録されているコマンドです。" }, PlayerTests.click(filter, "btnOk_Click"));
            control<TextBox>(filter, "txtCommand").Text = "";
            Assert.Equal(new[] { "コマンドを指定してください。" }, PlayerTests.click(filter, "btnOk_Click"));

            string history = Path.Combine(HistoryTests.repositoryRoot(), "examples/data/history/dalvodex_history.xml");
            RealiveHistoryList2 list = new RealiveHistoryList2(new OptionInfo());
            list.loadFromFile(history);
            SelectHistoryList select = new SelectHistoryList(list, null);
            Assert.Equal(new[] { "実況履歴を選択してください。" }, PlayerTests.click(select, "btnOk_Click"));
            // Index 1 in the example history file is HTWITTER.
            control<ListBox>(select, "lstHistory").SelectedIndex = 1;
            PlayerTests.click(select, "btnOk_Click");
            Assert.Equal("HTWITTER", select.selectHistory.historyId);

            EditHistoryDlg edit = new EditHistoryDlg(select.selectHistory);
            // A name made only of spaces counts as empty.
            control<TextBox>(edit, "txtName").Text = " ";
            Assert.Equal(new[] { "名称を指定してください。" }, PlayerTests.click(edit, "btnOk_Click"));
            control<TextBox>(edit, "txtName").Text = "改名";
            PlayerTests.click(edit, "btnOk_Click");
            // The edit dialog changes the chosen history in place.
            Assert.Equal("改名", select.selectHistory.realiveInfo.RealiveName);
        }

        [Fact]
        public void historyEditedInCommentUrlDialogChangesTheSourceOnlyOnOk()
        {
            OptionInfo option = controlOptions();
            option.overlayOption.isOverlayEnabled = true;
            RealiveHistoryList2 list = new RealiveHistoryList2(option);
            list.loadFromFile(HistoryTests.exampleHistory());
            CommentUrlInfo url = new CommentUrlInfo { commentMediaType = CommentMediaType.realiveHistory, realiveHistory = list["H2CH"] };
            Func<CommentUrlDlg> rename = () =>
            {
                CommentUrlDlg dlg = new CommentUrlDlg(url, option, new IniFileInfo(), list);
                PlayerTests.click(dlg, "btnRealiveSet_Click", null, DialogResult.OK, edit =>
                {
                    control<TextBox>(edit, "txtName").Text = "改名";
                    press(edit, "btnOk");
                });
                return dlg;
            };

            // Closing the outer dialog without OK must undo the rename made in the inner one.
            rename().Dispose();
            Assert.Equal("2ch実況", url.realiveHistory.realiveInfo.RealiveName);
            PlayerTests.click(rename(), "btnOk_Click");
            Assert.Equal("改名", url.realiveHistory.realiveInfo.RealiveName);
        }
    }
}
