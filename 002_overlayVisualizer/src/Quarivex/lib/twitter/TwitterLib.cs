/*
 * Loads tweets into TwitterStatus lists from three sources: an XML response text with status
 * elements, a JSON file whose top-level statuses array holds tweet objects, and an Atom feed read
 * from a path or URL. The XML and Atom paths raise the instance field sinceId to the largest Id
 * seen, so one instance keeps that high-water mark across calls; the JSON path leaves it
 * unchanged. parseId turns Atom entry ids into numbers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quarivex.lib.twitter;
using System.Xml;
using System.Web.Script.Serialization;
using System.Net;
using System.IO;
using System.Xml.Linq;
using System.Text.RegularExpressions;

namespace Quarivex.lib.twitter
{
    /**
     * Twitter投稿管理クラス.
     */
    public class TwitterLib
    {
        /// <summary>
        /// Matches Atom ids such as "tag:search.twitter.com,123:456" and captures the digits after
        /// the last colon, here 456, in the group named id.
        /// </summary>
        private const string regexp_atomid = "tag:search\\.twitter\\.com,[0-9]*:(?<id>[0-9]*)";
        

        /// <summary>
        /// Highest tweet Id seen by this instance; it starts at 0 and never decreases.
        /// </summary>
        private decimal sinceId;
        int onceCount;
        private Regex IdReg;
        public TwitterLib()
        {
            sinceId = 0;
            onceCount = 100;
            IdReg = new Regex(regexp_atomid);
        }
        private List<TwitterStatus> getTwitterStatusList(string responseData)
        {

            List<TwitterStatus> statusList = new List<TwitterStatus>();
            
            // The text is re-encoded as UTF-8 bytes so the XML reader can decode it from a stream.
            var ms = new MemoryStream(Encoding.UTF8.GetBytes(responseData), false);
            var r = new XmlTextReader(ms);
            // With no resolver, neither the reader nor the document fetches external entities or
            // DTDs while loading.
            r.XmlResolver = null;
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(r);
            // GetElementsByTagName finds status elements at any depth, in document order.
            XmlNodeList nodes = doc.GetElementsByTagName("status");
            TwitterStatus info;

            foreach (XmlNode node in nodes)
            {
                info = new TwitterStatus(node);
                if (sinceId < info.Id)
                {
                    sinceId = info.Id;
                }
                
                statusList.Add(info);
            }
            return statusList;

        }
        /* 
         * 指定したJSONファイルからTweet（status）一覧を取得する。
         */
        public List<TwitterStatus> loadTwitterJsonFile(String url)
        {
            
            StreamReader reader = null;
            List<TwitterStatus> statusList = new List<TwitterStatus>();
            try
            {
                // StreamReader opens the argument as a local file path and reads it fully as
                // UTF-8.
                reader = new StreamReader(url, Encoding.UTF8);
                String buff = reader.ReadToEnd();
                JavaScriptSerializer ser = new JavaScriptSerializer();
                Dictionary<string, object> jsonResult = ser.Deserialize<Dictionary<string, object>>(buff);
                // Expects a top-level object with a statuses array. JavaScriptSerializer
                // represents JSON arrays as ArrayList and objects as Dictionary<string, object>,
                // which these casts rely on.
                ArrayList jsonResults = (ArrayList)jsonResult["statuses"];
                foreach (Object statusList1 in jsonResults)
                {
                    Dictionary<string, object> jsonStatus = (Dictionary<string, object>)statusList1;
                    TwitterStatus info = new TwitterStatus(jsonStatus);
                    statusList.Add(info);
                }
                return statusList;
            }
            finally
            {
                // The reader is closed even when parsing or a cast throws; the exception still
                // reaches the caller.
                if (reader != null)
                {
                        reader.Close();
                }
            }
        }

        public List<TwitterStatus> loadTwitterAtomFile(String url)
        {
            
            List<TwitterStatus> items = new List<TwitterStatus>();
            using (WebClient web = new WebClient())
            {
                new WebClient();
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.DtdProcessing = DtdProcessing.Ignore;
                settings.XmlResolver = null;
                XDocument xdoc;
                // XmlReader.Create accepts a file path or a URI, and DTD declarations are ignored
                // rather than rejected.
                using (XmlReader xmlReader = XmlReader.Create(url, settings))
                {
                    xdoc = XDocument.Load(xmlReader);
                }
                // Every entry element and its children live in the Atom namespace, so unqualified
                // names would match nothing.
                XNamespace ns ="http://www.w3.org/2005/Atom";
                items = xdoc.Descendants(ns + "entry").Select(item =>
                {
                    TwitterStatus t = new TwitterStatus()
                    {
                        Id = (decimal)this.parseId(item.Element(ns + "id").Value),
                        CreateDate = DateTime.Parse(item.Element(ns + "published").Value),
                        Text = item.Element(ns + "title").Value,
                        UserInfo = new TwitterUserInfo
                        {
                            UserName = item.Element(ns + "author").Element(ns + "name").Value,
                            ScreenName = item.Element(ns + "author").Element(ns + "name").Value,
                            Url = item.Element(ns + "author").Element(ns + "uri").Value,
                            ProfileImageUrl = item.Descendants(ns + "link").Cast<XElement>()
                                .Where(x => x.Attribute("type").Value == "image/png")
                            .Select(x => x.Attribute("href").Value).First()
                        }
                    };
                    return t;
                }
                ).ToList();

            }
            // sinceId is raised only after the whole feed has been mapped, so an exception while
            // mapping leaves it untouched.
            foreach (TwitterStatus info in items)
            {
                // 一番大きな数を保持する。
                if (this.sinceId < info.Id)
                {
                    this.sinceId = info.Id;
                }
            }
            return items;
        }
        /// <summary>
        /// Tries the tag-style pattern first, then falls back to the text after the last colon.
        /// "urn:x:789" gives 789, and a string with no colon gives -1.
        /// </summary>
        private long parseId(string idStr)
        {
            long result = -1;
            Match match = IdReg.Match(idStr);
            if (match.Success)
            {
                String s = match.Groups["id"].ToString();
                result = long.Parse(s);
            }
            else
            {
                int pos = idStr.LastIndexOf(":");
                if (pos != -1) {
                    string check = idStr.Substring(pos+1);
                    result = long.Parse(check);
                }
            }
            return result;
        }
    }
}
