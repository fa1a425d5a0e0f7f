/*
 * A thin wrapper over a List of NGInfo that adds index-based get, add, remove and clear. itemlist
 * is public, so callers can also change it directly.
 */
using System.Collections.Generic;
using DalvoDex.overlay.data;

namespace DalvoDex.player.data {
    /// <summary>
    /// NG情報（NGInfo）のリスト
    /// </summary>
    public class NGInfoList {
        public List<NGInfo> itemlist;
        #region [プロパティ]
        public int count {
            get { return itemlist.Count; }
        }
        #endregion
        #region [メソッド]
        public NGInfoList() {
            itemlist = new List<NGInfo>();
        }

        public NGInfo get(int index) {
            return itemlist[index];
        }

        /// <summary>
        /// Returns the new item's index, which is Count minus one after the append: 0 for the first
        /// item, 1 for the second.
        /// </summary>
        public int add(NGInfo ngInfo) {
            itemlist.Add(ngInfo);
            return itemlist.Count - 1;
        }

        public void remove(int index) {
            itemlist.RemoveAt(index);
        }

        public void clear() {
            itemlist.Clear();
        }
        #endregion
    }
}
