// Example: does the main TCPlayer program's part around its dialogs and no more. It opens
// OptionDlg, EditFavorite or EditDvdFavorite on a file and, on OK, saves what the dialog returns
// the way the player reads it. The favorite dialogs get the player's options and, where they enable
// the overlay at the shareware level the dialogs check, its live-history list.
//   Dialogs.exe option PLAYEROPTION.XML                 options (the player's playeroption.xml)
//   Dialogs.exe favorite FAVORITE.XML [PLAYEROPTION.XML] a favorite on a media file
//   Dialogs.exe dvd FAVORITE.XML [PLAYEROPTION.XML]      a favorite on a DVD
// and, as the overlay does with the 2ch client, lists boards and threads, reads a thread, posts to
// it and reads the post back, logging the thread reads through a Logger registered with LogFactory:
//   Dialogs.exe 2ch COOKIE2CH.XML
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DalvoDex.overlay.data;
using DalvoDex.player;
using DalvoDex.player.data;
using DalvoDex.player.utils;
using Quarivex.lib.lib2ch;
using Quarivex.lib.log;

namespace DialogsExample
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            TenUtils.initialize();
            string file = Path.GetFullPath(args[1]);
            MediaPlayerControl control = MediaPlayerControl.getInstance();
            control.optionInfo = new OptionInfo();
            control.iniFileInfo = new IniFileInfo();
            if (args[0] == "2ch")
            {
                read2ch(file);
                return;
            }
            if (args[0] == "option")
            {
                if (File.Exists(file))
                {
                    control.optionInfo.loadFromFile(file);
                }
                if (new OptionDlg(control.optionInfo).ShowDialog() == DialogResult.OK)
                {
                    control.optionInfo.FileSave(file);
                }
                return;
            }
            if (args.Length > 2)
            {
                control.optionInfo.loadFromFile(Path.GetFullPath(args[2]));
            }
            OptionInfo option = control.optionInfo;
            if (ShareCodeUtils.isShareLevel5(option) && option.overlayOption.isOverlayEnabled)
            {
                // as the player loads it (MediaPlayerForm.loadOverlayFile): a history that can't be read is reported
                // and the dialog opens without it
                RealiveHistoryList2 history = new RealiveHistoryList2(option);
                string historyFile = option.overlayOption.overlayPath + "\\dalvodex_history.xml";
                try
                {
                    history.loadFromFile4(historyFile);
                    if (history.FileVersion < RealiveHistoryList2.newformat_version)
                    {
                        history.loadFromFile(historyFile);
                    }
                    control.realiveHistoryList = history;
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("実況履歴情報のロードに失敗しました。(原因：" + ex.Message + ")");
                }
            }
            FavoriteInfo favorite = new FavoriteInfo((string)null, file);
            favorite.loadFromFile();
            Form dialog = args[0] == "dvd" ? (Form)new EditDvdFavorite(favorite, new FavoriteList(null))
                                           : new EditFavorite(favorite, new FavoriteList(null));
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                favorite.saveToFile(Path.GetDirectoryName(file));
            }
        }

        static void read2ch(string cookieFile)
        {
            Cookie2chList.getInstance().FileName = cookieFile;
            Cookie2chList.getInstance().LoadFile();
            ConsoleLogger logger = new ConsoleLogger();
            LogFactory.addLog("2ch", logger);
            logger.start();
            List<Board2chInfo> menu = new Lib2ch().getBoardInfoList();
            foreach (Board2chInfo category in menu)
            {
                Console.WriteLine(category);
                category.boardList.ForEach(board => Console.WriteLine("  " + board));
            }
            Board2chInfo first = menu[0].boardList[0];
            List<ThreadListInfo> threads = first.getThreadList();
            threads.ForEach(thread => Console.WriteLine("thread: " + thread.threadTitle + " (" + thread.count + ")"));
            ThreadInfo threadInfo = new ThreadInfo(threads[0]);
            threadInfo.logger = LogFactory.getLog("2ch");
            threadInfo.getArticleInfoList().ForEach(article => Console.WriteLine(article.no + ": " + article.contents));
            int result = threadInfo.write(new Form(), "", "sage", "例からの書き込み " + DateTime.Now.ToString("HH:mm:ss"), DateTimeOffset.Now.ToUnixTimeSeconds());
            Console.WriteLine("write: " + result + " " + threadInfo.ErrorMessage);
            threadInfo.getArticleInfoList().ForEach(article => Console.WriteLine(article.no + ": " + article.contents));
            logger.end();
        }

        // ログを標準出力に書くロガー
        class ConsoleLogger : Logger
        {
            public override void logWrite(LoggerInfo loggerInfo)
            {
                Console.WriteLine("[log " + loggerInfo.level + "] " + loggerInfo.content.Replace("\n", " / "));
            }

            public override void close()
            {
                Console.WriteLine("[log closed]");
            }
        }
    }
}
