/*
 * Holds the fields of one numbered entry (name, mail, ids, contents, date text) and derives a
 * DateTime from the date text; ToString gives the number and a short preview of the contents.
 */
using System;
using System.Linq;
using System.Text;

namespace Quarivex.lib.lib2ch {
    public class ArticleInfo {
        public string articleName { get; set; }
        public ThreadInfo threadInfo { get; private set; }
        public string mail { get; set; }
        public string dateStr { get; set; }
        public DateTime date {
            get {
                StringBuilder buf = new StringBuilder();
                int i = dateStr.IndexOf("(");
                if (i == -1)
                {
                    // 曜日のない日付（削除された書き込みなど）はそのまま読む。読めない場合は最小値
                    DateTime plain;
                    DateTime.TryParse(dateStr, out plain);
                    return plain;
                }
                // Drops the bracketed part: "2010/01/02(X) 12:34:56" gives "2010/01/02 " plus "
                // 12:34:56", which DateTime.Parse reads; an unreadable remainder throws
                // FormatException instead of yielding the minimum value.
                buf.Append(dateStr.Substring(0, i)).Append(" ");
                i = dateStr.IndexOf(")");
                buf.Append(dateStr.Substring(i + 1));
                return DateTime.Parse(buf.ToString());
            }
        }
        public string id { get; set; }
        public string beId { get; set; }
        public string contents { get; set; }
        public int no { get; set; }

        public ArticleInfo(ThreadInfo threadInfo) {
            this.threadInfo = threadInfo;
        }

        public override string ToString() {
            StringBuilder buf = new StringBuilder();
            buf.Append(no).Append(":");
            // Example: no 12 with 80-character contents gives "12:" followed by the first 50
            // characters.
            if (contents.Length <= 50) {
                buf.Append(contents);
            } else {
                buf.Append(contents.Substring(0, 50));
            }
            return buf.ToString();
        }

    }
}
