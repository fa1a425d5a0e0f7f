/*
 * Turns messages between the player and the main program into URL-encoded name=value lines, sends
 * each one over its own loopback TCP connection, and rebuilds it on receipt. sendTcp puts the
 * concrete class name and the sender port into a dictionary, lets the subclass add its fields
 * through write, then encodes and sends the result. parse splits the received text back into a
 * dictionary, picks the subclass from the "type" value and lets it fill its fields through read. A
 * subclass's write and read must use the same keys, because read looks each one up by name.
 * FavoriteAddMessage chains to FavoriteModifyMessage, so both sets of keys travel together.
 */
namespace DalvoDex.player.message
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Net;
	using System.Net.Sockets;
	using System.Text;
	using System.Web;
	using DalvoDex.player.data;
	
	/// <summary>
	/// プレイヤーとメインプログラムの間のメッセージ。
	/// 1接続に1メッセージ：UTF-8の「名前=値」（値はURLエンコード）を1行ずつ送り、接続を閉じる。
	/// 1行目は「type=メッセージ名」、2行目は送信元のポート「port=番号」。
	/// </summary>
	public abstract class PlayerMessage
	{
		/// <summary>
		/// formatDate and parseDate share this pattern and the invariant culture, so a date written
		/// by one side parses on the other whatever the locale; fractional seconds are dropped on
		/// the way.
		/// </summary>
		private const string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";
		
		// 送信元のTCPポート
		public int tcpPort { get; set; }
		
		protected PlayerMessage(int tcpPort)
		{
			this.tcpPort = tcpPort;
		}
		
		// メッセージを指定ポートで待ち受けているプロセスに送信する（待ち受けがない場合は送らない）
		public void sendTcp(int port)
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			// GetType().Name gives the concrete class name, for example "FavoriteAddMessage", and
			// it must match a case label in parse; renaming a subclass stops it from being
			// received.
			values["type"] = GetType().Name;
			values["port"] = tcpPort.ToString();
			// write runs after "type" and "port" are set, so a subclass that wrote either key
			// would overwrite it.
			write(values);
			
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, string> pair in values) {
				// URL-encoding keeps '\n' and '=' inside a value from breaking a line, and a null
				// value is sent as an empty string, so read gets "" and not null. Keys are not
				// encoded and must not contain '=' or '\n'.
				text.Append(pair.Key).Append('=').Append(HttpUtility.UrlEncode(pair.Value ?? "")).Append('\n');
			}
			byte[] data = Encoding.UTF8.GetBytes(text.ToString());
			
			// 受信側に届かない（待ち受けていない、途中で切断された）メッセージは捨てる
			using (TcpClient client = new TcpClient()) {
				try {
					// Only loopback is used. When nothing listens on the port, the SocketException
					// is swallowed and the message is silently dropped; an IOException while
					// writing is dropped the same way.
					client.Connect(IPAddress.Loopback, port);
					// The receiver reads to end of stream, so disposing the client after this
					// write is what marks the end of the message.
					client.GetStream().Write(data, 0, data.Length);
				} catch (SocketException) {
				} catch (IOException) {
				}
			}
		}
		
		protected virtual void write(Dictionary<string, string> values)
		{
		}
		
		protected virtual void read(Dictionary<string, string> values)
		{
		}
		
		// 受信したテキストからメッセージを作成する
		public static PlayerMessage parse(string text)
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			foreach (string line in text.Split('\n')) {
				// index > 0 skips the empty element left by the trailing '\n' and any line that
				// starts with '='. Only the first '=' splits a line, and a repeated key keeps its
				// last value.
				int index = line.IndexOf('=');
				if (index > 0) {
					values[line.Substring(0, index)] = HttpUtility.UrlDecode(line.Substring(index + 1));
				}
			}
			
			PlayerMessage message;
			// A missing "port" or "type" key throws KeyNotFoundException and a non-numeric port
			// throws FormatException; PlayerMessageWorker drops messages that fail here.
			int port = int.Parse(values["port"]);
			switch (values["type"]) {
				case "PlayerEndMessage":
					message = new PlayerEndMessage(port);
					break;
				case "FavoriteAddMessage":
					message = new FavoriteAddMessage(port);
					break;
				case "FavoriteModifyMessage":
					message = new FavoriteModifyMessage(port);
					break;
				case "GroupModifyMessage":
					message = new GroupModifyMessage(port);
					break;
				case "OptionModifyMessage":
					message = new OptionModifyMessage(port);
					break;
				default:
					// Types are matched by exact class name, so a FavoriteAddMessage is never
					// built as its base FavoriteModifyMessage.
					throw new Exception("不明なメッセージです。（" + values["type"] + "）");
			}
			// Fields are filled only after the subclass is chosen; a key missing for that subclass
			// throws from read.
			message.read(values);
			return message;
		}
		
		protected static string formatDate(DateTime date)
		{
			return date.ToString(DATE_FORMAT, CultureInfo.InvariantCulture);
		}
		
		protected static DateTime parseDate(string text)
		{
			return DateTime.ParseExact(text, DATE_FORMAT, CultureInfo.InvariantCulture);
		}
	}
	
	/// <summary>
	/// プレイヤーの終了（プレイヤー→メイン：終了した、メイン→プレイヤー：終了せよ）
	/// </summary>
	public class PlayerEndMessage : PlayerMessage
	{
		public PlayerEndMessage(int tcpPort) : base(tcpPort)
		{
		}
	}
	
	/// <summary>
	/// お気に入りファイルを変更した（プレイヤー→メイン）
	/// </summary>
	public class FavoriteModifyMessage : PlayerMessage
	{
		public string favoriteId { get; set; }
		public string favoriteName { get; set; }
		public string fileName { get; set; }
		
		public FavoriteModifyMessage(int tcpPort) : base(tcpPort)
		{
		}
		
		protected override void write(Dictionary<string, string> values)
		{
			values["favoriteId"] = favoriteId;
			values["favoriteName"] = favoriteName;
			values["fileName"] = fileName;
		}
		
		protected override void read(Dictionary<string, string> values)
		{
			favoriteId = values["favoriteId"];
			favoriteName = values["favoriteName"];
			fileName = values["fileName"];
		}
	}
	
	/// <summary>
	/// 新規再生中のメディアをお気に入りに登録した（メイン→プレイヤー）
	/// </summary>
	public class FavoriteAddMessage : FavoriteModifyMessage
	{
		public DateTime registerDate { get; set; }
		
		public FavoriteAddMessage(int tcpPort) : base(tcpPort)
		{
		}
		
		protected override void write(Dictionary<string, string> values)
		{
			base.write(values);
			// Written with DATE_FORMAT and parsed back by parseDate in read below, so registerDate
			// survives to the second only.
			values["registerDate"] = formatDate(registerDate);
		}
		
		protected override void read(Dictionary<string, string> values)
		{
			base.read(values);
			registerDate = parseDate(values["registerDate"]);
		}
	}
	
	/// <summary>
	/// 連続再生リストファイルを変更した（プレイヤー→メイン）
	/// </summary>
	public class GroupModifyMessage : PlayerMessage
	{
		public string groupId { get; set; }
		public string groupName { get; set; }
		public string fileName { get; set; }
		
		public GroupModifyMessage(int tcpPort) : base(tcpPort)
		{
		}
		
		protected override void write(Dictionary<string, string> values)
		{
			values["groupId"] = groupId;
			values["groupName"] = groupName;
			values["fileName"] = fileName;
		}
		
		protected override void read(Dictionary<string, string> values)
		{
			groupId = values["groupId"];
			groupName = values["groupName"];
			fileName = values["fileName"];
		}
	}
	
	/// <summary>
	/// オプションを変更した（メイン→プレイヤー）：変更後のplayeroption.xmlの内容を送る
	/// </summary>
	public class OptionModifyMessage : PlayerMessage
	{
		public OptionInfo optionInfo { get; set; }
		
		public OptionModifyMessage(int tcpPort) : base(tcpPort)
		{
		}
		
		protected override void write(Dictionary<string, string> values)
		{
			// The options are serialized by saving them to a temporary file and reading it back as
			// UTF-8 text; finally deletes the file even when saving throws.
			string file = Path.GetTempFileName();
			try {
				optionInfo.FileSave(file);
				values["option"] = File.ReadAllText(file, Encoding.UTF8);
			} finally {
				File.Delete(file);
			}
		}
		
		protected override void read(Dictionary<string, string> values)
		{
			string file = Path.GetTempFileName();
			try {
				// This reverses write: the text goes to a temporary file, a new OptionInfo loads
				// it, and the file is deleted even if loading throws, in which case the exception
				// reaches parse's caller.
				File.WriteAllText(file, values["option"], Encoding.UTF8);
				optionInfo = new OptionInfo();
				optionInfo.loadFromFile(file);
			} finally {
				File.Delete(file);
			}
		}
	}
}
