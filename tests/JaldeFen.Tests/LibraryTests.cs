/*
 * Checks several library helpers in isolation. It covers the rejection message for malformed
 * shareware codes, parsing a 2ch dat file with a broken line, and atomic file saving through
 * SaveFileUtils. It also checks that version numbers read the same under a comma-decimal culture,
 * and that settings round-trip through TCPlayer.ini.
 */
using System;
using System.IO;
using System.Text;
using DalvoDex.overlay.data;
using DalvoDex.player.data;
using DalvoDex.player.utils;
using evrolin.shareware;
using Quarivex.lib.lib2ch;
using Xunit;

namespace JaldeFen.Tests
{
    public class LibraryTests
    {
        [Theory]
        [InlineData(null)]
        [InlineData("ABCDE-ABCDE-ABCDE")]
        [InlineData("abcde-abcde-abcde-abcde")]
        [InlineData("00000-00000-00000-00001")]
        public void codeAnalyzeRefusesMalformedCodes(string code)
        {
            // Every malformed input, including null, must end in the same message.
            Exception e = Assert.ThrowsAny<Exception>(() => new CodeLogic().codeAnalyze(code));
            Assert.Equal("不正なシェアウェアコードです。", e.Message);
        }

        [Fact]
        public void threadInfoReadsDatFile()
        {
            string file = Path.GetTempFileName();
            // The middle line has no separators and must be skipped, which leaves 2 articles. The
            // thread title comes from the first line's last field.
            File.WriteAllText(file,
                "名無し<>sage<>2012/01/02(月) 03:04:05.67 ID:abc123<> 一つ目 <>スレタイ\n" +
                "壊れた行\n" +
                "太郎<><>2012/01/02(月) 03:04:09.00 ID:def456<> 二つ目 <>\n", Encoding.UTF8);
            ThreadInfo thread = new ThreadInfo("", "http://example.2ch.net/test/read.cgi/news/123/");

            var list = thread.loadFile(file);

            Assert.Equal(2, list.Count);
            Assert.Equal("スレタイ", thread.threadTitle);
            Assert.Equal("abc123", list[0].id);
            Assert.Equal(" 二つ目 ", list[1].contents);
            Assert.Equal(new DateTime(2012, 1, 2, 3, 4, 9), list[1].date);
        }

        [Fact]
        public void failedSaveKeepsTheOldFileAndReleasesTheLock()
        {
            string file = Path.Combine(PlayerTests.tempDir(), "favorite.xml");
            File.WriteAllText(file, "old");
            // The writer writes "half" and then throws. The original file must still read "old",
            // and a second save must then succeed.
            Assert.ThrowsAny<Exception>(() => SaveFileUtils.saveToFile("test", file, name => { File.WriteAllText(name, "half"); throw new IOException(); }));
            Assert.Equal("old", File.ReadAllText(file));

            SaveFileUtils.saveToFile("test", file, name => File.WriteAllText(name, "new"));
            Assert.Equal("new", File.ReadAllText(file));
        }

        [Fact]
        public void fixedVersionsAreReadAlikeInEveryCulture()
        {
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // In de-DE the comma is the decimal separator, so these checks confirm that "5.2" and
            // "3.5" are read culture-independently. The previous culture is restored in finally.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                string file = Path.GetTempFileName();
                new OptionInfo().FileSave(file);
                OptionInfo option = new OptionInfo();
                option.loadFromFile(file);
                Assert.Equal(5.2M, option.FileVersion);

                RealiveHistoryList history = new RealiveHistoryList(option);
                history.loadFromFile(HistoryTests.exampleHistory());
                Assert.Equal(3.5M, history.FileVersion);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void iniFileInfoSavesAndLoadsBack()
        {
            TenUtils.initialize();
            string iniFile = TenUtils.getStartupPath() + @"\TCPlayer.ini";
            // Deletes any existing ini file so the load sees only what saveToFile wrote.
            File.Delete(iniFile);
            IniFileInfo saved = new IniFileInfo();
            saved.left = 12;
            saved.volume = 77;
            saved.movieDirectory = @"C:\movie";
            saved.graphViewIniInfo.height = 333;
            saved.regExpIniInfo.nicoPlayer = "player=(?<playerId>[0-9]+)";
            saved.saveToFile();

            IniFileInfo loaded = new IniFileInfo();
            loaded.loadFromFile();

            Assert.Equal(12, loaded.left);
            Assert.Equal(77, loaded.volume);
            // height was never set, so it loads as 600. The unset commentDirectory loads as null.
            Assert.Equal(600, loaded.height);
            Assert.Equal(@"C:\movie", loaded.movieDirectory);
            Assert.Null(loaded.commentDirectory);
            Assert.Equal(333, loaded.graphViewIniInfo.height);
            Assert.Equal("player=(?<playerId>[0-9]+)", loaded.regExpIniInfo.nicoPlayer);
        }
    }
}
