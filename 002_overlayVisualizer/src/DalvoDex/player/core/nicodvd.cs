/*
 * Fetches comments for a video on the DVD site as a MoviePortal. login posts to the session
 * endpoint and keeps the returned cookies in cookie_login, which each later request sends.
 * loadComment drives the rest: getCommentXML calls getMovieInfo, which reads the video type and id
 * from the watch URL, requests the video info and lets getDVDInfo store the title, thread id,
 * message server and ports. It then requests the thread from that server and may auto-save the raw
 * XML, and loadComment turns each chat node into an initialized nicoComment. getNewComment does
 * nothing and PostComment returns -1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Xml;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using DalvoDex.player.core;
using DalvoDex.player.data;
using DalvoDex.player.utils;

namespace DalvoDex.player.core
{
	public class nicodvd : MoviePortal
    {

		/// <summary>
		/// Login用URL
		/// </summary>
        private const string URI_Login = "https://dvd.nicovideo.jp/api/v2/session.create";

		/// <summary>
		/// movieのURLe.g. http://dvd.nicovideo.jp/watch/sm18536877
		/// </summary>
		private const string REGEX_PTN_sm_uri = @"^http://dvd.nicovideo.jp/watch/(?<videotype>[a-z]*)(?<videoid>[0-9]+)$";

		/// <summary>
        /// getDvdInfoを取得するためのURL
        /// </summary>
        private const string URI_getDvdInfoUrl = @"https://dvd.nicovideo.jp/api/v2/video.get?v=";


        /// <summary>
        /// Login時のcookies
        /// </summary>
        private CookieContainer cookie_login;

        /// <summary>
        /// 動画ID
        /// </summary>
        private string videoId;
        /// <summary>
        /// vtype and videoId are filled together by getMovieInfo and joined for both the info
        /// request and the auto-save name.
        /// </summary>
        private string vtype = "";
        private bool is_premium;
        /// <summary>
        /// 動画のタイトル
        /// </summary>
        private string title;
        /// <summary>
        /// ディスクリプション
        /// </summary>
        private string description;
        /// <summary>
        /// ユーザーのチケット
        /// </summary>
        private string ticket = "";

       /// <summary>
       /// 動画のスレッドID
       /// </summary>
       private string threadid = "";

		/// <summary>
		/// コメントサーバのURL
		/// </summary>
		private string messageServer = "";

        /// <summary>
        /// コメントサーバのポート
        /// </summary>
        private string portNumber;
        /// <summary>
        /// CGIへ接続するさいのポート番号
        /// </summary>
        private string httpPort;

	private string user_id = "";

        public nicodvd(OptionInfo optionInfo, NGCommentList nglist, Control _parent) : base(optionInfo, nglist, _parent) {
		}

        /// <summary>
        /// Creates a fresh cookie container and posts the ticket argument to the session endpoint,
        /// so the cookies set by that response go with the info and thread requests. isLogin
        /// becomes true and true is returned without reading the response.
        /// </summary>
        public override bool login(string stUrl)
        {
            Hashtable arguments = new Hashtable(3);

            string uri = "https://secure.nicovideo.jp/";
            arguments["ticket"] = "YOUR_APP_TICKET";
            cookie_login = new CookieContainer();
            Uri target = new Uri(uri);
            string response = base.HttpPost(URI_Login, arguments, ref cookie_login);

            isLogin = true;
            return true;
        }

        private void getMovieInfo(string URI)
        {
            // Without a prior login the method returns early, and the info fields keep their
            // earlier values.
            if (!isLogin) return;
            if (cookie_login == null) return;

            Regex r = new Regex(REGEX_PTN_sm_uri);
            Match m = r.Match(URI);

            // Only http watch URLs ending in letters followed by digits match; any other URL
            // returns without a request and keeps the earlier ids.
            if (m.Success) {
                    vtype = m.Groups["videotype"].ToString();//current playing video
                    videoId = m.Groups["videoid"].ToString();//current playing video
            } else {
                return;
            }
            string getDvdInfoUrl = URI_getDvdInfoUrl + vtype + videoId;
            string response = HttpGet(getDvdInfoUrl, ref cookie_login);
            this.getDVDInfo(response);
        }

        public override void getNewComment(int nCnt) {
        }

        /// <summary>
        /// Takes the first element of each tag, so title, thread_id, description, ms, ms_port and
        /// http_port must each exist: for a missing one the indexer returns null and reading
        /// InnerText throws.
        /// </summary>
        private void getDVDInfo(string response)
        {
            //文字列からMemoryStreamというメモリ上に存在する(ファイルに存在しない)ストリームを作る
            MemoryStream memoryStream =
        		new MemoryStream(Encoding.UTF8.GetBytes(response), false);

        	XmlTextReader reader = new XmlTextReader(memoryStream);
			if (reader != null) {
				// A null XmlResolver stops the reader from resolving external resources such as
				// DTDs.
				reader.XmlResolver = null;
				XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(reader);

                XmlNode element =
        			xmlDoc.GetElementsByTagName("title")[0];
        		title = element.InnerText;

        		element = xmlDoc.GetElementsByTagName("thread_id")[0];
        		threadid = element.InnerText;

                element = xmlDoc.GetElementsByTagName("description")[0];
        		description = element.InnerText;

                element = xmlDoc.GetElementsByTagName("ms")[0];
        		messageServer = element.InnerText;

        		element = xmlDoc.GetElementsByTagName("ms_port")[0];
        		portNumber = element.InnerText;

        		element = xmlDoc.GetElementsByTagName("http_port")[0];
        		httpPort = element.InnerText;

	}

		}

		/// <summary>
		/// Requests the comment thread over HTTP from the message server on httpPort, using the
		/// threadid that getDVDInfo stored.
		/// </summary>
		private XmlTextReader getCommentXML(string URI, int commentCount) {
			getMovieInfo(URI);
			if (messageServer == null) return null;

			StringBuilder getCommentUrl = new StringBuilder();
			getCommentUrl.Append("http://").Append(messageServer).Append(":").Append(httpPort);
			getCommentUrl.Append("/api/thread?thread=").Append(threadid);
			getCommentUrl.Append("&version=20061206&res_from=-1000");

			string response = HttpGet(getCommentUrl.ToString(), ref cookie_login);
			MemoryStream memoryStream =
				new MemoryStream(Encoding.UTF8.GetBytes(response), false);

			XmlTextReader reader = new XmlTextReader(memoryStream);
			reader.XmlResolver = null;

			// The raw response is saved before it is parsed, under a name made from the video type
			// and id.
			if (this.optionInfo.commentAutoSave) {
				saveAutoComment(vtype+videoId, response);
			}

			return reader;
		}

		/// <summary>
		/// comList is replaced on each call, while beforeList is only added to and then sorted by
		/// vpos, so entries from earlier loads stay in it.
		/// </summary>
		public override void loadComment(CommentUrlInfo commentUrlInfo, int nCnt) {
			nicoComment comment;
			string strData;

			XmlTextReader reader = this.getCommentXML(commentUrlInfo.commentUrl, nCnt);
			this.comList = new List<nicoComment>{};
            IComparer<nicoComment> uidComparer = new nicoComment.comment_uid_comparer();
            IComparer<nicoComment> vposComparer = new nicoComment.comment_vpos_comparer();
            
			if (reader != null) {
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(reader);

				XmlNode element =
					xmlDoc.GetElementsByTagName("thread")[0];

				// last_res becomes commentCount when it is present and numeric, and 0 otherwise.
				try {
					strData = element.Attributes["last_res"].Value;
					this.commentCount = int.Parse(strData);
				} catch (System.Exception) {
					this.commentCount = 0;
				}

				if (element.Attributes["ticket"] != null) {
					this.ticket = element.Attributes["ticket"].Value;
				}

				// The attribute reads sit inside try blocks, so a missing view_counter element or
				// attribute sets the count to 0 and the load goes on.
				element = xmlDoc.GetElementsByTagName("view_counter")[0];

				try {
					strData = element.Attributes["video"].Value;
					this.playCount = int.Parse(strData);
				} catch (System.Exception) {
					this.playCount = 0;
				}
				try {
					strData = element.Attributes["mylist"].Value;
					this.myListCount = int.Parse(strData);
				} catch (System.Exception) {
					this.myListCount = 0;
				}

				System.Drawing.Color defaultColor = TenUtils.getCommentColor(this.commentColor);

				XmlNodeList nodeList = xmlDoc.GetElementsByTagName("chat");
				// Each chat node is parsed, given its font and size by init, shifted, then added
				// to both lists; Application.DoEvents keeps the window responsive during a long
				// load.
				foreach (XmlNode node in nodeList) {

        			comment = new nicoComment(node, this._parent, this.optionInfo);
        			comment.init(defaultColor);
    			    shiftCommentVPos(comment);

					this.comList.Add(comment);
                    this.beforeList.Add(comment);
					Application.DoEvents();
				}
            this.beforeList.Sort(vposComparer);

				// These are stored only when the thread XML was read.
				this.commentUrlInfo = commentUrlInfo;
		this.commentGetCount = nCnt;
			}
        }

		/// <summary>
		/// Ignores favoriteInfo and loads from the server just as loadComment does.
		/// </summary>
		public override void loadLocalComment(CommentUrlInfo commentUrlInfo, FavoriteInfo favoriteInfo, int nCnt) {
			loadComment(commentUrlInfo, nCnt);
		}
/// <summary>
/// Nothing is posted here; the method returns -1.
/// </summary>
public override int PostComment(string mail, string comment, int vpos) {
    
    return -1;
}
    }
}
