/*
 * Keeps the named groups of favorites used for continuous playback and persists them to
 * grouplist.xml in the startup folder. loadFromFile rebuilds groupList from that file and resolves
 * each favorite ID through the FavoriteList given to the constructor, so favorites must be loaded
 * first. saveToFile hands FileSave to SaveFileUtils as the writer. Group IDs and names must be
 * unique: the checks used during loading are public for callers that edit groups. Errors go to the
 * shared ErrorInfo instance, which both load and save clear first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DalvoDex.player.utils;
using System.Xml;
using System.IO;

namespace DalvoDex.player.data
{
    public class ContinuousGroupList
    {
        private const string group_file = "grouplist.xml";
        private const string file_version_4 = "4.0";


        private const string file_version = file_version_4;


        public List<ContinuousGroupInfo> groupList { get; private set; }
        public System.Windows.Forms.ToolStripMenuItem topMenuItem { get; set; }
        /// <summary>
        /// Lookup source for the favorite IDs in the group file. An ID it cannot resolve makes the
        /// load fail.
        /// </summary>
        private FavoriteList favoriteList;

        public ContinuousGroupList(FavoriteList favoriteList)
        {
            groupList = new List<ContinuousGroupInfo>();
            this.favoriteList = favoriteList;
        }

        /// <summary>
        /// ファイルから情報読み込み
        /// </summary>
        public void loadFromFile()
        {
            string fileName = "";
            string id = null;
            List<ContinuousGroupInfo> list = null;
            ContinuousGroupInfo groupInfo = null;

            ErrorInfo.Instance.ClearError();
            // The list is cleared before reading and filled in place, so after a failed load it
            // holds only the groups parsed before the error.
            groupList.Clear();
            XmlTextReader reader = null;
            try
            {
                string stFile = TenUtils.getStartupPath() + "\\" + group_file;
                reader = new XmlTextReader(stFile);
                // Consumes the first node before the loop, which acts only on element nodes.
                reader.Read();

                list = groupList;
                while (reader.Read())
                {
                    // Only elements named grouplist, group and favorite are acted on; any other
                    // element is skipped.
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.LocalName.Equals("grouplist"))
                        {
                            reader.GetAttribute("version");
                        }
                        else if (reader.LocalName.Equals("group"))
                        {
                            // A missing attribute is a format error. The uniqueness checks run
                            // against groups already added, so a repeated ID or name in the file
                            // is a format error too.
                            id = reader.GetAttribute("id");
                            if (id == null)
                            {
                                throw new Exception("ファイルフォーマットが不正です");
                            }
                            if (isGroupIdCheck(id))
                            {
                                throw new Exception("ファイルフォーマットが不正です");
                            }

                            fileName = reader.GetAttribute("name");
                            if (fileName == null)
                            {
                                throw new Exception("ファイルフォーマットが不正です");
                            }

                            if (isGroupNameCheck(fileName, null))
                            {
                                throw new Exception("ファイルフォーマットが不正です");
                            }

                            groupInfo = new ContinuousGroupInfo();
                            groupInfo.groupId = id;
                            groupInfo.groupName = fileName;
                            // Adding the group before its favorites are read lets the following
                            // favorite elements attach to it through groupInfo.
                            list.Add(groupInfo);
                        }
                        else if (reader.LocalName.Equals("favorite"))
                        {
                            // A favorite must come after some group element, and it is attached to
                            // the most recent one.
                            if (groupInfo == null)
                            {
                                throw new Exception("ファイルフォーマットが不正です");
                            }
                            id = reader.GetAttribute("id");
                            if (id == null || id.Trim().Length == 0)
                            {
                                throw new Exception("ファイルフォーマットが不正です");
                            }
                            // The favorite must already exist in favoriteList; an unknown ID
                            // aborts the rest of the load.
                            FavoriteInfo tmpInfo = favoriteList.getFavoriteInfo(id);
                            if (tmpInfo == null)
                            {
                                throw new Exception("ファイルフォーマットが不正です");
                            }
                            groupInfo.favoriteList.Add(tmpInfo);
                        }
                    }

                }
            }
            catch (FileNotFoundException ex)
            {
                //何もしない
            }
            catch (DirectoryNotFoundException ex)
            {
                // 何もしない
            }
            catch (Exception ex)
            {
                // A missing file or folder leaves an empty list with no error. Any other failure,
                // including the format errors thrown above, is recorded with its message.
                ErrorInfo.Instance.setErrorInfo(12, "グループファイルの読み込みでエラーが発生しました。（原因：" + ex.Message + ")");
            }
            finally
            {
                if (reader != null)
                {
                    // Closed in finally, whether reading succeeded or failed.
                    reader.Close();
                }
            }
        }


        /// <summary>
        /// ファイルへ情報保存
        /// </summary>
        public void saveToFile()
        {
            ErrorInfo.Instance.ClearError();
            string stFileName = TenUtils.getStartupPath() + "\\" + group_file;
            string stTitle = "連続再生グループ定義ファイル";

            SaveFileUtils.saveToFile(stTitle, stFileName, new SaveFileUtils.FileSaveDelegate(FileSave));
        }

        /// <summary>
        /// Writes the whole list as indented UTF-8 XML with a standalone declaration. It is public
        /// so it can serve as the FileSaveDelegate.
        /// </summary>
        public void FileSave(string stFileName)
        {
            XmlTextWriter writer = null;
            try
            {
                writer = new XmlTextWriter(stFileName, System.Text.Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument(true);

                // ROOT
                writer.WriteStartElement("grouplist");
                writer.WriteAttributeString("version", file_version);

                for (int ii = 0; ii < groupList.Count; ii++)
                {
                    ContinuousGroupInfo groupInfo = groupList[ii];
                    SaveChild(groupInfo, writer);
                }

                writer.WriteEndElement();
            }
            finally
            {
                if (writer != null)
                {
                    // Flushed and closed even when writing throws, so the file handle is released,
                    // though the file may then hold only part of the list.
                    writer.Flush();
                    writer.Close();
                }
            }

        }
        private void SaveChild(ContinuousGroupInfo groupInfo, XmlTextWriter writer)
        {
            //<!ELEMENT grouplist (group)*>
            //<!ATTLIST grouplist version CDATA #REQUIRED>

            //<!ELEMENT group (favorite)*>
            //<!ATTLIST group id       CDATA #REQUIRED>
            //<!ATTLIST group name     CDATA #REQUIRED>

            //<!ELEMENT favorite EMPTY>
            //<!ATTLIST favorite id     CDATA #REQUIRED>
            //<!ATTLIST favorite name   CDATA #IMPLIED>
            //<!ATTLIST favorite file   CDATA #IMPLIED>

            writer.WriteStartElement("group");
            writer.WriteAttributeString("id", groupInfo.groupId);
            writer.WriteAttributeString("name", groupInfo.groupName);

            foreach (FavoriteInfo tmpInfo in groupInfo.favoriteList)
            {
                writer.WriteStartElement("favorite");
                writer.WriteAttributeString("id", tmpInfo.favoriteId);
                // name and file are written only when the favorite has a file name. The loader
                // needs only id, so either form reloads.
                if (tmpInfo.favoriteFileName != null)
                {
                    writer.WriteAttributeString("name", tmpInfo.favoriteName);
                    writer.WriteAttributeString("file", tmpInfo.favoriteFileName);
                }
                writer.WriteEndElement();
            }
            // Group-level player settings are written inside the group element, after the
            // favorites and before the element is closed.
            groupInfo.savePlayerInfo(writer);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Returns true when a group already uses this ID, so true means the ID is taken.
        /// </summary>
        public bool isGroupIdCheck(string groupId)
        {
            if (groupList == null)
            {
                return false;
            }

            foreach (ContinuousGroupInfo groupInfo in groupList)
            {
                if (groupInfo.groupId.Equals(groupId))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when another group already has the name; exceptInfo lets a group keep its
        /// own name. With groups A and B, checking "B" with A as exceptInfo gives true, while
        /// checking "A" with A as exceptInfo gives false.
        /// </summary>
        public bool isGroupNameCheck(string groupName, ContinuousGroupInfo exceptInfo)
        {
            if (groupList == null)
            {
                return false;
            }

            foreach (ContinuousGroupInfo groupInfo in groupList)
            {
                if (groupInfo.groupName.Equals(groupName))
                {
                    if (exceptInfo == null || !exceptInfo.groupName.Equals(groupName))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Delegates to IdUtils; this class does not check the result against existing IDs.
        /// </summary>
        public string makeGroupId()
        {
            return IdUtils.makeGroupId();
        }
    }
}
