/*
 * Turns Nico Live chat comments into NicoLiveComment objects in two ways. The string constructor
 * matches one raw chat line with regular expressions and sets fields attribute by attribute.
 * There, a number that does not parse falls back to 0, false or default(DateTime).
 * NicoLiveXml.load instead parses a whole XML document and maps each chat element, and there a
 * missing required attribute or a bad number throws. Both paths turn the date attribute into a
 * DateTime through NicoLiveUtils.getUnixDateTime.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Xml;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using System.IO;

namespace DalvoDex.overlay.NicoLiveAPI
{
	#region コメントデータ
	public class NicoLiveComment
	{
		//ニコ生チャット
		private const string xml_chat = @"^\<chat (?<attr>(.*="".*"")*)\s*\>(?<comment>.*)\</chat\>$";
		//ニコ生タグ属性
		private const string xml_attr = @"(?<paramName>[0-9^a-z_]*)=""(?<paramValue>[^""]*)""";

		//ニコ生コメント属性
		private const string attr_thread = "thread";//スレッド
		private const string attr_no = "no"; //コメント番号
		private const string attr_vpos = "vpos"; //コメント時間
		private const string attr_date = "date"; //コメント日時
		private const string attr_mail = "mail"; //コメントメール
		private const string attr_user_id = "user_id"; //ユーザーID
		private const string attr_anonymity = "anonymity"; //匿名
		private const string attr_premium = "premium"; //プレミアム会員

		/// <summary>
		/// Built once and shared by every instance. The chat pattern is anchored, so the input must
		/// be exactly one element: for &lt;chat thread="1" no="5"&gt;hi&lt;/chat&gt; the attr group
		/// is thread="1" no="5" and the comment group is hi.
		/// </summary>
		private static Regex regExChat = new Regex( xml_chat );
		private static Regex regExAttr = new Regex( xml_attr );

		public string comment { get; set; }
		public bool anonymity { get; set; }
		public DateTime date { get; set; }
		public long longDate { get; set; }
		public string mail { get; set; }
		public int no { get; set; }
		public string thread { get; set; }
		public string userId { get; set; }
		public int vpos { get; set; }
		public bool premium { get; set; }

		public NicoLiveComment()
		{
		}

		public NicoLiveComment(string xmldata)
		{
			Match m = regExChat.Match(xmldata);
			// When the line does not match, every field keeps its default: null strings, 0
			// numbers, false flags.
			if ( m.Success ) {
				String attr = m.Groups[ "attr" ].ToString();
				comment = DalvoDex.player.utils.UrlUtils.htmlUnsanitise(m.Groups[ "comment" ].ToString());
				// コメントの属性
				String[] strAttribute = attr.Split( new Char[] { ' ' } );

				//コメントの属性を連想配列に入れる
				MatchCollection mc = regExAttr.Matches( attr );
				// Attributes not named below are skipped, and a name that appears twice leaves the
				// later value in place.
				foreach ( Match m1 in mc ) {
					String strParamName = m1.Groups[ "paramName" ].Value;
					String strParamValue = m1.Groups[ "paramValue" ].Value;

					if ( attr_thread.Equals( strParamName ) )
					{
						thread = strParamValue;
					}
					else if ( attr_vpos.Equals( strParamName ) )
					{
						try
						{
							vpos = int.Parse( strParamValue );
						} catch ( Exception ) {
							vpos = 0;
						}
					}
					else if ( attr_no.Equals( strParamName ) )
					{
						try
						{
							no = int.Parse( strParamValue );
						} catch ( Exception ) {
							no = 0;
						}
					} else if ( attr_date.Equals( strParamName ) )
					{
						try
						{
							long lvalue = long.Parse( strParamValue );
							date = NicoLiveUtils.getUnixDateTime( lvalue );

						}
						catch ( Exception )
						{
							date = default( DateTime );
						}
					}
					else if ( attr_mail.Equals( strParamName ) )
					{
						mail = DalvoDex.player.utils.UrlUtils.htmlUnsanitise(strParamValue);
					}
					else if ( attr_user_id.Equals( strParamName ) )
					{
						userId = strParamValue;
					}
					else if ( attr_anonymity.Equals( strParamName ) )
					{
						try {
							int n = int.Parse(strParamValue);
							// Only the number 1 sets the flag; 0, 2 or any other number clears it,
							// and text that is not a number also clears it.
							if (n==1) anonymity = true;
							else anonymity = false;
						} catch (Exception) {
							anonymity = false;
						}
					}
					else if ( attr_premium.Equals( strParamName ) )
					{
						try {
							int n = int.Parse(strParamValue);
							if (n==1) premium = true;
							else premium = false;
						} catch (Exception) {
							premium = false;
						}
					}

				}
			}

		}
	}
	#endregion

	#region コメントデータ取得
	public class NicoLiveXml
	{
		public DateTime startTime { get; set; }

		public List<NicoLiveComment> load( string url )
		{
			// DTDs are ignored and no resolver is set, so no external entity or DTD is fetched
			// while reading.
			XmlReaderSettings settings = new XmlReaderSettings()
			{
				DtdProcessing = DtdProcessing.Ignore,
				XmlResolver = null,
				IgnoreWhitespace = true
			};
			XDocument xmls;
			using ( XmlReader reader = XmlReader.Create( url, settings ) )
			{
				xmls = XDocument.Load( reader );
			}

			List<NicoLiveComment> comments = new List<NicoLiveComment>();

			// thread, no, vpos, date and user_id must be present, and numeric where parsed, or the
			// whole load throws; mail may be absent and becomes null. anonymity and premium are
			// true only when the attribute text is exactly "1", and a missing one counts as false.
			// item.Value is already entity-decoded by the XML parser, so htmlUnsanitise is not
			// applied on this path.
			comments = xmls.Descendants( "chat" )
				.Select( item => new NicoLiveComment()
				{
					thread = item.Attribute( "thread" ).Value,
					no = int.Parse( item.Attribute( "no" ).Value ),
					vpos = int.Parse( item.Attribute( "vpos" ).Value ),
					date = NicoLiveUtils.getUnixDateTime( long.Parse( item.Attribute( "date" ).Value ) ),
					mail = item.Attribute( "mail" ) != null ? item.Attribute( "mail" ).Value : null,
					userId = item.Attribute( "user_id" ).Value,
					comment = item.Value,
					anonymity = (item.Attribute("anonymity") != null ? "1".Equals(item.Attribute("anonymity").Value) ? 1 : 0 : 0) == 1,
					premium = (item.Attribute("premium") != null ? "1".Equals(item.Attribute("premium").Value) ? 1 : 0 : 0) == 1
				}).ToList();

			return comments;
		}

	}//ニコ生api
	#endregion
}
