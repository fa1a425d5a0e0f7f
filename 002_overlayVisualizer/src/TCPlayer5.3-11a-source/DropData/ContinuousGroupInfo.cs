using System.Collections.Generic;
using System.Windows.Forms;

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

        public ContinuousGroupInfo()
        {
            favoriteList = new List<FavoriteInfo>();
        }

        public override string ToString()
        {
            return groupName;
        }

    }
}
