/*
 * Represents either a category, which holds a list of child entries, or a board with a name and
 * base URL; type records which of the two, and it is fixed by the constructor used. For a board,
 * getThreadList downloads subject.txt through a lazily created HttpUtils, splits it into lines and
 * turns each line matching the thread pattern into a ThreadListInfo. The second overload keeps
 * only titles that contain or match a search string. clone copies a category together with copies
 * of its children.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Quarivex.lib.lib2ch {
    public class Board2chInfo {
        public const int TYPE_CATEGORY = 1;
        public const int TYPE_BOARD = 2;
        private const string URL_SUBJECT = "subject.txt";
        /// <summary>
        /// For a line such as "123.dat&lt;&gt;Some title (45)", datFile is "123.dat", threadTitle
        /// is "Some title " and threadCount is "45"; the greedy title runs up to the last
        /// parenthesised number.
        /// </summary>
        private const string THREAD_PATTERN_LIST = "(?<datFile>[0-9]*\\.dat)<>(?<threadTitle>.*)\\((?<threadCount>[0-9]*)\\)";
        private HttpUtils httpUtils;

        public int type { get; private set; }
        public string categoryName { get; set; }
        /// <summary>
        /// Created only by the category constructor; on a board it stays null.
        /// </summary>
        public List<Board2chInfo> boardList { get; private set; }

        public string boardName { get; set; }
        public string boardUrl { get; set; }

        public Board2chInfo(string categoryName) {
            this.categoryName = categoryName;
            boardList = new List<Board2chInfo>();
            this.type = TYPE_CATEGORY;
        }

        public Board2chInfo(string boardName, string url) {
            this.boardName = boardName;
            this.boardUrl = url;
            this.type = TYPE_BOARD;
        }

        public override string ToString() {
            if (type == TYPE_CATEGORY) {
                return categoryName;
            } else {
                return boardName + "(" + boardUrl + ")";
            }
        }

        public List<ThreadListInfo> getThreadList() {
            List<ThreadListInfo> retList = new List<ThreadListInfo>();
            // The file name is appended directly, so boardUrl needs its trailing separator.
            string url = boardUrl + URL_SUBJECT;
            createHttpUtils();
            string doc = httpUtils.HttpGetThreadList(url);
            // Only '\n' is split on; a trailing '\r' stays outside the match because the pattern
            // is not anchored.
            string[] lines = doc.Split(new Char[]{'\n'});
            Regex pattern = new Regex(THREAD_PATTERN_LIST);
            foreach (string line in lines) {
                Match match = pattern.Match(line);
                // Lines that do not fit the pattern, including the empty one after a final
                // newline, are skipped.
                if (match.Success == false) continue;
                string title = match.Groups["threadTitle"].ToString();
                string datFile = match.Groups["datFile"].ToString();
                int count = int.Parse(match.Groups["threadCount"].ToString());
                ThreadListInfo threadListInfo = new ThreadListInfo(this, datFile, title, count);
                retList.Add(threadListInfo);
            }
            return retList;
        }

        public List<ThreadListInfo> getThreadList(string searchStr, bool bRegExp) {
            Regex reg = null;
            List<ThreadListInfo> retList = new List<ThreadListInfo>();
            string url = boardUrl + URL_SUBJECT;
            createHttpUtils();
            string doc = httpUtils.HttpGetThreadList(url);
            string[] lines = doc.Split(new Char[] { '\n' });
            Regex pattern = new Regex(THREAD_PATTERN_LIST);
            if (bRegExp == true) {
                // Built once before the loop; searchStr is then treated as a regular expression,
                // and an invalid one throws ArgumentException before any line is examined.
                reg = new Regex(searchStr);
            }
            foreach (string line in lines) {
                Match match = pattern.Match(line);
                if (match.Success == false) continue;
                string title = match.Groups["threadTitle"].ToString();
                string datFile = match.Groups["datFile"].ToString();
                int count = int.Parse(match.Groups["threadCount"].ToString());
                bool bMatch = false;
                if (bRegExp == true) {
                    Match m1 = reg.Match(title);
                    if (m1.Success == true) {
                        bMatch =  true;
                    }
                } else {
                    // Plain substring search when bRegExp is false.
                    if (title.IndexOf(searchStr) != -1) {
                        bMatch = true;
                    }
                }
                if (bMatch == true) {
                    ThreadListInfo threadListInfo = new ThreadListInfo(this, datFile, title, count);
                    retList.Add(threadListInfo);
                }
            }
            return retList;
        }

        /// <summary>
        /// One HttpUtils per instance, reused by later calls, with its docEncode set to Shift_JIS.
        /// </summary>
        private void createHttpUtils() {
            if (httpUtils == null) {
                httpUtils = new HttpUtils();
                httpUtils.docEncode = Encoding.GetEncoding("shift_jis");
            }
        }

        public Board2chInfo clone() {
            Board2chInfo cloneInfo = null;
            // type is set only by the two constructors, so one of these cases always applies;
            // httpUtils is not copied, and the clone creates its own on first fetch.
            switch (this.type) {
                case TYPE_CATEGORY:
                    cloneInfo = new Board2chInfo(this.categoryName);
                    foreach (Board2chInfo boardInfo in this.boardList) {
                        Board2chInfo cloneBoardInfo = boardInfo.clone();
                        cloneInfo.boardList.Add(cloneBoardInfo);
                    }
                    break;
                case TYPE_BOARD:
                    cloneInfo = new Board2chInfo(this.boardName, this.boardUrl);
                    break;
            }
            return cloneInfo;
        }

    }
}
