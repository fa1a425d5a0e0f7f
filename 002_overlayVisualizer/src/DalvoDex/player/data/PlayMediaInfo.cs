/*
 * Plain data for one playable media: its PlayerMediaType, a file name, a DVD drive and a TrackInfo
 * list. There are no defaults, so trackList starts null.
 */
using System.Collections.Generic;
using DalvoDex.player.core;

namespace DalvoDex.player.data {
    /// <summary>
    /// お気に入りで再生するメディアの情報（ファイル、またはDVDのトラック）
    /// </summary>
    public class PlayMediaInfo {
        #region [プロパティ]
        public PlayerMediaType mediaType { get; set; }
        public string fileName { get; set; }
        public string DVDDrive { get; set; }
        public List<TrackInfo> trackList { get; set; }
        #endregion
    }
}
