// Stand-in for the main TCPlayer program, which is not in this repository. A console program that
// speaks to the player with the player's own message classes (DalvoDex.player.message):
//   TCPlayer.exe listen MAINPORT                      prints each message the player sends
//   TCPlayer.exe end PLAYERPORT                       PlayerEnd: the player closes
//   TCPlayer.exe add PLAYERPORT ID NAME FILE          FavoriteAdd: the MEDIA start becomes a favorite
//   TCPlayer.exe option PLAYERPORT OPTIONFILE NGWORD  adds NGWORD to the global NG list of
//                                                     OPTIONFILE (playeroption.xml), saves it and
//                                                     sends OptionModify
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using DalvoDex.overlay.data;
using DalvoDex.player.data;
using DalvoDex.player.message;
using DalvoDex.player.utils;

namespace TCPlayerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            TenUtils.initialize();
            int port = int.Parse(args[1]);
            switch (args[0])
            {
                case "listen":
                    listen(port);
                    return 0;
                case "end":
                    new PlayerEndMessage(0).sendTcp(port);
                    return 0;
                case "add":
                    FavoriteAddMessage add = new FavoriteAddMessage(0);
                    add.favoriteId = args[2];
                    add.favoriteName = args[3];
                    add.fileName = Path.GetFullPath(args[4]);
                    add.registerDate = DateTime.Now;
                    add.sendTcp(port);
                    return 0;
                case "option":
                    OptionInfo optionInfo = new OptionInfo();
                    if (File.Exists(args[2]))
                    {
                        optionInfo.loadFromFile(args[2]);
                    }
                    NGInfo ngInfo = new NGInfo();
                    ngInfo.ngType = NGInfoType.comment;
                    ngInfo.text = args[3];
                    optionInfo.ngList.add(ngInfo);
                    optionInfo.FileSave(args[2]);
                    OptionModifyMessage option = new OptionModifyMessage(0);
                    option.optionInfo = optionInfo;
                    option.sendTcp(port);
                    return 0;
            }
            Console.Error.WriteLine("usage: TCPlayer.exe listen|end|add|option PORT ...");
            return 2;
        }

        // メインのポートで待ち受け、受信したメッセージを1行ずつ表示する
        static void listen(int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + port);
            while (true)
            {
                string text;
                using (TcpClient client = listener.AcceptTcpClient())
                using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8))
                {
                    text = reader.ReadToEnd();
                }
                PlayerMessage message = PlayerMessage.parse(text);
                StringBuilder line = new StringBuilder(message.GetType().Name);
                foreach (PropertyInfo property in message.GetType().GetProperties())
                {
                    line.Append(' ').Append(property.Name).Append('=').Append(property.GetValue(message, null));
                }
                Console.WriteLine(line);
            }
        }
    }
}
