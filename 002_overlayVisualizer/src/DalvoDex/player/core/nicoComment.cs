/*
 * Represents one on-screen comment built from any of five sources (a chat XML node, raw values, a
 * bulletin-board article, a tweet or a live-stream comment) and brings each into one shape: text,
 * a Unix-seconds date string, a number, a user id and a vpos in hundredths of a second. Each
 * constructor resets the view state and starts shiftVPos equal to vpos. init must then run to
 * resolve font, colour and display mode from the mail commands and to measure width and height
 * through one Graphics shared by all instances. The nested comparers let lists be sorted by user
 * id, vpos or number.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using Quarivex.lib.lib2ch;
using Quarivex.lib.twitter;
using System.Text.RegularExpressions;
using DalvoDex.player.data;
using DalvoDex.player.utils;
using DalvoDex.overlay.NicoLiveAPI;
using DalvoDex.overlay.utils;

namespace DalvoDex.player.core
{
    public class nicoComment
    {
		/// <summary>
		/// Orders by user_id with string.Compare, which is culture-sensitive and sorts null before
		/// any string.
		/// </summary>
		public class comment_uid_comparer : IComparer<nicoComment>
		{
			public int Compare(nicoComment x, nicoComment y)
			{
				string xval = x.user_id;
				string yval = y.user_id;
				return (string.Compare(xval, yval));
			}
		}

		/// <summary>
		/// Orders by vpos ascending by subtraction; loadComment uses it to put beforeList in
		/// playback order.
		/// </summary>
		public class comment_vpos_comparer : IComparer<nicoComment>
		{
			public int Compare(nicoComment x, nicoComment y)
			{
				int xval = x.vpos;
				int yval = y.vpos;
				return (xval - yval);
			}
		}

		/// <summary>
		/// Orders by comment number ascending; XML comments without a readable number carry -1 and
		/// sort first.
		/// </summary>
		public class comment_number_comparer : IComparer<nicoComment>
		{
			public int Compare(nicoComment x, nicoComment y)
			{
				int xval = x.no;
				int yval = y.no;
				return (xval-yval);
			}
		}


        /// <summary>
        /// コメント
        /// </summary>
        public string comment { get; set; }

        /// <summary>
        /// True only when the source marks the comment anonymous: the XML attribute is exactly "1",
        /// or the live comment's flag is set; every other constructor sets false.
        /// </summary>
        public bool anonymity { get; private set; }

        /// <summary>
        /// Holds Unix time in seconds as text; date and dateValue parse it on every read, so a
        /// non-numeric value throws FormatException there.
        /// </summary>
        private string _date = "";

        /// <summary>
        /// 投稿日時
        /// </summary>
        public string date
        {
          get {
            // Adds the Unix seconds to 1970-01-01 09:00, giving Japan time (UTC+9) without
            // consulting the system time zone; e.g. 3600 yields "1970/01/01 10:00:00".
            System.Int64 unixTime = System.Int64.Parse(_date);
			
			DateTime dt = new DateTime(1970,1,1,9,0,0);    // 日本時間
			dt = dt.AddSeconds(unixTime);   // 1970年からunixTime秒を足す
			return dt.ToString("yyyy/MM/dd HH:mm:ss");
        }
        }
        public System.Int64 dateValue
        {
          get {
            System.Int64 unixTime = System.Int64.Parse(_date);
			
			return unixTime;
        }
        }

        /// <summary>
        /// メール;
        /// </summary>
        public string mail { get; private set; }

        /// <summary>
        /// 番号
        /// </summary>
        public int no { get; set; }

        /// <summary>
        /// スレッドID
        /// </summary>
        public string thread { get; private set; }

        /// <summary>
        /// ユーザーID
        /// </summary>
        public string user_id { get; set; }

        /// <summary>
        /// Shared by every instance for text measurement; the first init call creates it from that
        /// comment's parent control handle, and it is reused afterwards even if later comments have
        /// other parents.
        /// </summary>
        public static Graphics graphics;

        /// <summary>
        /// 再生位置
        /// </summary>
        public int vpos { get; private set; }

        /// <summary>
        /// Starts equal to vpos and may be changed afterwards, for example by shiftCommentVPos in
        /// loadComment; viewPosText reads this value, not vpos.
        /// </summary>
        public int shiftVPos { get; set; }

        public bool premium { get; private set; }

        public bool viewtopshift { get; set; }

        public Control parentObject { get; private set; }

        OptionInfo optionInfo;

		/// <summary>
		/// 0 from the constructors, 1 after the "ue" command and 2 after "shita", both set in
		/// commandAnalyze.
		/// </summary>
		public int viewmode { get; set; }

		public double viewstarttime { get; set; }

     public int left { get; set; }
        public  int top { get; set; }
        public  int width { get; set; }
        public  int height { get; set; }
        public  System.Drawing.Font font { get; set; }
        public  System.Drawing.Color foreColor { get; set; }
        public  bool ngFlag { get; set; }
        /// <summary>
        /// viewFlag starts true; checkAA clears it for article comments that contain too many of
        /// the configured characters.
        /// </summary>
        public bool viewFlag { get; set; }
		/// <summary>
		/// Returns an empty string in place of null or whitespace-only text, so callers can measure
		/// or draw it directly.
		/// </summary>
		public string text {
			get {
				if (comment != null && comment.Trim().Length > 0) {
					return comment;
				} else {
					return "";
				}
			}
		}

        public bool isPost { get; set; }
        public string viewPosText {
            get {
                string viewText = "";

                // shiftVPos is in hundredths of a second, so dividing by 100 gives whole seconds,
                // formatted as mm:ss with zero padding; e.g. 12345 gives 123 s and "02:03".
                // Minutes above 99 print with more digits.
                int vpos = shiftVPos / 100;

                int minute = vpos / 60;
                
                if (minute < 10) viewText = "0";

                viewText = viewText + minute.ToString() + ":";

                vpos = vpos - minute * 60;

                if (vpos < 10) viewText = viewText + "0";

                viewText = viewText + vpos.ToString();


                return viewText;
            }
        }

		/// <summary>
		/// Builds from a chat XML node: the text is the node's inner text and the date attribute
		/// must be present; a missing or unparseable no becomes -1, a missing or bad vpos becomes
		/// 0, user_id prefers the user_id attribute over id and stays empty if neither exists, and
		/// premium and anonymity are true only for the value "1".
		/// </summary>
		public nicoComment(XmlNode xmlnode, Control _parent, OptionInfo optionInfo) {
			thread = "";
			user_id = "";
			viewtopshift = false;
		viewmode = 0;
		viewstarttime = 0.0;
		ngFlag = false;
		viewFlag = true;
   			comment = xmlnode.InnerText;
   			_date = xmlnode.Attributes["date"].Value;

			try {
				if (xmlnode.Attributes["no"] != null) {
        			no = System.Convert.ToInt32(xmlnode.Attributes["no"].Value);
				} else {
					no = -1;
				}
			} catch {
				no = -1;
			}

			if (xmlnode.Attributes["thread"] != null) {
   				thread = xmlnode.Attributes["thread"].Value;
			}
			if (xmlnode.Attributes["user_id"] != null) {
   				user_id = xmlnode.Attributes["user_id"].Value;
			} else
			if (xmlnode.Attributes["id"] != null) {
   				user_id = xmlnode.Attributes["id"].Value;
			}

        	try {
                vpos = System.Convert.ToInt32(xmlnode.Attributes["vpos"].Value);
            } catch (System.Exception) {
                vpos = 0;
            }
        // vpos has a private setter, so after construction only shiftVPos can move.
        shiftVPos = vpos;
            this.optionInfo = optionInfo;

			mail = "";
   			if (xmlnode.Attributes["mail"] != null) {
       			mail = xmlnode.Attributes["mail"].Value;
   			}
			premium = false;
   			if (xmlnode.Attributes["premium"] != null) {
       			premium = xmlnode.Attributes["premium"].Value=="1";
   			}
			anonymity = false;
   			if (xmlnode.Attributes["anonymity"] != null) {
       			anonymity = xmlnode.Attributes["anonymity"].Value=="1";
   			}
        	   parentObject = _parent;

   			isPost = false;

		}

        /// <summary>
        /// Takes already-prepared values: pvPos in hundredths of a second and pDate as Unix seconds
        /// text. thread is null here, where the XML constructor uses an empty string.
        /// </summary>
        public nicoComment(string pComment, string pDate, int pNo, int pvPos, string pMail, string pUserId, Control _parent, OptionInfo optionInfo)
        {
			viewtopshift = false;
		viewmode = 0;
		viewstarttime = 0.0;
		ngFlag = false;
		viewFlag = true;
            comment = pComment;
            _date = pDate;
            no = pNo;
            thread = null;
            user_id = pUserId;
            vpos = pvPos;
        shiftVPos = vpos;
			this.optionInfo = optionInfo;
			mail = pMail;
			premium = false;
			anonymity = false;
        parentObject = _parent;

        isPost = false;

		}

		public nicoComment(ArticleInfo articleInfo, DateTime startDate, Control _parent, OptionInfo optionInfo) {
			viewtopshift = false;
		viewmode = 0;
		viewstarttime = 0.0;
		ngFlag = false;
		viewFlag = true;

            // Flattens the article's HTML to one line: newlines and <br> become spaces, and
            // opening anchors with target="_blank" and closing </a> tags are dropped while the
            // link text stays.
            string comment = articleInfo.contents.Replace("\n", " ");
            comment = comment.Replace("<br>", " ");

            comment = Regex.Replace(comment, @"\<a\s+href=""[^""]*""\s+target=""_blank"">", "", RegexOptions.Singleline);

			comment = comment.Replace("</a>", "");

            comment = comment.Replace("&gt;", ">");
            comment = comment.Replace("&lt;", "<");
            comment = comment.Replace("&quot;", "\"");
            comment = comment.Replace("&#039;", "'");
            comment = comment.Replace("&nbsp;", " ");
            // &amp; is decoded last, so an escaped entity such as "&amp;lt;" becomes the literal
            // text "&lt;" and not "<".
            comment = comment.Replace("&amp;", "&" );

        this.comment = comment;
            // The date is kept as Unix seconds text and vpos as the offset from startDate, so
            // article comments line up on the same playback timeline as the others.
            _date = IdUtils.getUnixTime(articleInfo.date).ToString();
            no = articleInfo.no;
            thread = null;
            user_id = articleInfo.id;
            vpos = this.getVPos(startDate, articleInfo.date);
        shiftVPos = vpos;
		this.optionInfo = optionInfo;
			mail = articleInfo.mail;
			premium = false;
			anonymity = false;
       	  parentObject = _parent;

       	  isPost = false;

            // Only article comments go through checkAA, which may set viewFlag false.
            this.checkAA();
        }

		public nicoComment(TwitterStatus status, DateTime startDate, int no, Control _parent, OptionInfo optionInfo) {
			viewtopshift = false;
		viewmode = 0;
		viewstarttime = 0.0;
		ngFlag = false;
		viewFlag = true;

			// \r\n is replaced before a lone \n so a Windows line break becomes one space, not
			// two.
			string comment = status.Text.Replace("\r\n", " ");
            comment = comment.Replace( '\n', ' ');

            comment = UrlUtils.htmlUnsanitise(comment);

        this.comment = comment;
            _date = IdUtils.getUnixTime(status.CreateDate).ToString();
            this.no = no;
            thread = null;
            user_id = status.UserInfo.Id;
            vpos = this.getVPos(startDate, status.CreateDate);
        shiftVPos = vpos;
		this.optionInfo = optionInfo;
			mail = "";
			premium = false;
			anonymity = false;
       	  parentObject = _parent;

       	  isPost = false;
		}

		public nicoComment(NicoLiveComment liveComment, DateTime startDate, Control _parent, OptionInfo optionInfo) {
			viewtopshift = false;
		viewmode = 0;
		viewstarttime = 0.0;
		ngFlag = false;
		viewFlag = true;

			// Same order as for tweets: CRLF first, then any remaining LF, each becoming a single
			// space.
			string comment = liveComment.comment.Replace("\r\n", " ");
			comment = comment.Replace('\n', ' ');

        this.comment = comment;
            _date = IdUtils.getUnixTime(liveComment.date).ToString();
            no = liveComment.no;
            thread = null;
            user_id = liveComment.userId;
            vpos = this.getVPos(startDate, liveComment.date);
        shiftVPos = vpos;
		this.optionInfo = optionInfo;
			mail = liveComment.mail;
			premium = liveComment.premium;
			anonymity = liveComment.anonymity;
       	  parentObject = _parent;

       	  isPost = false;
		}

		/// <summary>
        /// スタート時間と投稿時間の差分をコメントの表示位置に変換します
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="targetDate"></param>
        /// <returns></returns>
        private int getVPos(DateTime startDate, DateTime targetDate)
        {
            TimeSpan timeSpan = targetDate - startDate;

            // Total milliseconds divided by 10 gives hundredths of a second, the vpos unit; e.g. a
            // post 2.5 s after startDate gives 250, and a post before startDate gives a negative
            // value.
            int vPos = ((int)timeSpan.TotalMilliseconds)/10;

            return vPos;
        }

        /// <summary>
        /// Must run before width, height or font are used. A non-blank mail string is handed to
        /// commandAnalyze; otherwise the comment gets the normal font at normal size in bold with
        /// defaultColor.
        /// </summary>
        public void init(System.Drawing.Color defaultColor) {

         if (graphics == null) {
             graphics = Graphics.FromHwnd(parentObject.Handle);
         }


			if (mail != null && mail.Trim().Length != 0) {
				commandAnalyze(mail, defaultColor);
			} else {
                font = new System.Drawing.Font(optionInfo.normalFont, (float)optionInfo.normalSize, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
                foreColor = defaultColor;
			}
            left = 9999;
            top = 0;

            SizeF size = new SizeF();

            // Measures with the font chosen above; whitespace-only text is measured as empty, and
            // both dimensions are truncated to integers.
            if (comment != null && comment.Trim().Length > 0) {
       			size = graphics.MeasureString(comment, font);
            } else {
       			size = graphics.MeasureString("", font);
            }
            width = (int)size.Width;
            height = (int)size.Height;
        }

		/// <summary>
		/// Reads space-separated mail commands left to right after lower-casing them, so a later
		/// command of the same kind overrides an earlier one; e.g. "shita red big" gives viewmode
		/// 2, red and the large font and size. An unknown token changes nothing unless
		/// TenUtils.regExColor matches it, and then colorFromStr supplies the colour. The font is
		/// built once after the loop, so its name and size always come from the same big, small or
		/// normal choice.
		/// </summary>
		public void commandAnalyze(string stCommand, System.Drawing.Color defaultColor) {
			int pos;
			int startpos = 0;
			string strTmp;
			string fontName = optionInfo.normalFont;
			float fontSize = (float)optionInfo.normalSize;


			// The colour is reset to the default first, but viewmode is not reset and keeps
			// whatever it held before this call.
			foreColor = defaultColor;

			while(startpos < stCommand.Length) {
				// Two spaces in a row give an empty token, which falls to the default branch.
				pos = stCommand.IndexOf(' ', startpos);
				if (pos != -1) {
					strTmp = stCommand.Substring(startpos, pos - startpos).ToLower();
				} else {
					strTmp = stCommand.Substring(startpos).ToLower();
				}
				switch(strTmp) {
					case "ue":
						viewmode = 1;
						break;
					case "shita":
						viewmode = 2;
						break;

					case "big":
						fontSize = (float)optionInfo.largeSize;
						fontName = optionInfo.largeFont;
						break;
					case "small":
						fontSize = (float)optionInfo.smallSize;
						fontName = optionInfo.smallFont;
						break;

					case "white":
						foreColor = System.Drawing.Color.White;
						break;
					case "red":
						foreColor = System.Drawing.Color.Red;
						break;
					case "pink":
						foreColor = System.Drawing.Color.Pink;
						break;
					case "orange":
						foreColor = System.Drawing.Color.Orange;
						break;
					case "yellow":
						foreColor = System.Drawing.Color.Yellow;
						break;
					case "green":
						foreColor = System.Drawing.Color.Green;
						break;
					case "cyan":
						foreColor = System.Drawing.Color.Cyan;
						break;
					case "blue":
						foreColor = System.Drawing.Color.Blue;
						break;
					case "purple":
						foreColor = System.Drawing.Color.Purple;
						break;
					case "black":
						foreColor = System.Drawing.Color.FromArgb(7, 7, 7);
						break;

					default:
						if (TenUtils.regExColor.IsMatch(strTmp)) {
							foreColor = TenUtils.colorFromStr(strTmp);
						}
						break;
				}
				// Stepping past the space, or to the end when none is left, makes every pass
				// advance, so the loop ends.
				if (pos != -1) {
					startpos = pos + 1;
				} else {
					startpos = stCommand.Length;
				}
			}

			font = new System.Drawing.Font(fontName, fontSize, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
		}

        /// <summary>
        /// Runs only when notChangeAAFlag is set and counts each occurrence of every AAChars
        /// character in the comment. The count is not reset between characters; e.g. with AAChars
        /// "|/" and leastAACharCount 3, the text "|/|" reaches 3 and viewFlag is set false. The
        /// break leaves only the inner search, so the outer loop goes on, but viewFlag stays false.
        /// </summary>
        private void checkAA() {
            int count = 0;
            int index = 0;

            if (optionInfo.overlayOption.notChangeAAFlag) {
                for (int idx = 0; optionInfo.overlayOption.AAChars != null && idx < optionInfo.overlayOption.AAChars.Length; idx++) {
            	    char tc = optionInfo.overlayOption.AAChars[idx];
            	    index = 0;

				while (index != -1) {
					string tmpstr = comment;

                        index = tmpstr.IndexOf(tc, index);

                        if (index != -1) {
                                count = count + 1;
                                index = index + 1;

                                if (count >= optionInfo.overlayOption.leastAACharCount) {
                                    this.viewFlag = false;
                                    break;
                                }
                            }
                }
            }
        }
    }
    }
}
