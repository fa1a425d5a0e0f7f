/*
 * Listens on a loopback port on a background thread, reads each connection to its end, parses the
 * text with PlayerMessage.parse and raises the matching event on the form's UI thread through
 * BeginInvoke. doStart must be called before doEnd. doEnd stops the listener, which makes the
 * blocked accept throw SocketException or ObjectDisposedException, and either one ends the loop.
 */
namespace DalvoDex.player.message
{
	using System;
	using System.IO;
	using System.Net;
	using System.Net.Sockets;
	using System.Text;
	using System.Threading;
	using System.Windows.Forms;
	
	/// <summary>
	/// 外部プロセスからのメッセージを受信し、UIスレッドでイベントを発生させるワーカー
	/// </summary>
	public class PlayerMessageWorker
	{
		private Control form;
		private TcpListener listener;
		private Thread thread;
		
		public event Action<FavoriteAddMessage> onFavoriteAdd;
		public event Action<PlayerEndMessage> onPlayerEnd;
		public event Action<OptionModifyMessage> onOptionModify;
		
		public PlayerMessageWorker(Control form, int tcpPort)
		{
			this.form = form;
			listener = new TcpListener(IPAddress.Loopback, tcpPort);
		}
		
		// 受信を開始する
		public void doStart()
		{
			listener.Start();
			thread = new Thread(run);
			// As a background thread it does not keep the process alive after the forms close.
			thread.IsBackground = true;
			thread.Start();
		}
		
		// 受信を終了する
		public void doEnd()
		{
			listener.Stop();
		}
		
		private void run()
		{
			while (true) {
				string text;
				try {
					using (TcpClient client = listener.AcceptTcpClient())
					using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8)) {
						// ReadToEnd returns only when the sender closes the connection, which
						// sendTcp does after its single write.
						text = reader.ReadToEnd();
					}
				} catch (IOException) {
					// 読み込み中に切断されたメッセージは捨てる
					continue;
				} catch (SocketException) {
					return;
				} catch (ObjectDisposedException) {
					return;
				}
				
				PlayerMessage message;
				try {
					message = PlayerMessage.parse(text);
				} catch (Exception) {
					// Text that fails to parse, such as an unknown type or a missing key, is
					// skipped and the loop waits for the next connection.
					continue;
				}
				// BeginInvoke queues raise on the UI thread without waiting, so the listener goes
				// straight back to accepting.
				form.BeginInvoke(new MethodInvoker(delegate { raise(message); }));
			}
		}
		
		private void raise(PlayerMessage message)
		{
			// FavoriteModifyMessage and GroupModifyMessage have no event here, so they fall
			// through all three checks and are ignored.
			if (message is FavoriteAddMessage) {
				if (onFavoriteAdd != null) onFavoriteAdd((FavoriteAddMessage)message);
			} else if (message is PlayerEndMessage) {
				if (onPlayerEnd != null) onPlayerEnd((PlayerEndMessage)message);
			} else if (message is OptionModifyMessage) {
				if (onOptionModify != null) onOptionModify((OptionModifyMessage)message);
			}
		}
	}
}
