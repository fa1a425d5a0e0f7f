/*
 * Tests the TCP messages passed between the player and the main program. Helpers open a listener
 * on an ephemeral loopback port and parse the single message a client sends before closing. The
 * first test round-trips a GroupModifyMessage and then sends to a closed port. The second starts a
 * player on a known port and sends it favorite-add, option-change and end messages. It then reads
 * the messages the player sends back to the listener registered as mainTcpPort.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using DalvoDex.overlay.data;
using DalvoDex.player;
using DalvoDex.player.data;
using DalvoDex.player.message;
using Xunit;

namespace JaldeFen.Tests
{
    public class MessageTests
    {
        static TcpListener listen()
        {
            // Port 0 makes the OS choose a free port, which port() then reads.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            return listener;
        }

        static int port(TcpListener listener)
        {
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        static PlayerMessage receive(TcpListener listener)
        {
            using (TcpClient client = listener.AcceptTcpClient())
            using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8))
            {
                // ReadToEnd returns once the sender closes the connection, so each accept yields
                // exactly one message.
                return PlayerMessage.parse(reader.ReadToEnd());
            }
        }

        [Fact]
        public void sendTcpDeliversFieldsToListenerAndDropsWhenNobodyListens()
        {
            TcpListener listener = listen();
            // The name includes & and = to show that these characters survive serialization and
            // parsing.
            GroupModifyMessage sent = new GroupModifyMessage(1234) { groupId = "TCG1", groupName = "名前 & =", fileName = @"C:\group\g.xml" };
            sent.sendTcp(port(listener));
            GroupModifyMessage received = (GroupModifyMessage)receive(listener);
            Assert.Equal(1234, received.tcpPort);
            Assert.Equal("TCG1", received.groupId);
            Assert.Equal("名前 & =", received.groupName);
            Assert.Equal(@"C:\group\g.xml", received.fileName);

            // After Stop, nothing listens on this port, and sending the end message must not
            // throw.
            int closed = port(listener);
            listener.Stop();
            new PlayerEndMessage(1234).sendTcp(closed);
        }

        [Fact]
        public void playerHandlesMessagesFromMainProgram()
        {
            string dir = PlayerTests.tempDir();
            string media = PlayerTests.writeFavorite(dir,
                "<chat no=\"1\" vpos=\"50\" date=\"1293840000\" user_id=\"a\">good</chat>" +
                "<chat no=\"2\" vpos=\"90\" date=\"1293840060\" user_id=\"b\">bad word</chat>");
            // Reserves a free port and releases it so the player can listen on that port.
            TcpListener free = listen();
            int playerPort = port(free);
            free.Stop();
            TcpListener main = listen();

            MediaPlayerForm form = PlayerTests.startPlayer(PlayerMode.MEDIA, media, null, playerPort);
            MediaPlayerControl.getInstance().iniFileInfo.mainTcpPort = port(main);
            ListView list = PlayerTests.field<ListView>(form, "ListViewComment");

            string saved = Path.Combine(dir, "saved.xml");
            // Adding the favorite sets the window title to the favorite's name and writes the
            // favorite file with id TCF9.
            new FavoriteAddMessage(0) { favoriteId = "TCF9", favoriteName = "added", fileName = saved, registerDate = DateTime.Now }.sendTcp(playerPort);
            PlayerTests.pump(1000);
            Assert.Equal("added", form.Text);
            Assert.Contains("id=\"TCF9\"", File.ReadAllText(saved));

            OptionInfo option = new OptionInfo();
            option.ngList.add(new NGInfo { ngType = NGInfoType.comment, text = "bad" });
            // An option NG word "bad" must hide the second comment in the list while leaving
            // "good" visible.
            new OptionModifyMessage(0) { optionInfo = option }.sendTcp(playerPort);
            PlayerTests.pump(1000);
            Assert.Equal("good", list.Items[0].SubItems[1].Text);
            Assert.NotEqual("bad word", list.Items[1].SubItems[1].Text);

            // The end message disposes the form. The main listener then receives a
            // FavoriteModifyMessage followed by a PlayerEndMessage, in that order.
            new PlayerEndMessage(0).sendTcp(playerPort);
            PlayerTests.pump(1000);
            Assert.True(form.IsDisposed);
            FavoriteModifyMessage modified = (FavoriteModifyMessage)receive(main);
            Assert.Equal("TCF9", modified.favoriteId);
            Assert.IsType<PlayerEndMessage>(receive(main));
            main.Stop();
        }
    }
}
