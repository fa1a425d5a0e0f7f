/*
 * Keeps the ordered list of NGComment rules, saves it as NGComment.xml in the startup folder,
 * loads it back, and checks a comment against the rules in order. Target and regexp numbers are
 * mapped to the same texts and values NGComment uses, so the two classes must keep these constants
 * in step. Loading clears the list first and accepts a missing file, leaving the list empty.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using DalvoDex.player.core;
using DalvoDex.player.utils;

namespace DalvoDex.player.data {
    public class NGCommentList {
        private const String ngcomment_file = "NGComment.xml";
        private const String target_comment = "comment";
        private const String target_id = "id";
        private const int target_comment_value = 1;
        private const int target_id_value = 0;
        private List<NGComment> itemlist;
        #region [プロパティ]
        /// <summary>
        /// NGコメントのリスト数（参照用)
        /// </summary>
        public int count {
            get { return this.itemlist.Count; }
        }
        #endregion
        #region [メソッド]
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NGCommentList() {
            itemlist = new List<NGComment>();
        }

        /// <summary>
        /// NGリストを１つ取得
        /// </summary>
        /// <param name="index">取得するインデックス</param>
        /// <returns>取得したNGリスト情報</returns>
        public NGComment get(int index) {
            return (NGComment)itemlist[index];
        }

        /// <summary>
        /// NGリスト情報を追加
        /// </summary>
        /// <param name="ngComment">追加するNGリスト情報</param>
        /// <returns>追加したインデックス</returns>
        public int add(NGComment ngComment) {
            // Clears the shared ErrorInfo before appending and returns the new index, count - 1.
            ErrorInfo.Instance.ClearError();
            this.itemlist.Add(ngComment);
            return this.itemlist.Count - 1;
        }

        /// <summary>
        /// NGリスト情報を削除
        /// </summary>
        /// <param name="nIndex">削除するインデックス</param>
        public void remove(int nIndex) {
            itemlist.RemoveAt(nIndex);
        }

        /// <summary>
        /// NGリストをクリア
        /// </summary>
        public void clear() {
            itemlist.Clear();
        }

        /// <summary>
        /// NGリストをファイルに保存する
        /// </summary>
        public void saveToFile() {
            ErrorInfo.Instance.ClearError();
            // Same path loadFromFile reads; SaveFileUtils calls FileSave with the file name to
            // write.
            String stFile = TenUtils.getStartupPath() + @"\" + ngcomment_file;
            string title = "NGリストファイル";
            SaveFileUtils.saveToFile(title, stFile, FileSave);
        }

        /// <summary>
        /// Writes an indented UTF-8 document with a standalone declaration, a root NGCommentList
        /// with version 1.0, and one NGComment element per rule holding target, regexp and value. A
        /// target other than 0 or 1 writes no target attribute. The writer is flushed and closed in
        /// finally, even when a write throws.
        /// </summary>
        public void FileSave(String stFileName) {
            XmlTextWriter txtWrite = null;
            try {
                // NGコメントリストの保存
                txtWrite = new XmlTextWriter(stFileName, System.Text.Encoding.UTF8);
                txtWrite.Formatting = Formatting.Indented;
                txtWrite.WriteStartDocument(true);
                txtWrite.WriteStartElement("NGCommentList");
                txtWrite.WriteAttributeString("version", "1.0");
                for (int nIndex = 0; nIndex < itemlist.Count; nIndex++) {
                    NGComment ngComment = itemlist[nIndex];
                    txtWrite.WriteStartElement("NGComment");
                    switch (ngComment.target) {
                        case target_comment_value:
                            txtWrite.WriteAttributeString("target", target_comment);
                            break;
                        case target_id_value:
                            txtWrite.WriteAttributeString("target", target_id);
                            break;
                    }
                    txtWrite.WriteAttributeString("regexp", ngComment.regexp.ToString());
                    txtWrite.WriteAttributeString("value", ngComment.commentValue);
                    txtWrite.WriteEndElement();
                }
                txtWrite.WriteEndElement();
            } finally {
                if (txtWrite != null) {
                    txtWrite.Flush();
                    txtWrite.Close();
                }
            }
        }

        public void loadFromFile() {
            // These carry over between elements: an NGComment without a recognised target reuses
            // the previous element's target, starting from 0 (id).
            int nRegexp = 0, nTarget = 0;
            String stRegexp, stTarget, stCommentValue = "";
            NGComment ngRec = null;

            ErrorInfo.Instance.ClearError();
            // Cleared before reading, so a failed load keeps only the rules read before the error.
            itemlist.Clear();
            XmlTextReader xmlRead = null;
            try {
                // NGリストを読み出し
                String fileName = TenUtils.getStartupPath() + @"\" + ngcomment_file;
                xmlRead = new XmlTextReader(fileName);
                // With XmlResolver null, the reader does not resolve external resources.
                xmlRead.XmlResolver = null;
                // The first Read moves past the declaration FileSave writes, before the loop
                // starts looking for elements.
                xmlRead.Read();
                while (xmlRead.Read()) {
                    if (xmlRead.NodeType == XmlNodeType.Element) {
                        if (xmlRead.LocalName.Equals("NGCommentlist")) {
                            stRegexp = xmlRead.GetAttribute("version");
                        } else if (xmlRead.LocalName.Equals("NGComment")) {
                            stTarget = xmlRead.GetAttribute("target");
                            if (stTarget == target_comment) {
                                nTarget = target_comment_value;

                            } else if (stTarget == target_id) {
                                nTarget = target_id_value;
                            }
                            stRegexp = xmlRead.GetAttribute("regexp");
                            // A missing or non-numeric regexp counts as 0, which means substring
                            // matching.
                            try {
                                nRegexp = int.Parse(stRegexp);
                            } catch (Exception) {

                                nRegexp = 0;
                            }
                            // A missing value attribute gives null.
                            stCommentValue = xmlRead.GetAttribute("value");
                            ngRec = new NGComment();
                            ngRec.target = nTarget;
                            ngRec.regexp = nRegexp;
                            ngRec.commentValue = stCommentValue;
                            itemlist.Add(ngRec);
                        }
                    }
                }
            } catch (FileNotFoundException) {
            } catch (DirectoryNotFoundException) {
            } catch (Exception ex) {
                // A missing file or folder is not treated as an error and leaves an empty list;
                // any other failure is recorded in ErrorInfo with the exception message, and the
                // rules read so far stay in the list.
                ErrorInfo.Instance.setErrorInfo(0xC, "NGコメントファイルの読み込みでエラーが発生しました。（原因：" + ex.Message + ")");
            } finally {
                if (xmlRead != null) {
                    xmlRead.Close();
                }
            }
        }

        /// <summary>
        /// コメントデータが指定されたNGリストに載っているかどうか返す
        /// </summary>
        public bool NGCheck(nicoComment comment) {
            // Stops at the first matching rule and returns true; each rule tried sets
            // comment.ngFlag, so the flag ends as the last tried result, and an empty list returns
            // false without touching it.
            Boolean ret = false;
            foreach (NGComment ngComment in itemlist) {
                ret = ngComment.NGCheck(comment);
                if (ret == true) {
                    break;
                }
            }
            return ret;
        }
        #endregion
    }
}
