/*
 * Exercises group playback, where the player loads a group file and plays its favorites one after
 * another. writeGroup builds a grouplist XML with one group TCG1, and favorite writes one favorite
 * file per name. Each of those files holds a single comment whose text is the favorite's name, so
 * the first row of the comment list shows which favorite is loaded. The first test waits on
 * private form fields, read through PlayerTests.field, while playback advances. The second edits
 * the list through the form's button handlers, saves it, then reloads the file with
 * ContinuousGroupInfo to check the order and the stored player width.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DalvoDex.player;
using DalvoDex.player.data;
using Xunit;

namespace JaldeFen.Tests
{
    public class GroupTests
    {
        /// <summary>
        /// Gives each favorite its own folder named after it. The file's single comment text equals
        /// name, and the returned path becomes the file attribute of the group entry.
        /// </summary>
        static string favorite(string root, string name)
        {
            string dir = Directory.CreateDirectory(Path.Combine(root, name)).FullName;
            return PlayerTests.writeFavorite(dir, "<chat no=\"1\" vpos=\"10\" date=\"1293840000\" user_id=\"a\">" + name + "</chat>", 1, name);
        }

        /// <summary>
        /// Every entry gets the id TCF1, so entries differ only by name and file. Names are pasted
        /// into the XML unescaped, so they must be plain words.
        /// </summary>
        static string writeGroup(string root, params string[] names)
        {
            string group = Path.Combine(root, "group.xml");
            File.WriteAllText(group, "<grouplist version=\"4\"><group id=\"TCG1\" name=\"group\">" +
                string.Concat(names.Select(name => "<favorite id=\"TCF1\" name=\"" + name + "\" file=\"" + favorite(root, name) + "\" />")) +
                "</group></grouplist>");
            return group;
        }

        /// <summary>
        /// Returns the ToString text of each ListBox item, in display order.
        /// </summary>
        static string[] names(ListBox list)
        {
            return list.Items.Cast<object>().Select(item => item.ToString()).ToArray();
        }

        [Fact]
        public void groupPlaysEachFavoriteInTurnAndStopsAfterLast()
        {
            string root = PlayerTests.tempDir();
            MediaPlayerForm form = PlayerTests.startPlayer(PlayerMode.GROUP, writeGroup(root, "first", "second", "third"), "TCG1");
            try
            {
                ListBox list = PlayerTests.field<ListBox>(form, "lstContinuousFavorite");
                ListView comments = PlayerTests.field<ListView>(form, "ListViewComment");
                Assert.Equal(new[] { "first", "second", "third" }, names(list));

                // Selecting row 0 and then firing the double-click handler starts playback at the
                // first favorite.
                list.SelectedIndex = 0;
                PlayerTests.click(form, "lstContinuousFavorite_DoubleClick");
                Assert.Equal("first", form.currentFavorInfo.favoriteName);
                Assert.Equal("first", comments.Items[0].SubItems[1].Text);

                Stopwatch watch = Stopwatch.StartNew();
                string seen = "first";
                // Loops while bContinuous is true, for at most 20 seconds, pumping messages in 100
                // ms steps. The comment text is recorded whenever "second" is current, which
                // proves the second favorite was really loaded and not merely skipped.
                while (PlayerTests.field<bool>(form, "bContinuous") && watch.ElapsedMilliseconds < 20000)
                {
                    PlayerTests.pump(100);
                    if (form.currentFavorInfo.favoriteName == "second" && comments.Items.Count > 0)
                    {
                        seen += "," + comments.Items[0].SubItems[1].Text;
                    }
                }
                Assert.Contains(",second", seen);
                // When continuous play ends, the last favorite stays loaded and playIndex is -1.
                Assert.Equal("third", form.currentFavorInfo.favoriteName);
                Assert.Equal("third", comments.Items[0].SubItems[1].Text);
                Assert.Equal(-1, PlayerTests.field<int>(form, "playIndex"));
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void groupListIsEditedSavedAndReloaded()
        {
            string root = PlayerTests.tempDir();
            string group = writeGroup(root, "first", "second", "third");
            OptionInfo option = new OptionInfo();
            option.favoritePath = Directory.CreateDirectory(Path.Combine(root, "favorites")).FullName;
            // Putting a favorite into option.favoritePath as added.xml makes it the only, and so
            // the first, entry offered by the add dialog below.
            File.Copy(favorite(root, "added"), Path.Combine(option.favoritePath, "added.xml"));
            // 相対パスで指定した連続再生リストファイルに書き戻す
            string current = Environment.CurrentDirectory;
            // Changes the working directory so that the relative "group.xml" resolves to root. The
            // finally block restores the previous directory.
            Environment.CurrentDirectory = root;
            MediaPlayerForm form = PlayerTests.startPlayer(PlayerMode.GROUP, "group.xml", "TCG1", 0, option);
            ListBox list = PlayerTests.field<ListBox>(form, "lstContinuousFavorite");
            try
            {
                ToolStripButton show = PlayerTests.field<ToolStripButton>(form, "btnShowGroupBox");
                Panel panel = PlayerTests.field<Panel>(form, "panelGroupBox");
                // The continuous dialog handler shows the group panel only while the show button
                // is checked.
                show.Checked = true;
                PlayerTests.click(form, "btnShowContinuousDialog_Click");
                Assert.True(panel.Visible);
                PlayerTests.click(form, "btnGroupClose_Click");
                Assert.False(panel.Visible);

                // Trace from [first, second, third]: pressing up on row 0 changes nothing, because
                // it is already at the top. Pressing up on row 1 swaps it with row 0, giving
                // [second, first, third].
                list.SelectedIndex = 0;
                PlayerTests.click(form, "btnGroupListUp_Click");
                list.SelectedIndex = 1;
                PlayerTests.click(form, "btnGroupListUp_Click");
                Assert.Equal(new[] { "second", "first", "third" }, names(list));

                // With no selection, delete only shows a prompt. Row 2 is then removed once the
                // confirmation is answered Yes.
                list.SelectedIndex = -1;
                Assert.Equal(new[] { "削除するお気に入りを選択してください。" }, PlayerTests.click(form, "btnGroupListDelete_Click"));
                list.SelectedIndex = 2;
                PlayerTests.click(form, "btnGroupListDelete_Click", null, DialogResult.Yes);
                Assert.Equal(new[] { "second", "first" }, names(list));

                // The callback runs inside the add dialog: it checks the first listed favorite and
                // confirms with the dialog's OK button.
                Assert.Equal(new[] { "選択したお気に入りを追加しました。" }, PlayerTests.click(form, "btnGroupListAdd_Click", null, DialogResult.OK, dialog =>
                {
                    CheckedListBox favorites = dialog.Controls.OfType<CheckedListBox>().First();
                    Assert.Equal("added", favorites.GetItemText(favorites.Items[0]));
                    favorites.SetItemChecked(0, true);
                    dialog.Controls.OfType<Button>().First(b => b.DialogResult == DialogResult.OK).PerformClick();
                }));
                PlayerTests.click(form, "btnGroupSave_Click", null, DialogResult.Yes);
            }
            finally
            {
                // Closing after the save must produce no message at all, so the assertion expects
                // the collected answers to be empty.
                var closing = PlayerTests.answer(form.Close);
                Environment.CurrentDirectory = current;
                Assert.Empty(closing);
            }

            // Reloads from the absolute path to confirm both the edited order and the player width
            // that was saved from the form.
            ContinuousGroupInfo reloaded = new ContinuousGroupInfo { groupFileName = group };
            reloaded.loadFromFile();
            Assert.Equal(new[] { "second", "first", "added" }, reloaded.favoriteList.Select(f => f.favoriteName));
            Assert.Equal(form.Width, reloaded.playerInfo.width);
        }
    }
}
