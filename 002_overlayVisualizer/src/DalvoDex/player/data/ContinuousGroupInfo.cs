/*
 * Holds one continuous-play group (its id, name, favorites and optional player settings) and moves
 * it to and from an XML file laid out as a grouplist with one group. loadFromFile fills the fields
 * from groupFileName and remembers that name, and saveToFile uses it to pick the target path.
 * Saving wraps the group in a one-element ContinuousGroupList and hands its FileSave to
 * SaveFileUtils. savePlayerInfo writes the player element that loading reads back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DalvoDex.player.utils;

namespace DalvoDex.player.data
{
    public class ContinuousGroupInfo
    {
        /// <summary>
        /// 连播组内的favorite列表
        /// </summary>
        public List<FavoriteInfo> favoriteList { get; private set; }
        /// <summary>
        /// 连播组id
        /// </summary>
        public string groupId { get; set; }
        /// <summary>
        /// 连播组名称
        /// </summary>
        public string groupName { get; set; }
        /// <summary>
        /// toolstrip menu item
        /// </summary>
        public ToolStripMenuItem menuItem { get; set; }

        /// <summary>
        /// 連続再生リストファイル名
        /// </summary>
        public string groupFileName { get; set; }
        /// <summary>
        /// Set to true after each saveToFile and never reset in this class.
        /// </summary>
        public bool isGroupFileChange { get; set; }
        public PlayerInfo playerInfo { get; set; }
        // 読み込んだファイル名（相対パスはカレントフォルダから読み込んだもの）
        private string loadedFileName;

        public ContinuousGroupInfo()
        {
            favoriteList = new List<FavoriteInfo>();
        }

        /// <summary>
        /// 連続再生リストファイル（grouplist形式に1件のgroup）を読み込む
        /// </summary>
        public void loadFromFile()
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver keeps the load from resolving external resources the file refers to.
            doc.XmlResolver = null;
            doc.Load(groupFileName);
            // Only the first group under grouplist is read, and attributes missing from it come
            // back as empty strings.
            XmlElement group = (XmlElement)doc.SelectSingleNode("/grouplist/group");
            groupId = group.GetAttribute("id");
            groupName = group.GetAttribute("name");
            // The list is cleared first so that reloading replaces the favorites instead of
            // appending to them.
            favoriteList.Clear();
            foreach (XmlElement favorite in group.SelectNodes("favorite"))
            {
                FavoriteInfo favorInfo = new FavoriteInfo(favorite.GetAttribute("id"), favorite.GetAttribute("file"));
                favorInfo.favoriteName = favorite.GetAttribute("name");
                favoriteList.Add(favorInfo);
            }
            XmlElement player = (XmlElement)group.SelectSingleNode("player");
            // The player element is optional, and when it is absent playerInfo keeps whatever
            // value it had before.
            if (player != null)
            {
                playerInfo = new PlayerInfo();
                FavoriteInfo.readIntAttributes(player, playerInfo, FavoriteInfo.playerInfoNames);
            }
            loadedFileName = groupFileName;
        }

        /// <summary>
        /// 連続再生リストファイルを保存する
        /// </summary>
        public void saveToFile(string groupPath)
        {
            // A rooted name, or the same name that was loaded, is used as is; any other name is
            // taken relative to groupPath, so groupPath C:\lists and name a.xml give
            // C:\lists\a.xml.
            string stFileName = (Path.IsPathRooted(groupFileName) || groupFileName == loadedFileName) ? groupFileName : groupPath + "\\" + groupFileName;
            ContinuousGroupList list = new ContinuousGroupList(null);
            list.groupList.Add(this);
            SaveFileUtils.saveToFile("連続再生リストファイル", stFileName, list.FileSave);
            isGroupFileChange = true;
        }

        internal void savePlayerInfo(XmlTextWriter writer)
        {
            // With no player settings no element is written, which matches the optional read in
            // loadFromFile.
            if (playerInfo == null)
            {
                return;
            }
            writer.WriteStartElement("player");
            FavoriteInfo.writeIntAttributes(writer, playerInfo, FavoriteInfo.playerInfoNames);
            writer.WriteEndElement();
        }

        public override string ToString()
        {
            return groupName;
        }

    }
}
