/*
 * Tests NG filtering of comments, both in the player form and in PlayerNGUtils and PenaltyOutLogic
 * directly. writeFavorite creates a favorite with four comments from users a, b, b (mail "big")
 * and c, plus an optional snippet inserted before </bookmark>. The form tests add and remove NG
 * entries through handlers found by name. They compare the comment list, where hidden rows show
 * NG_COMMENT, and the favorite file reread from disk. The penalty-out tests show that users
 * crossing a count or command limit are added to the favorite's NG list as id entries.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using DalvoDex.overlay.data;
using DalvoDex.player;
using DalvoDex.player.core;
using DalvoDex.player.data;
using DalvoDex.player.message;
using DalvoDex.player.utils;
using Xunit;

namespace JaldeFen.Tests
{
    public class NGTests
    {
        /// <summary>
        /// The text the comment list shows in place of a hidden comment.
        /// </summary>
        const string NG_COMMENT = "###このコメントは表示されません###";

        static string writeFavorite(string penaltyOut)
        {
            string dir = PlayerTests.tempDir();
            string favorite = PlayerTests.writeFavorite(dir,
                "<chat no=\"1\" vpos=\"100\" date=\"1293840000\" user_id=\"a\">hello world</chat>" +
                "<chat no=\"2\" vpos=\"200\" date=\"1293840060\" user_id=\"b\">spam text</chat>" +
                "<chat no=\"3\" vpos=\"300\" date=\"1293840120\" user_id=\"b\" mail=\"big\">more spam</chat>" +
                "<chat no=\"4\" vpos=\"400\" date=\"1293840180\" user_id=\"c\">fine</chat>");
            // Inserts penaltyOut just before the closing bookmark tag, so the setting lands inside
            // the favorite.
            File.WriteAllText(favorite, File.ReadAllText(favorite).Replace("</bookmark>", penaltyOut + "</bookmark>"));
            return favorite;
        }

        /// <summary>
        /// Returns the comment column (sub item 1) of each row.
        /// </summary>
        static string[] texts(ListView list)
        {
            string[] result = new string[list.Items.Count];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = list.Items[i].SubItems[1].Text;
            }
            return result;
        }

        [Fact]
        public void favoriteNGListAddsDeletesAndSurvivesRestart()
        {
            string favorite = writeFavorite("");
            TcpListener main = new TcpListener(IPAddress.Loopback, 0);
            main.Start();
            MediaPlayerForm form = PlayerTests.startPlayer(PlayerMode.FAVORITE, favorite, "TCF1");
            MediaPlayerControl.getInstance().iniFileInfo.mainTcpPort = ((IPEndPoint)main.LocalEndpoint).Port;
            try
            {
                ListView list = PlayerTests.field<ListView>(form, "ListViewComment");
                ListView ngList = PlayerTests.field<ListView>(form, "lstNGComment");
                ComboBox target = PlayerTests.field<ComboBox>(form, "cmbNGTarget");
                TextBox value = PlayerTests.field<TextBox>(form, "txtNGValue");

                // Index 1 is the comment target and index 0 is the user id, as the NG-user menu
                // below shows. An empty value only produces a prompt and adds nothing.
                target.SelectedIndex = 1;
                Assert.Equal(new[] { "NGコメントを指定してください。" }, PlayerTests.click(form, "BtnNGAddClick"));
                Assert.Equal(0, form.currentFavorInfo.ngList.count);

                list.Items[1].Selected = true;
                PlayerTests.click(form, "TMenuNGCommentSetClick");
                Assert.Equal("spam text", value.Text);
                Assert.Equal(new[] { "NGコメントを追加しました。" }, PlayerTests.click(form, "BtnNGAddClick"));
                Assert.Equal(new[] { "hello world", NG_COMMENT, "more spam", "fine" }, texts(list));
                // Adding an NG sends a FavoriteModifyMessage carrying the favorite's id and file
                // to the main program's port.
                using (TcpClient client = main.AcceptTcpClient())
                using (StreamReader reader = new StreamReader(client.GetStream()))
                {
                    FavoriteModifyMessage message = (FavoriteModifyMessage)PlayerMessage.parse(reader.ReadToEnd());
                    Assert.Equal("TCF1", message.favoriteId);
                    Assert.Equal(favorite, message.fileName);
                }

                list.SelectedItems.Clear();
                list.Items[3].Selected = true;
                PlayerTests.click(form, "TMenuNGUserSetClick");
                Assert.Equal(0, target.SelectedIndex);
                Assert.Equal("c", value.Text);
                // The regex ^(a|c)$ hides the comments by users a and c. Row 2 ("more spam", user
                // b) stays visible because the comment NG only matches "spam text".
                value.Text = "^(a|c)$";
                PlayerTests.field<CheckBox>(form, "chkRegExp").Checked = true;
                PlayerTests.click(form, "BtnNGAddClick");
                Assert.Equal(new[] { NG_COMMENT, NG_COMMENT, "more spam", NG_COMMENT }, texts(list));

                // A separate FavoriteInfo read from disk proves that both entries were saved, the
                // second as a regex.
                FavoriteInfo restarted = new FavoriteInfo("TCF1", favorite);
                restarted.loadFromFile();
                Assert.Equal(2, restarted.ngList.count);
                Assert.Equal(NGInfoType.comment, restarted.ngList.get(0).ngType);
                Assert.True(restarted.ngList.get(1).isRegExp);

                Assert.Equal(new[] { "NGコメントを選択してください。" }, PlayerTests.click(form, "BtnNGDelClick"));
                // Removes the first NG entry, the "spam text" comment rule, which brings row 1
                // back. Deleting all entries then reveals every comment.
                ngList.Items[0].Selected = true;
                PlayerTests.click(form, "BtnNGDelClick");
                Assert.Equal(new[] { NG_COMMENT, "spam text", "more spam", NG_COMMENT }, texts(list));
                PlayerTests.click(form, "BtnNGAllDelClick");
                Assert.Equal(new[] { "hello world", "spam text", "more spam", "fine" }, texts(list));
                Assert.Empty(ngList.Items);
            }
            finally
            {
                form.Close();
                main.Stop();
            }
        }

        /// <summary>
        /// Trace against "Hello World" by user123. A comment rule matches a plain substring, so
        /// "W.rld" is taken literally and fails unless regex is set. An id rule compares the user
        /// id, where "World" fails and the option's "user12" matches user123 as a substring.
        /// </summary>
        [Theory]
        [InlineData(NGInfoType.comment, "World", false, false, true)]
        [InlineData(NGInfoType.comment, "W.rld", false, false, false)]
        [InlineData(NGInfoType.comment, "^Hello W.rld$", true, false, true)]
        [InlineData(NGInfoType.id, "World", false, false, false)]
        [InlineData(NGInfoType.id, "user12", false, true, true)]
        public void ngCheckAppliesFavoriteAndOptionRules(NGInfoType type, string text, bool regExp, bool inOption, bool expected)
        {
            FavoriteInfo favorite = new FavoriteInfo("TCF1", "f.xml");
            OptionInfo option = new OptionInfo();
            NGInfo ngInfo = new NGInfo { ngType = type, text = text, isRegExp = regExp };
            (inOption ? option.ngList : favorite.ngList).add(ngInfo);
            nicoComment comment = new nicoComment("Hello World", "", 1, 100, "", "user123", null, option);

            Assert.Equal(expected, PlayerNGUtils.ngCheck(favorite, option, comment));
        }

        [Fact]
        public void penaltyOutCountsUsersPerFilter()
        {
            FavoriteInfo favorite = new FavoriteInfo("TCF1", "f.xml");
            OptionInfo option = new OptionInfo();
            option.penaltyOutOption.isCountFilter = true;
            // Trace: the command rule "big" has a limit of 1, so u's second comment, with mail "ue
            // big", trips it at once. The count rule has a limit of 3, so v is caught on the third
            // comment. Two users end in the favorite's NG list as penalty-out id entries, with u
            // first.
            option.penaltyOutOption.countFilter = new PenaltyOut { limitCount = 3 };
            option.penaltyOutOption.isCommandFilter = true;
            option.penaltyOutOption.commandFilterList.Add(new PenaltyOut { command = "big", limitCount = 1 });
            PenaltyOutLogic logic = new PenaltyOutLogic(favorite, option);
            Func<string, string, bool> check = (user, mail) =>
                logic.checkCommentNGCheck(new nicoComment("x", "", 1, 100, mail, user, null, option));

            Assert.False(check("u", "red"));
            Assert.True(check("u", "ue big"));
            Assert.False(check("v", ""));
            Assert.False(check("v", ""));
            Assert.True(check("v", ""));
            Assert.Equal(2, logic.ngCount);
            Assert.Equal("u", favorite.ngList.get(0).text);
            Assert.True(favorite.ngList.get(0).isPenultyOut);
            Assert.Equal(NGInfoType.id, favorite.ngList.get(1).ngType);
        }

        [Fact]
        public void penaltyOutInPlayerNeedsTrialAndSavesUser()
        {
            OptionInfo option = new OptionInfo();
            option.penaltyOutOption.isCountFilter = true;
            option.penaltyOutOption.countFilter = new PenaltyOut { limitCount = 2 };
            string favorite = writeFavorite("<penaltyout used=\"True\" />");

            MediaPlayerForm form = PlayerTests.startPlayer(PlayerMode.FAVORITE, favorite, "TCF1", 0, option);
            // Without a saved option file the penalty-out box is disabled and nothing is hidden.
            // After FileSave it is enabled, and both of b's comments are hidden.
            Assert.False(PlayerTests.field<CheckBox>(form, "chkPenaltyOut").Enabled);
            Assert.DoesNotContain(NG_COMMENT, texts(PlayerTests.field<ListView>(form, "ListViewComment")));
            form.Close();

            option.FileSave(Path.GetTempFileName());
            form = PlayerTests.startPlayer(PlayerMode.FAVORITE, favorite, "TCF1", 0, option);
            try
            {

                Assert.True(PlayerTests.field<CheckBox>(form, "chkPenaltyOut").Enabled);
                Assert.Equal(new[] { "hello world", NG_COMMENT, NG_COMMENT, "fine" }, texts(PlayerTests.field<ListView>(form, "ListViewComment")));
                // User b is written into the favorite file as a penalty-out NG entry.
                Assert.Contains("text=\"b\" regexp=\"False\" penaltyout=\"True\"", File.ReadAllText(favorite));

                // NGタブにはペナルティアウトのIDも並び、選んだ行のNGだけが削除される
                PlayerTests.field<TabControl>(form, "tabComment").SelectedTab = PlayerTests.field<TabPage>(form, "NGPage");
                PlayerTests.pump(200);
                ListView ngList = PlayerTests.field<ListView>(form, "lstNGComment");
                Assert.Equal("b", ngList.Items[0].SubItems[1].Text);
                // Adds the comment NG "zz" after b, then deletes row 1. This removes only "zz"
                // from the file and keeps b's entry.
                PlayerTests.field<ComboBox>(form, "cmbNGTarget").SelectedIndex = 1;
                PlayerTests.field<TextBox>(form, "txtNGValue").Text = "zz";
                PlayerTests.click(form, "BtnNGAddClick");
                ngList.Items[1].Selected = true;
                PlayerTests.click(form, "BtnNGDelClick");
                Assert.DoesNotContain("zz", File.ReadAllText(favorite));
                Assert.Contains("text=\"b\" regexp=\"False\" penaltyout=\"True\"", File.ReadAllText(favorite));
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void commentListSortsByColumnAndSeeksOnDoubleClick()
        {
            MediaPlayerForm form = PlayerTests.startPlayer(PlayerMode.FAVORITE, writeFavorite(""), "TCF1");
            try
            {
                ListView list = PlayerTests.field<ListView>(form, "ListViewComment");
                // The first click on column 1 sorts ascending and marks the header with ▲. The
                // second click sorts descending.
                PlayerTests.click(form, "ListViewComment_ColumnClick", new ColumnClickEventArgs(1));
                Assert.Equal(new[] { "fine", "hello world", "more spam", "spam text" }, texts(list));
                Assert.Equal("コメント▲", list.Columns[1].Text);
                PlayerTests.click(form, "ListViewComment_ColumnClick", new ColumnClickEventArgs(1));
                Assert.Equal(new[] { "spam text", "more spam", "hello world", "fine" }, texts(list));

                // After the descending sort, row 1 is "more spam" with vpos 300. Double-clicking
                // it seeks to about 3 seconds.
                list.Items[1].Selected = true;
                PlayerTests.click(form, "ListViewCommentDoubleClick");
                Assert.InRange(form.currentPosition, 3.0, 3.5);
            }
            finally
            {
                form.Close();
            }
        }
    }
}
