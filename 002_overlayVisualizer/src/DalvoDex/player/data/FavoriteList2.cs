/*
 * Builds the favorite list from a folder by loading each .xml file in it as one FavoriteInfo. Each
 * call first empties the previous contents.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DalvoDex.player.data {
    /// <summary>
    /// お気に入りフォルダにあるお気に入りファイル（1ファイル1お気に入り）の一覧
    /// </summary>
    public class FavoriteList2 {
        public List<FavoriteInfo> itemlist { get; private set; }

        public FavoriteList2() {
            itemlist = new List<FavoriteInfo>();
        }

        /// <summary>
        /// お気に入りフォルダのお気に入りファイルをすべて読み込む
        /// </summary>
        public void loadFromFile(string favoritePath) {
            itemlist.Clear();
            foreach (string file in Directory.GetFiles(favoritePath, "*.xml")) {
                // If loadFromFile throws, the exception leaves the loop and the list holds only
                // the files read before it.
                FavoriteInfo favoriteInfo = new FavoriteInfo((string)null, file);
                favoriteInfo.loadFromFile();
                itemlist.Add(favoriteInfo);
            }
        }
    }
}
