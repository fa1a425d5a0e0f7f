/*
 * Fetches the board menu page as Shift_JIS through HttpUtils.HttpGet and turns it into a list of
 * categories. Each category is a Board2chInfo whose boardList holds one Board2chInfo per board
 * link. parseMenu reads the page line by line: a heading line opens a new category, and a link
 * line whose URL contains one of the two host patterns is added to the open category. Network
 * errors from HttpGet propagate to the caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Quarivex.lib.lib2ch
{
    /// <summary>
    /// ２ちゃんねる用のライブラリ
    /// ・板情報（掲示板の一覧）の取得
    /// </summary>
    public class Lib2ch
    {

        private const string URI_MENU2CH = "http://menu.2ch.net/bbsmenu.html";

        private const string URI_PATTERN_2CH = "2ch.net";
        private const string URI_PATTERN_BBSPINK = "bbspink.com";

        /// <summary>
        /// A heading line looks like &lt;BR&gt;&lt;BR&gt;&lt;B&gt;name&lt;/B&gt;&lt;BR&gt;, and the
        /// name is everything between &lt;B&gt; and the last &lt;/B&gt; on that line.
        /// </summary>
        private const string MENU_PATTERN_CATEGORY = "<BR><BR><B>(?<categoryName>.*)</B><BR>";

        private const string MENU_PATTERN_URI = "<A HREF=(?<url>.*)>(?<boardText>.*)</A>";

        /// <summary>
        /// 掲示板の情報のリストを取得
        /// </summary>
        /// <returns></returns>
        public List<Board2chInfo> getBoardInfoList()
        {
            HttpUtils http = new HttpUtils();
            http.docEncode = 
                Encoding.GetEncoding("shift_jis");
            string menu = http.HttpGet(URI_MENU2CH);

            return parseMenu(menu);

        }//end getBoardInfoList

        public String version
        {
            get{
                return "1.0";
            }
        }
        
        //解析メソッド
        private List<Board2chInfo> parseMenu(String html){

            List<Board2chInfo> boardInfoList = new List<Board2chInfo>();

            Board2chInfo currentInfo = null;

            Regex reUri = new Regex(MENU_PATTERN_URI);
            Regex reCategory = new Regex(MENU_PATTERN_CATEGORY);

            String[] lines = html.Split('\n');
            foreach (string line in lines)
            {
                Match m = reCategory.Match(line);
                // A heading closes the previous category, which is kept only if at least one board
                // was added, so empty categories never appear in the result.
                if (m.Success)
                {
                    if (currentInfo != null && currentInfo.boardList.Count > 0)
                    {
                        boardInfoList.Add(currentInfo);
                    }
                    currentInfo = new Board2chInfo(m.Groups["categoryName"].ToString());
                    
                }
                else
                {
                    m = reUri.Match(line);
                    if (m.Success)
                    {
                        string url = m.Groups["url"].ToString();
                        string boardText = m.Groups["boardText"].ToString();
                        
                        if (url != null)
                        {
                            // IndexOf greater than 0 requires the pattern to appear after the
                            // first character, which holds for any http URL. Links to other sites
                            // are dropped.
                            if (url.IndexOf(URI_PATTERN_2CH) > 0 
                                || url.IndexOf(URI_PATTERN_BBSPINK)>0)
                            {

                                // Links that appear before the first heading have no category and
                                // are skipped.
                                if (currentInfo != null)
                                {
                                    Board2chInfo infoItem = new Board2chInfo(boardText, url);
                                    currentInfo.boardList.Add(infoItem);
                                }

                            }
                        }

                    }//end if reURI match
                }//else

            }//end loop

            // The last category has no following heading, so it is added here under the same
            // non-empty rule.
            if (currentInfo != null && currentInfo.boardList.Count > 0)
            {
                boardInfoList.Add(currentInfo);
            }

            return boardInfoList;
        }//end parseMenu


    }//lib2chクラスおわり

}
