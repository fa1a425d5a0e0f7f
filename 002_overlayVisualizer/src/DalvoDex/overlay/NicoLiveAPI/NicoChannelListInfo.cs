/*
 * Describes one entry of a channel list: its type, numbers, name, video id and a separate
 * thread-info object. The radio and BS subclasses only preset channelType (radio also adds
 * radikoId), and clone copies an entry memberwise, then gives the copy its own thread info so
 * edits to one never reach the other.
 */
namespace DalvoDex.overlay.NicoLiveAPI
{
	#region チャンネルデータ
	public class NicoChannelListInfo
	{
		public NicoChannelType channelType { get; internal set; }
		public int channelId { get; set; }
		public int no { get; set; }
		public string channelName { get; set; }
		public string videoId { get; set; }
		public NicoChannelListThreadInfo threadInfo { get; internal set; }

		/// <summary>
		/// Every entry starts as tv with an empty thread info; the subclass constructors run after
		/// this one and overwrite channelType.
		/// </summary>
		public NicoChannelListInfo()
		{
			threadInfo = new NicoChannelListThreadInfo();
			channelType = NicoChannelType.tv;
		}

		public NicoChannelListInfo clone()
		{
			// ラジオ・BSの派生クラスは型とradikoIdごと複製する
			NicoChannelListInfo info = (NicoChannelListInfo)this.MemberwiseClone();
			// Without this, the memberwise copy would share the source's thread-info instance.
			info.threadInfo = this.threadInfo.clone();
			return info;
		}
	}
	public class NicoChannelListThreadInfo
	{
		/// <summary>
		/// 記事ID
		/// </summary>
		public string threadId { get; set; }
		/// <summary>
		/// 記事の件数
		/// </summary>
		public string lastRes { get; set; }
		/// <summary>
		/// チャンネルのみでコミュニティ記事本文はforce:1
		/// </summary>
		public string force { get; set; }

		public NicoChannelListThreadInfo clone()
		{
			return new NicoChannelListThreadInfo()
			{
				force = this.force,
				lastRes = this.lastRes,
				threadId = this.threadId
			};
		}
	}//チャンネル＆スレッド情報クラス
	public class NicoRadioChannelListInfo : NicoChannelListInfo
	{
		/// <summary>
		/// ラジオ番組詳細取得用のID
		/// </summary>
		public string radikoId { get; set; }
		public NicoRadioChannelListInfo()
		{
			channelType = NicoChannelType.radio;
		}
	}
	public class NicoBsChannelListInfo : NicoChannelListInfo
	{
		public NicoBsChannelListInfo()
		{
			channelType = NicoChannelType.bs;
		}
	}
	#endregion
}
