/*
 * Loads, caches and posts viewer comments for a video watch page, and fills the base player's
 * comment lists (comList, beforeList, updateList) with nicoComment objects. Login keeps a cookie
 * container in CookieControl.nicoCookie, and every later request reuses it. A load resolves the
 * page URL into a type and an id, reads the message server and thread id from a video-info API,
 * posts an XML packet to that server, and parses the returned chat elements. getNewComment and
 * PostComment read threadid, messageServer, user_id and ticket, which only a server load sets, so
 * they must follow one. Saved files named by video id and a fourteen-digit timestamp can take the
 * place of a server load while they are recent enough.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Web;
using System.IO;
using System.Net;
using System.Threading;
using DalvoDex.player.data;
using DalvoDex.player.utils;


namespace DalvoDex.player.core
{
    /// <summary>
    /// Holds per-video session state in instance fields: the load methods write it and the refresh
    /// and post calls read it. vtype, videoId, threadid, messageServer and user_id together
    /// identify which thread a later call talks to.
    /// </summary>
    public class niconico : MoviePortal
    {
        // ニコニコ動画HP
		private const string nicovideo_uri_ = "http://www.nicovideo.jp";
        // ログインURL
		private const string URI_Login = "https://secure.nicovideo.jp/secure/login?site=niconico";

		// 動画ページURIの検索制約
		private const string REGEX_PTN_sm_uri = @"^http://www.nicovideo.jp/watch/(?<videotype>[a-z]*)(?<videoid>[0-9]+)$";
		/// <summary>
		/// Anchored match on a watch URL: letters become videotype and the trailing digits become
		/// videoid. A path ending in sm123 gives "sm" and "123", and a path ending in only digits
		/// gives an empty videotype. The code treats an empty videotype as the channel path
		/// throughout.
		/// </summary>
		private static Regex	regex_uri = new Regex(REGEX_PTN_sm_uri);
		/// <summary>
		/// Stays null until staticInit runs; getMovieInfo calls Match on it without a check, so
		/// staticInit must be called before any load.
		/// </summary>
		private static Regex	regPlayer   = null;
		public const  string	REGEX_PTN_player   = @"http://res.nimg.jp/swf/player/nicoplayer.swf\?ts=(?<playerId>[0-9]+)";

        // コメントサーバへの動画情報 URL
        private const string URI_getflv = "http://flapi.nicovideo.jp/api/getflv?v=";
        private const string URI_ch_getflv = "http://flapi.nicovideo.jp/api/getflv";
        // コメントサーバへの動画情報要求時の Referer
        private const string URI_ch_referer = "http://res.nimg.jp/swf/player/nicoplayer.swf?ts=";
        // コメントサーバへの PostKey 取得 URL
        private const string URI_PostKey = "http://flapi.nicovideo.jp/api/getpostkey/?";
        // コメントサーバへのスレッドキー取得 URL
        private const string URI_getThreadKey = "http://flapi.nicovideo.jp/api/getthreadkey?language_id=0&thread=";
        // コメントサーバへの書き込み要求時の Origin
        private const string URI_Origin = "http://res.nimg.jp";
        // 動画情報（サムネイル情報）取得 URL
        private const string THUMBNAIL_URL = "http://ext.nicovideo.jp/api/getthumbinfo/";

		// コメントファイルデータの検索制約
		public  const string REGEX_PTN_commentFile = @"(?<videotype>[a-z]*)(?<videoid>[0-9]+)_(?<commentDate>[0-9]{14})\.xml";
		/// <summary>
		/// Matches full saved comment files: type and id, an underscore, fourteen digits, then
		/// .xml. Update files do not match, because the text after the id is "_update_" and not
		/// digits.
		/// </summary>
		private static Regex	regex_commentFile = new Regex(REGEX_PTN_commentFile);

		// コメントファイルデータの検索制約（新着コメントファイル）
		public  const string REGEX_PTN_updateCommentFile = @"(?<videotype>[a-z]*)(?<videoid>[0-9]+)_update_(?<commentDate>[0-9]{14})\.xml";
		/// <summary>
		/// Matches the saved files that hold only newly fetched comments; getLocalCommentFile tries
		/// it only when the full-file pattern has failed.
		/// </summary>
		private static Regex	regex_updateCommentFile = new Regex(REGEX_PTN_updateCommentFile);

        /// <summary>
        /// Refers to the shared CookieControl.nicoCookie container and is passed by ref into every
        /// HTTP call, so session cookies carry across requests and instances.
        /// </summary>
        private System.Net.CookieContainer cookie_login;
        private string videoId = null;
        private bool is_premium;
        /// <summary>
        /// Highest chat number loaded so far; getNewComment keeps only chats numbered above it.
        /// </summary>
        private int maxNo;
        private string videoPlayerUrl;
        /// <summary>
        /// Video length in minutes, rounded up by adding one, with 99 when the length can't be
        /// parsed; it sets the time range in the thread_leaves request.
        /// </summary>
        private int nicoVideoLength;
        /// <summary>
        /// Builds the player-URL pattern from configuration, falling back to the built-in pattern
        /// when the configured one has no playerId group or fails to construct (for example a bad
        /// or null pattern, caught below).
        /// </summary>
        public static void staticInit(RegExpIniInfo regExpIniInfo)
        {
            try
            {
                regPlayer = new System.Text.RegularExpressions.Regex(regExpIniInfo.nicoPlayer);
                // GroupNumberFromName returns -1 when the named group does not exist in the
                // pattern.
                if (regPlayer.GroupNumberFromName("playerId") == -1)
                {
                    regPlayer = new System.Text.RegularExpressions.Regex(REGEX_PTN_player);
                }
            }
            catch
            {
                regPlayer = new System.Text.RegularExpressions.Regex(REGEX_PTN_player);
            }
        }
        /// <summary>
        /// Empty means channel-style video; getCommentXML and getNewComment choose the
        /// threadkey-based packet on that condition.
        /// </summary>
        private string vtype = "";
        /// <summary>
        /// Taken from the thread element of a server response and sent back on every posted
        /// comment.
        /// </summary>
        private string ticket = "";
        private string threadid = "";
        private string messageServer = "";
        private string user_id = "";
        /// <summary>
        /// These two are filled only on the channel path from the getthreadkey response and copied
        /// into both thread elements of the packet.
        /// </summary>
        private string threadKey = "";
        private string force_184 = "";
        public niconico(OptionInfo optionInfo,NGCommentList nglist,Control _parent):base(optionInfo,nglist,_parent)
        {
            this.videoPlayerUrl = null;
            nicoVideoLength = 0;
        }

        #region 認証関連

        /* **********************************
         * ログイン
         * **********************************/
        public override bool login(string stUrl)
        {
		    // Posts mail, password and an empty next_url through the shared cookie container.
		    // Success is judged only by whether the response contains the fixed wrong-credentials
		    // text: any other response text counts as logged in.
		    Hashtable postData = new Hashtable(3);
			string loginUrl = "https://secure.nicovideo.jp/";

		    // ログイン処理
			postData["mail"    ] = optionInfo.userId;
			postData["password"] = optionInfo.password;
			postData["next_url"] = "";

            // Created lazily and kept static, so a later niconico instance reuses an existing
            // logged-in session.
            if (CookieControl.nicoCookie == null)
            {
                CookieControl.nicoCookie = new CookieContainer();
            }
            cookie_login = CookieControl.nicoCookie;

            Uri siteUri = new Uri(loginUrl);

            string re = HttpPost(
                URI_Login,
                postData ,
                ref cookie_login
            );
            // On the credentials error the shared container is discarded as well, so the next
            // login starts with no cookies.
            if (re.IndexOf("メールアドレスまたはパスワードが間違っています") != -1)
            {
                cookie_login = null;
                CookieControl.nicoCookie = null;
                isLogin = false;
                return false;
            }
            isLogin = true;
            return true;
        }

        #endregion

		/***********************************************
         * コメントサーバに動画情報要求
		 ***********************************************/
        private Hashtable getMovieInfo(string URI)
        {
            // Returns null, with no network call, unless login succeeded and the cookie container
            // is present; a URL that doesn't match the watch pattern also yields null.
            if(!isLogin) return null;

            if(cookie_login == null) return null;

			Match match = regex_uri.Match(URI);
			if(match.Success)
            {
                this.vtype = match.Groups["videotype"].ToString();
				this.videoId = match.Groups["videoid"].ToString();
			}
			else
            {
                return null;
			}


            string re = null;
			// Fetches the watch page itself only to find the player URL, which later serves as
			// Referer for the channel getflv call and for posting.
			re = HttpGet(URI, ref cookie_login);
			{
				Match m = regPlayer.Match(re);
				if(m.Success)
                {
					videoPlayerUrl = m.Value;
				}
				else
                {
					videoPlayerUrl = null;
				}
			}

            // Channel videos (empty type) use a form POST of "v=" plus the id with the player URL
            // as Referer; other videos use a GET with type and id in the query.
            if(this.vtype == null || this.vtype.Length == 0)
            {
                onSetHttpPostHeader += new SetHttpHeaderDelegate(setChannelGetFlvHeader);
                string body = "v=" + this.vtype  + this.videoId;
                re = HttpPostUTF8(
                    URI_ch_getflv,
                    body ,
                    videoPlayerUrl,
                    ref cookie_login
                );

            }
            else
            {
			    string uri = URI_getflv + this.vtype + this.videoId;
                re = HttpGet(uri, ref cookie_login);
            }

			Hashtable result = new Hashtable();
			// The whole response is URL-decoded before it is split, so "thread_id=1&ms=x" becomes
			// {thread_id:"1", ms:"x"}. A pair whose decoded value contains '&' or '=' splits into
			// pieces, and pieces that are not exactly name=value are dropped.
			string s2 = HttpUtility.UrlDecode(re, Encoding.UTF8);
			string[] strings = s2.Split('&');
			foreach (string s in strings)
            {
			    string[] nv = s.Split('=');
				if(nv.Length == 2)
				{
					result[nv[0]] = nv[1];
				}
			}
			return result;
        }


		/* **********************************
		 * コメントサーバに対して指定コメント数分要求する
		 * **********************************/
		private XmlTextReader getCommentXML(string URI,int commentCount)
        {
            // Returns null and sends no packet when getMovieInfo failed or the ms or thread_id key
            // is missing; messageServer and threadid are stored here for getNewComment and
            // PostComment.
            Hashtable result = getMovieInfo(URI);
			if(result == null) return null;

			string ms = result["ms"] as string;
			if(ms == null) return null;
            this.messageServer = ms;

			string thread = result["thread_id"] as string;
			if(thread == null) return null;
			this.threadid = thread;
			//有料会員かどうか
			string isPre = result["is_premium"] as string;
			if (isPre.Trim() == "1")
			{
				this.is_premium = true;
			}
			else
			{
				this.is_premium = false;
			}
            // Starts at 99 so that a missing or unparsable "l" value leaves a wide time range.
            this.nicoVideoLength = 99;
            try
            {
                string sLength = result["l"] as string;
                this.nicoVideoLength = int.Parse(sLength);
                // Seconds to whole minutes plus one: l=185 gives 185/60=3, then 4.
                this.nicoVideoLength = (int)this.nicoVideoLength / 60 + 1;
            }
            catch { }
            this.user_id = result["user_id"] as string;
        string smsg = null;
        string re1 = null;
        // Channel path: fetch threadkey and force_184 first, then request a thread plus
        // thread_leaves. With a length of 4 and a count of 500 the leaves body reads
        // "0-4:100,500".
        if (this.vtype == null || this.vtype.Length == 0)
        {
                string uri = URI_getThreadKey + thread;
                string re = HttpGet(uri, ref cookie_login);
                if(re == null || re.Length == 0)
                {
                    return null;
                }
			    string s2 = HttpUtility.UrlDecode(re, Encoding.UTF8);
			    string[] strings = s2.Split('&');
			    foreach (string s in strings)
                {
			        string[] nv = s.Split('=');
				    if(nv.Length == 2)
				    {
                        if( "threadkey".Equals(nv[0])) {
                            this.threadKey = nv[1];
                        }
                        else if( "force_184".Equals(nv[0])) {
                            this.force_184 = nv[1];
                        }
				    }
			    }
			    smsg =
				    "<packet>" +
				    "<thread thread=\"" + thread  + "\" version=\"20090904\" user_id=\"" + 
				    this.user_id  +  "\" threadkey=\"" + this.threadKey + 
				    "\" force_184=\"" + this.force_184  +  "\"/>" +
				    "<thread_leaves thread=\"" +  thread + "\" user_id=\"" + this.user_id + 
				    "\" threadkey=\"" +  this.threadKey + 
				    "\" force_184=\"" + this.force_184 + 
				    "\">0-" + this.nicoVideoLength + ":100," + commentCount + "</thread_leaves>" +
				    "</packet>";
                        onSetHttpPostHeader += new SetHttpHeaderDelegate(setChannelMessageServer2Header);
                re1 = HttpPost(
                  ms,
                  smsg,
                  ref cookie_login
                );
                // Assigning null removes every registered header handler, including the one
                // getMovieInfo added for a channel getflv call.
                onSetHttpPostHeader = null;
            }
            else
            {
                // Non-channel path: res_from is negative, which asks for the last commentCount
                // comments, e.g. res_from="-500".
                smsg = 
                    "<packet>" +
                    "<thread res_from=\"-" + commentCount + "\" version=\"20061206\" thread=\"" + thread + "\"/>" +
                    "</packet>";
                re1 = HttpPost(
                  ms,
                  smsg,
                  ref cookie_login
                );
            }

			// The raw response text is wrapped as UTF-8 for an XmlTextReader; with XmlResolver set
			// to null, external resources referenced by the XML are not fetched.
			MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(re1),false);
			XmlTextReader reader = new XmlTextReader(stream);
			reader.XmlResolver = null;
			// Saves the unparsed server response under type plus id, and loadLocalComment can read
			// those files later.
			if(optionInfo.commentAutoSave)
            {
				saveAutoComment(this.vtype + this.videoId, re1);
			}

			return reader;
		}

		/* *************************************
		 * コメントサーバからコメントを全て取得し、
		 * オリジナルコメントデータ（コメントリスト形式）に詰める
		 * **************************************/
		public override void loadComment(CommentUrlInfo commentUrlInfo,int nCnt)
        {
			// Resets maxNo and replaces comList with a new list, while chats are still appended to
			// the existing beforeList.
			maxNo = 0;

			XmlTextReader reader = getCommentXML(commentUrlInfo.commentUrl,nCnt);
			base.comList = new List<nicoComment>();
			if(reader != null)
            {
		        XmlDocument xmldoc = new XmlDocument();

				xmldoc.Load(reader);
				// The counts come from the first thread element; a missing or non-numeric last_res
				// sets commentCount to 0.
				XmlNode node = xmldoc.GetElementsByTagName("thread")[0];
                try
                {
					string content = node.Attributes["last_res"].Value;
					commentCount = int.Parse(content);
                }
                catch(Exception ex)
                {
					commentCount = 0;
                }

				// Keeps the ticket for PostComment only when the server returned one; otherwise
				// the previous value stays.
				if(node.Attributes["ticket"] != null)
                {
					ticket = node.Attributes["ticket"].Value;
				}

				// If there is no view_counter, node is null and each read below throws inside its
				// try, which sets the count to 0.
				node = xmldoc.GetElementsByTagName("view_counter")[0];
                try
                {
					string content = node.Attributes["video"].Value;
					playCount =int.Parse(content);
                }
                catch(Exception ex)
                {
					playCount = 0;
                }
                try
                {
					string content  = node.Attributes["mylist"].Value ;
					myListCount   = int.Parse(content);
				}
                catch(Exception ex)
                {
					myListCount   = 0;
                }

				// Resolves the default color once and applies it to every chat through init.
				Color comColor = TenUtils.getCommentColor(commentColor);
				XmlNodeList nodes = xmldoc.GetElementsByTagName("chat");
				foreach(XmlNode n in nodes)
                {
					nicoComment com = new nicoComment(n,_parent,optionInfo);
					if(maxNo < com.no) maxNo = com.no;
					
					// コメント文字色のデフォルトを規定値（白）に変更(モバイル用コメント対応)
					com.init(comColor);
					shiftCommentVPos(com);
						
					base.comList.Add(com);
					base.beforeList.Add(com);
					// Lets the UI process messages while a long comment list is parsed on the
					// calling thread.
					Application.DoEvents();
				}
				// Sorts beforeList by comp_vpos, i.e. into display-time order, once all chats have
				// been added.
				beforeList.Sort(comp_vpos);
				this.commentUrlInfo = commentUrlInfo;
				commentGetCount = nCnt;
                // Also sets commentInternal and fills tagList from the thumbnail info.
                GetTags("jp");
			}
		}

		/* *************************************
		 * ローカル保存されているコメントファイルからコメントを取得する。
		 * 指定された保存保持期間（単位：日）を経過しているものは最新のもので更新する。
   		 * もし、保存されているコメントファイルがなかった場合、コメントサーバに最新コメントを要求し、
		 * オリジナルコメントデータ（コメントリスト形式）に詰める
		 * **************************************/
		public override void loadLocalComment(CommentUrlInfo commentUrlInfo,FavoriteInfo favoriteInfo,int nCnt)
        {
			// Stored first so it is set whether the comments come from files or from the server.
			this.commentUrlInfo = commentUrlInfo;
			
            bool bNewLoad = true;
			// ローカルファイル取得モードの場合は、ローカルファイルへのアクセスを試みる。
			// ローカルファイルアクセスに失敗した場合は、コメントサーバへの接続を行う。
			//   「保存最大日数」 「同じ動画の連続取得最大回数」
			if(optionInfo.commentMode == LoadCommentMode.local)
            {
                // Files are tried only in local mode; when no usable file yields comments, the
                // method falls through to a full server load.
                if (getLocalCommentFile(commentUrlInfo, favoriteInfo))
                {
                    bNewLoad = false;
                    beforeList.Sort(comp_vpos);
                    commentGetCount = nCnt;

                    GetTags("jp");

                }
			}
			if(bNewLoad)
			{
                loadComment(commentUrlInfo, nCnt);
			}
		}
		/* *************************************
		 * ローカル保存されているコメントファイルからコメントを取得する。
		 * 指定された保存保持期間（単位：日）を経過しているものは破棄する。
		 * オリジナルコメントデータ（コメントリスト形式）に詰める
		 * **************************************/
		public bool getLocalCommentFile(CommentUrlInfo commentUrlInfo,FavoriteInfo favoriteInfo)
		{
			bool bRet = false;

		    string[] fileList;
			List<string> filteredFileList = new List<string>();

			List<string> filteredUpdateFileList = new List<string>();

		    // Chooses the maximum file age in hours: the recent interval by default, and
		    // loadCommentInterval once the favorite was registered more than 7 days ago. A value
		    // of 0 accepts every file regardless of age.
		    int loadCommentInterval = optionInfo.recentLoadCommentInterval;
			if (favoriteInfo != null)
			{
				TimeSpan ts = DateTime.Now - favoriteInfo.registerDate;
				if (ts.TotalDays > 7.0)
				{
					loadCommentInterval = optionInfo.loadCommentInterval;
				}

			}

			// Also sets the vtype and videoId fields, which GetTags later reads.
			Match match = regex_uri.Match(commentUrlInfo.commentUrl);
			if(match.Success)
            {
				vtype = match.Groups["videotype"].ToString();
				videoId = match.Groups["videoid"].ToString();
			}
			else
            {
				return false;
			}

			// コメントファイルパスより、全部のファイル情報を取得
		    fileList = System.IO.Directory.GetFiles(
				optionInfo.commentPath,
				vtype + videoId + "_*." + saveCommentFileExt );
			
			FileInfo fi;
			foreach(string fileFullPath in fileList)
            {
    		    fi = new FileInfo(fileFullPath);
				// コメントファイルデータチェック
			    Match  m = regex_commentFile.Match( fi.Name );		// すべてのコメントファイル対象
				if(m.Success)
                {
					if(loadCommentInterval == 0)
                    {	// 絶対更新
						filteredFileList.Add(fileFullPath);
                    }
					else
                    {
						string dateFile = m.Groups["commentDate"].ToString();
						try
                        {
							DateTime cmDate = TenUtils.getDateTime(dateFile);
							TimeSpan ts = DateTime.Now - cmDate;
							// Example: with an interval of 24, a file stamped 30 hours ago is
							// skipped; a timestamp that fails to parse also skips the file.
							if(ts.TotalHours <= loadCommentInterval)
							{
								filteredFileList.Add(fileFullPath);
							}
						}
                        catch(Exception ex)
                        {
						}
					}
				}
                else
                {
					m = regex_updateCommentFile.Match(fi.Name);
					if(m.Success)
                    {
    					// 最新更新専用コメントファイルデータチェック
						if(loadCommentInterval == 0)
                        {											// 絶対更新
							filteredUpdateFileList.Add(fileFullPath);
                        }
						else
                        {
							string dateFile = m.Groups["commentDate"].ToString();
							try
                            {
								DateTime cmDate = TenUtils.getDateTime(dateFile);
								TimeSpan ts = DateTime.Now - cmDate;
								if(ts.TotalHours <= loadCommentInterval)
								{
									filteredUpdateFileList.Add(fileFullPath);
                            	}

							}
                            catch(Exception ex)
                            {
							}
						}
					}
				}
			}
			// ローカルから取得したコメントが無い場合、アクセス失敗を返却する。
			for(int i=0;i<filteredFileList.Count;i++)
            {
                string fName = filteredFileList[i];
				if(bRet == false)
                {
					if(parseCommentData(fName) > 0) bRet = true;
				}
                else
                {
					if (parseUpdateCommentData(fName) > 0) 
                    {
						bRet = true;
					}
				}
			}
            //新着データファイルの取込
			if((filteredFileList.Count == 1))
            {	
				for(int i=0;i<filteredUpdateFileList.Count;i++) 
				{
					string fName = filteredUpdateFileList[i];
					if(parseUpdateCommentData(fName) > 0)
                    {
						bRet = true;
					}
				}
			}


			// Replaces the server-style count with the number of comments now held in comList.
			this.commentCount = base.comList.Count;		// 略式：コメント総数の廻数値（ローカルコメントファイル取込の有情報）
			return bRet;
		}
		/// <summary>
		/// Reads one saved file and appends every chat to comList and beforeList. It returns the
		/// chat count, or -1 on any exception such as an unreadable file or malformed XML.
		/// </summary>
		private int parseCommentData( string fileName )
        {
			nicoComment com;
			string content;
            int nReadCnt;

			FileStream  fs = null;
			XmlNode     node = null;
			maxNo = 0;

            try
            {
				// ローカルから取得したコメントを表示用コメント配列に読み込む
				fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				XmlTextReader reader = new XmlTextReader(fs);
				reader.XmlResolver = null;

				XmlDocument xmldoc = new XmlDocument();
				xmldoc.Load(reader);
				XmlNodeList nodeList = xmldoc.GetElementsByTagName("thread");
				if(nodeList != null)
                {
					if(nodeList.Count > 0)
                    {
						node = nodeList[0];
                    	try
                        {
							content = node.Attributes["last_res"].Value;
							// Adds to the current totals instead of replacing them, and resets a
							// total to 0 when its attribute is missing or not a number.
							commentCount += int.Parse(content);
						}
                        catch(Exception ex)
                        {
							commentCount = 0;
						}
						if(node.Attributes["ticket"] != null)
                        {
						    string tmp = node.Attributes["ticket"].Value;
						}
					}
				}
				nodeList = xmldoc.GetElementsByTagName("view_counter");
				if(nodeList != null)
                {
					if(nodeList.Count > 0){
						node = nodeList[0];
						try
                        {
							content = node.Attributes["video"].Value;
							playCount += int.Parse(content);
						}
                        catch(Exception ex)
                        {
							playCount = 0;
						}
						try
                        {
							content = node.Attributes["mylist"].Value;
							myListCount += int.Parse(content);
						}
                        catch(Exception ex)
                        {
							myListCount   = 0;
						}
					}
				}

				nReadCnt = 0;
                nodeList = xmldoc.GetElementsByTagName("chat");
				Color comColor = TenUtils.getCommentColor(commentColor);
				foreach(XmlNode n in nodeList)
                {
					com = new nicoComment(n,_parent,optionInfo);
					if(com.no > maxNo) maxNo = com.no;
					
					// コメント文字色のデフォルトを規定値（白）に変更(モバイル用コメント対応)
					com.init(comColor);
					shiftCommentVPos(com);

					base.comList.Add(com);
					base.beforeList.Add(com);
					nReadCnt++;
					Application.DoEvents();
                }
                // The finally block closes the file stream on both the success and the error
                // return.
                return nReadCnt;
            }
			catch( Exception e1 )
            {
                return -1;
            }
			finally
            {
				if(fs != null)
                {
					try
                    {
						fs.Close();
	                }
                    catch {;}
				}
			}
        }

		/// <summary>
		/// Merges a saved file into the lists already loaded. Counters keep the larger of the
		/// current and file values, and chats whose number already exists in comList are skipped.
		/// It returns the number of chats added, or -1 on error.
		/// </summary>
		private int parseUpdateCommentData( string fileName )
        {
			nicoComment com;
			string content;
			int updateRes;
			int nReadCnt;
			bool bAddFlg;

			FileStream  fs = null;
			XmlNode     node = null;

			Color comColor = TenUtils.getCommentColor(commentColor);
            try
            {
				// 新規コメントファイル
				fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				XmlTextReader reader = new XmlTextReader(fs);
				reader.XmlResolver = null;

				XmlDocument xmldoc = new XmlDocument();
				xmldoc.Load(reader);
				XmlNodeList nodeList = xmldoc.GetElementsByTagName("thread");
				if(nodeList != null)
                {
					if(nodeList.Count > 0)
                    {
						node = nodeList[0];
                    	try
                        {
							content = node.Attributes["last_res"].Value;
							updateRes = int.Parse(content);
							if(commentCount < updateRes) commentCount = updateRes;
						}
                        catch(Exception ex)
                        {
						}
						if(node.Attributes["ticket"] != null)
                        {
						    string tmp = node.Attributes["ticket"].Value;
						}
					}
				}
				nodeList = xmldoc.GetElementsByTagName("view_counter");
				if(nodeList != null)
                {
					if(nodeList.Count > 0){
						node = nodeList[0];
						try
                        {
							content = node.Attributes["video"].Value;
							updateRes = int.Parse(content);
							if(playCount < updateRes) playCount = updateRes;
						}
                        catch(Exception ex)
                        {
						}
						try
                        {
							content = node.Attributes["mylist"].Value;
							updateRes = int.Parse(content);
							if(myListCount < updateRes) myListCount = updateRes;
						}
                        catch(Exception ex)
                        {
						}
					}
				}

				nReadCnt = 0;
				nodeList = xmldoc.GetElementsByTagName("chat");
				foreach(XmlNode n in nodeList)
                {
					com = new nicoComment(n,_parent,optionInfo);
					bAddFlg = true;
					// Linear search over comList for each chat: if a chat numbered 5 is already
					// loaded, a file chat numbered 5 is dropped.
					foreach(nicoComment tmpCom in comList)
                    {
						if(com.no == tmpCom.no){
							bAddFlg = false;
							break;
						}
					}
					if(bAddFlg)
					{
						if(com.no > maxNo) maxNo = com.no;
						
						// コメント文字色のデフォルトを規定値（白）に変更(モバイル用コメント対応)
						com.init(comColor);
						shiftCommentVPos(com);
						base.comList.Add(com);
						base.beforeList.Add(com);
						nReadCnt++;
					}
					// Runs for skipped chats too, so the UI keeps pumping messages across the
					// whole file.
					Application.DoEvents();			// 書き込みタイミングのコメント表示保証
                }
                return nReadCnt;
            }
			catch( Exception e2 )
			{				
                return -1;
            }
			finally
            {
				if(fs != null)
                {
					try
                    {
						fs.Close();
					}
                    catch
                    {
					}
				}
			}
        }

		/* *************************************
		 * コメントサーバから新規コメントを取得する。
		 * 新しいコメントを更新リストに詰める 
		 **************************************/
		public override void getNewComment(int nCnt)
        {
			// Cleared first, so after the call updateList holds only chats newer than the previous
			// maxNo.
			updateList.Clear();

            string smsg = null;
            string re1 = null;
            // Builds the same two packet forms as getCommentXML, but from the stored threadid and
            // messageServer instead of a fresh getflv lookup.
            if (this.vtype == null || this.vtype.Length == 0)
            {
                string uri = URI_getThreadKey + threadid;
                string re = HttpGet(uri, ref cookie_login);
                if(re == null || re.Length == 0)
                {
                    return;
                }
			    string s2 = HttpUtility.UrlDecode(re, Encoding.UTF8);
			    string[] strings = s2.Split('&');
			    foreach (string s in strings)
                {
			        string[] nv = s.Split('=');
				    if(nv.Length == 2)
				    {
                        if( "threadkey".Equals(nv[0])) {
                            this.threadKey = nv[1];
                        }
                        else if( "force_184".Equals(nv[0])) {
                            this.force_184 = nv[1];
                        }
				    }
			    }
			    smsg =
				    "<packet>" +
				    "<thread thread=\"" + this.threadid  + "\" version=\"20090904\" user_id=\"" + 
				    this.user_id  +  "\" threadkey=\"" + this.threadKey + 
				    "\" force_184=\"" + this.force_184  +  "\"/>" +
				    "<thread_leaves thread=\"" +  this.threadid + "\" user_id=\"" + this.user_id + 
				    "\" threadkey=\"" +  this.threadKey + 
				    "\" force_184=\"" + this.force_184 + 
				    "\">0-" + this.nicoVideoLength + ":100," + (int)nCnt + "</thread_leaves>" +
				    "</packet>";
                        onSetHttpPostHeader += new SetHttpHeaderDelegate(setChannelMessageServer2Header);
                re1 = HttpPost(
                  this.messageServer,
                  smsg,
                  ref cookie_login
                );
                onSetHttpPostHeader = null;

            }
            else
            {
                smsg = 
                    "<packet>" +
                    "<thread res_from=\"-" + nCnt + "\" version=\"20061206\" thread=\"" + this.threadid + "\"/>" +
                    "</packet>";
                re1 = HttpPost(
                  this.messageServer,
                  smsg,
                  ref cookie_login
                );
            }

			// The raw response is saved before parsing as an update file, which
			// getLocalCommentFile can merge later.
			if(optionInfo.commentAutoSave)
			{
				saveAutoUpdateComment(this.vtype + this.videoId, re1);
			}

			MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(re1),false);
			XmlTextReader reader = new XmlTextReader(stream);
			reader.XmlResolver = null;
			if(reader != null)
            {
		        XmlDocument xmldoc = new XmlDocument();

				xmldoc.Load(reader);
				XmlNode node = xmldoc.GetElementsByTagName("thread")[0];
				string newValue = node.Attributes["last_res"].Value;
                try
                {
					int newCount = int.Parse(newValue);
					commentCount = newCount;
				}
                catch(Exception ex)
                {
                }

				if(node.Attributes["ticket"] != null)
                {
					ticket = node.Attributes["ticket"].Value;
				}

				// チャンネルのスレッドにはview_counterがない
				node = xmldoc.GetElementsByTagName("view_counter")[0];
                try
                {
					newValue = node.Attributes["video"].Value;
					int newCount = int.Parse(newValue);

					playCount = newCount;
				}
                catch(Exception ex)
                {
                }
                try
                {
					newValue= node.Attributes["mylist"].Value ;
					int newCount = int.Parse(newValue);

					myListCount = newCount;
				}
                catch(Exception ex)
                {
                }


				// Only chats numbered above maxNo at entry are collected, and newMaxNo takes the
				// number of the last one collected. With maxNo 100 and chats 99, 101, 102,
				// updateList gets 101 and 102 and maxNo becomes 102.
				int newMaxNo  = maxNo;
				XmlNodeList nodes = xmldoc.GetElementsByTagName("chat");
				foreach(XmlNode n in nodes)
                {
					nicoComment com = new nicoComment(n,_parent,optionInfo);
					if(com.no > maxNo)
                    {
						updateList.Add(com);
						newMaxNo  = com.no;
					}
				}
				maxNo = newMaxNo;

			}
		}

		private void GetTags(string domain)
        {
            // Getメソッドを利用して、サーバーからデータを取得

            if(this.videoId == null)
            {
                return;
            }
			string content;
			string thumbInfoUri = THUMBNAIL_URL + this.vtype + this.videoId;

            string responce = HttpGet(thumbInfoUri, ref cookie_login);

			MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(responce),false);
			XmlTextReader reader = new XmlTextReader(stream);
			reader.XmlResolver = null;
		    XmlDocument xmldoc = new XmlDocument();

			xmldoc.Load(reader);
			//素材時間の取得
			XmlNodeList nodeList  = xmldoc.GetElementsByTagName("length");
			if(nodeList != null)
            {
				if(nodeList.Count > 0)
                {
					content = nodeList[0].InnerText ;
					// Length text of the form minutes:seconds becomes total seconds, e.g. "3:05"
					// gives 185; with no length element commentInternal is 0.
					int sepIndex = content.IndexOf(":");
					string minutes = content.Substring(0,sepIndex);
					commentInternal = int.Parse(minutes) * 60;
					string seconds = content.Substring(sepIndex+1);
					commentInternal += int.Parse(seconds);
				}
                else
                {
					commentInternal = 0;
				}
			}
            else
            {
				commentInternal = 0;
			}
			// タグリストの取得
			XmlNode tagNode = null;
            nodeList = xmldoc.GetElementsByTagName("tags");
			// Uses the first tags element whose domain attribute equals the argument; if none
			// matches, tagList is left untouched.
			foreach(XmlNode node in nodeList)
            {
                if(node.Attributes["domain"] != null &&(node.Attributes["domain"].Value == domain))
                {
					tagNode = node;
					break;
				}
			}

			if(tagNode == null)
            {
				return;
			}

            foreach(XmlNode node in tagNode.ChildNodes)
            {
                if(node.Name == "tag")
                {	
					content = node.InnerText;
					// Appends to the existing tagList without clearing it first.
					this.tagList.Add(content);
				}
			}

		}
		// コメント書き込み
		public override int PostComment(string mail, string comment,int vpos)
        {
			string content;
			// The block number is the comment total divided by 100, e.g. 1234 comments give block
			// 12.
			int block_no = commentCount;
			
			// Converts the display position back to the server's time base before sending.
			vpos = backShiftCommentVPos(vpos);	// コメントサーバ用時間に戻しておく
			
			string res = PostComment(ticket,mail,comment,block_no /100 ,vpos);
			// Returns -2 when no response came back (including a failed postkey fetch), 0 when
			// chat_result status is "0", and -1 for any other status.
			if(res == null || res.Length == 0)
            {
				return -2;
			}

			MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(res),false);
			XmlTextReader reader = new XmlTextReader(stream);
			reader.XmlResolver = null;
		    XmlDocument xmldoc = new XmlDocument();

			xmldoc.Load(reader);
                XmlNode node = xmldoc.GetElementsByTagName("chat_result")[0];

				content = node.Attributes["status"].Value;

                if(content == "0")
                {
                    return 0;
                }
                else
                {
                    return -1;
                }

		}


		public string PostComment(
			string ticket,
			string mail,
			string comment,
			int block_no,
			int vpos)
        {
			/*--------------------------------------------------------
			 * 書き込み時に postkey の取得
			 * http://flapi.nicovideo.jp/api/getpostkey/?thread=<thread>&block_no=<block_no>
			 * に対して postkey=xxxx のような文字列が返る
			 *（block_no は０スタート）。
			 * 
			 * thread  : getflv レスポンスで返却された thread_id
			 *　block_no: コメント書き込み数÷１００
			 */
			string postkey = "";

			// Requests a postkey for this thread and block; the response must begin with
			// "postkey=" or null is returned and nothing is posted.
			string body = URI_PostKey + "thread=" + threadid + "&block_no=" + block_no + "&version_sub=2" + "&version=1" + "&device=1" + "&yugi=" ;

			string re = HttpGet(body, ref cookie_login);
			if(!re.StartsWith("postkey="))
            {
				return null;
			}
			// 取得直後の書き込みはエラーを生じることが多いので 1 秒ウエイトを入れる
			Thread.Sleep(1000);

			// Strips the "postkey=" prefix and URL-decodes the rest.
			postkey = re.Substring("postkey=".Length );
			postkey = HttpUtility.UrlDecode(postkey);


			// The premium attribute is written only for premium accounts; mail and comment go
			// through UrlUtils.htmlSanitise, while the other values are inserted as they are.
			string smsg = "<chat";
            // プレミアム
            if(is_premium)smsg += " premium=\"" + (is_premium ? "1" : "0") + "\"";
            // ポストキー
            smsg +=" postkey=\"" + postkey + 
                "\" user_id=\"" + user_id  +  
                "\" ticket=\"" + ticket +
                "\" mail=\"" + UrlUtils.htmlSanitise(mail) + "\" vpos=\"" + vpos;
            smsg +=
                "\" thread=\"" + threadid +
                "\">" + UrlUtils.htmlSanitise(comment) + "</chat>";
		/*--------------------------------
			書式
			<chat premium="0" postkey="{postkey}" 
				user_id="{user_id}" ticket="{ticket}" mail="{mail}" vpos="{vpos}"
				thread="{movie_thread}">{本文}</chat>
		--------------------------------*/


            // コメントサーバへ書き込み時  HTTP リファラが必要
            string uri = URI_ch_referer + threadid;
            if (this.videoPlayerUrl != null )
            {
                uri = this.videoPlayerUrl;
            }
			onSetHttpPostHeader += new SetHttpHeaderDelegate(setPostCommentHeader);
            String re1 = HttpPostUTF8(
              messageServer,
              smsg,
              uri,
              ref cookie_login
            );
            // Clears the header handler so later posts don't reuse the comment-post headers.
            onSetHttpPostHeader = null;

            return re1;
        }
        /// <summary>
        /// Registered for the channel getflv POST, but changes nothing on the request.
        /// </summary>
        private void setChannelGetFlvHeader(HttpWebRequest req)
        {
        }
        /// <summary>
        /// Marks the body as XML, sets the Origin header to the player host, accepts gzip and
        /// deflate responses and sets Accept-Language; the two setters below apply the same four
        /// values.
        /// </summary>
        private void setChannelMessageServer1Header(HttpWebRequest req)
        {
            req.ContentType = "text/xml";
            req.Headers.Add("Origin", URI_Origin);
            req.AutomaticDecompression = DecompressionMethods.GZip|DecompressionMethods.Deflate;
            req.Headers.Add("Accept-Language", "ja,en-US;q=0.8,en;q=0.6");

        }
        /// <summary>
        /// Applied to the message-server POST on the channel path in getCommentXML and
        /// getNewComment.
        /// </summary>
        private void setChannelMessageServer2Header(HttpWebRequest req)
        {
            req.ContentType = "text/xml";
            req.Headers.Add("Origin", URI_Origin);
            req.AutomaticDecompression = DecompressionMethods.GZip|DecompressionMethods.Deflate;
            req.Headers.Add("Accept-Language", "ja,en-US;q=0.8,en;q=0.6");

        }
        /// <summary>
        /// Applied to the comment post in the PostComment overload and then removed once the
        /// request returns.
        /// </summary>
        private void setPostCommentHeader(HttpWebRequest req)
        {
            req.ContentType = "text/xml";
            req.Headers.Add("Origin", URI_Origin);
            req.AutomaticDecompression = DecompressionMethods.GZip|DecompressionMethods.Deflate;
            req.Headers.Add("Accept-Language", "ja,en-US;q=0.8,en;q=0.6");

        }
    }
}
