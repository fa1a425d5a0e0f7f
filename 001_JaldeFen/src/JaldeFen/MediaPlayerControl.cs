/*
 * Holds one eagerly created instance through which the player shares its options, ini data,
 * command line and live history. The properties start null until startup code such as Main assigns
 * them.
 */
namespace DalvoDex.player
{
	using DalvoDex.overlay.data;
	using DalvoDex.player.data;
	
	/// <summary>
	/// プレイヤー全体で共有する情報（オプション、iniファイル、コマンドライン、実況履歴）
	/// </summary>
	public class MediaPlayerControl
	{
		private static MediaPlayerControl instance = new MediaPlayerControl();
		
		public OptionInfo optionInfo { get; set; }
		public IniFileInfo iniFileInfo { get; set; }
		public CommandLineInfo commandLineInfo { get; set; }
		public RealiveHistoryList realiveHistoryList { get; set; }
		
		private MediaPlayerControl()
		{
		}
		
		public static MediaPlayerControl getInstance()
		{
			return instance;
		}
	}
}
