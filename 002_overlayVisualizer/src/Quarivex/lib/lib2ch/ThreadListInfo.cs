using System;
using System.Text;

namespace Quarivex.lib.lib2ch
{
    /// <summary>
    /// Plain holder for one thread entry. The constructor stores its arguments unchecked.
    /// </summary>
    public class ThreadListInfo
    {
        /// <summary>
        /// 板情報
        /// </summary>
        public Board2chInfo boardInfo { get; set; }


        /// <summary>
        /// datファイルの名称
        /// </summary>
        public String datFile { get; set; }

        /// <summary>
        /// スレッドタイトル
        /// </summary>
        public String threadTitle { get; set; }

        /// <summary>
        /// レス数
        /// </summary>
        public int count { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="boardInfo"></param>
        /// <param name="datFile"></param>
        /// <param name="threadTitle"></param>
        /// <param name="count"></param>
        public ThreadListInfo(Board2chInfo boardInfo, String datFile, String threadTitle, int count)
        {
            this.boardInfo = boardInfo;
            this.datFile = datFile;
            this.threadTitle = threadTitle;
            this.count = count;
        }//end of コンストラクタ

        /// <summary>
        /// Formats as title followed by the count in parentheses, e.g. "abc" and 12 give "abc(12)".
        /// A null title gives "(12)".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(this.threadTitle);
            sb.Append("(").Append(this.count).Append(")");
            return sb.ToString();
        }
    }
}
