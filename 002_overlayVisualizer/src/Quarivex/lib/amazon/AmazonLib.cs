/*
 * Fetches product search results and parses them into AmazonItemInfo records. The search methods
 * build ItemSearch parameters for the Product Advertising API, pass them to SignedRequestHelper to
 * get the request URL, and page through the results. searchAdvertise instead builds a plain query
 * URL for the ad server. Every path ends in itemSearch, which downloads the XML and reads each
 * Item's detail-page URL and attributes into the caller's list.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Web;
using System.Xml;

namespace Quarivex.lib.amazon
{
    /// <summary>
    /// Plain holder for one search result; a field whose element is missing stays null. Actors and
    /// Directors start empty so the parser can add to them.
    /// </summary>
    public class AmazonItemInfo
    {
        private string title;
        public string Title
        {
            get { return title; }
            set { this.title = value; }
        }
        private string author;
        public string Author
        {
            get { return author; }
            set { this.author = value; }
        }
        private List<string> actors;
        public List<string> Actors
        {
            get { return actors; }
            set { this.actors = value; }
        }
        private List<string> directors;
        public List<string> Directors
        {
            get { return directors; }
            set { this.directors = value; }
        }
        private string manufacturer;
        public string Manufacturer
        {
            get { return manufacturer; }
            set { this.manufacturer = value; }
        }
        private string productGroup;
        public string ProductGroup
        {
            get { return productGroup; }
            set { this.productGroup = value; }
        }
        private string detailPageUrl;
        public string DetailPageUrl
        {
            get { return detailPageUrl; }
            set { this.detailPageUrl = value; }
        }

        public AmazonItemInfo()
        {
            this.actors = new List<string>();
            this.directors = new List<string>();
        }
    }

    class AmazonLib
    {
        private const string AWS_ACCESS_KEY_ID  = "";
        private const string AWS_SECRET_KEY = "";
        private const string DESTINATION  = "ecs.amazonaws.jp";
        private const string ASSOCIATE_TAG  = "YOUR_ASSOCIATE_TAG";

        private const string NAMESPACE =
            "http://webservices.amazon.com/AWSECommerceService/2011-08-01";

        private const string XML_ELEMENT_ITEM = "Item";
        private const string XML_ELEMENT_DETAILPAGEURL = "DetailPageURL";
        private const string XML_ELEMENT_ITEMATTRIBUTES = "ItemAttributes";
        private const string XML_ELEMENT_MANUFACTURER = "Manufacturer";
        private const string XML_ELEMENT_ACTOR = "Actor";
        private const string XML_ELEMENT_AUTHOR = "Author";
        private const string XML_ELEMENT_PRODUCTGROUP = "ProductGroup";
        private const string XML_ELEMENT_TITLE = "Title";
        private const string XML_ELEMENT_DIRECTOR = "Director";

        /// <summary>
        /// Requests pages 1 to pageNum of an ItemSearch and gathers every item into one list. The
        /// same parameter dictionary is reused with only ItemPage changed. A page that yields no
        /// items, whether empty or failed, ends the paging early, and a pageNum below 1 sends
        /// nothing and returns an empty list.
        /// </summary>
        public List<AmazonItemInfo> search(string keyword, string searchIndex, 
            string sortType, int pageNum)
        {
            List<AmazonItemInfo> itemList = new List<AmazonItemInfo>();

            IDictionary<string, string> requestDic = new Dictionary<string, string>();
            requestDic["Service"] = "AWSECommerceService";
            requestDic["Version"] = "2011-08-01";
            requestDic["Operation"] = "ItemSearch";
            requestDic["Keywords"] = keyword;
            requestDic["SearchIndex"] = searchIndex;

            requestDic["AssociateTag"] = ASSOCIATE_TAG;
            // Sort is sent only when given, otherwise the service's default order applies.
            if(sortType!=null)
                requestDic["Sort"] = sortType;

            SignedRequestHelper helper =
                new SignedRequestHelper(AWS_ACCESS_KEY_ID, AWS_SECRET_KEY, DESTINATION);

            for (int i = 1; i <= pageNum; i++)
            {
                requestDic["ItemPage"] = i.ToString();

                // The signed result is fetched as the request URL by itemSearch.
                String result = helper.Sign(requestDic);

                if (itemSearch(result, itemList) == 0)
                    break;
            }

            return itemList;
        }

        /// <summary>
        /// Joins the keywords with " | " into one query, so a and b become "a | b"; an empty array
        /// sends an empty keyword string.
        /// </summary>
        public List<AmazonItemInfo> search(string [] keywords, string searchIndex,
            string sortType, int pageNum)
        {
            StringBuilder sbuf = new StringBuilder();
            foreach (string keyword in keywords)
            {
                if (sbuf.Length > 0)
                    sbuf.Append(" | ");
                sbuf.Append(keyword);
            }
            return search(sbuf.ToString(), searchIndex, sortType, pageNum);
        }

        /// <summary>
        /// Same paging as search, but it queries every item in the index with a wildcard keyword
        /// and Condition set to All.
        /// </summary>
        public List<AmazonItemInfo> searchNoKeyword(string searchIndex,
            string sortType, int pageNum)
        {
            List<AmazonItemInfo> itemList = new List<AmazonItemInfo>();

            IDictionary<string, string> requestDic = new Dictionary<string, string>();
            requestDic["Service"] = "AWSECommerceService";
            requestDic["Version"] = "2011-08-01";
            requestDic["Operation"] = "ItemSearch";
            requestDic["Condition"] = "All";
            requestDic["Keywords"] = "*";
            requestDic["SearchIndex"] = searchIndex;

            requestDic["AssociateTag"] = ASSOCIATE_TAG;
            if (sortType != null)
                requestDic["Sort"] = sortType;

            SignedRequestHelper helper =
                new SignedRequestHelper(AWS_ACCESS_KEY_ID, AWS_SECRET_KEY, DESTINATION);

            for (int i = 1; i <= pageNum; i++)
            {
                requestDic["ItemPage"] = i.ToString();

                String result = helper.Sign(requestDic);

                if (itemSearch(result, itemList) == 0)
                    break;
            }

            return itemList;
        }

        private const string URL_ADVERTISE ="http://ads.example/tcamazon.php?";

        /// <summary>
        /// Builds one GET URL on the ad server instead of a signed API request: keycount=N followed
        /// by key1 to keyN, each UTF-8 URL-encoded, so a single keyword "x y" gives
        /// keycount=1&amp;key1=x+y. Null keywords send keycount=0. Only one page is read, and
        /// errors yield an empty list.
        /// </summary>
        public List<AmazonItemInfo> searchAdvertise(string[] keywords)
        {
            List<AmazonItemInfo> itemList = new List<AmazonItemInfo>();

            StringBuilder sbuf = new StringBuilder();
            sbuf.Append(URL_ADVERTISE);
            if (keywords == null)
            {
                sbuf.Append("keycount=0");
            }
            else
            {
                sbuf.Append("keycount=").Append(keywords.Length);
                for (int i = 0; i < keywords.Length; i++)
                {
                    sbuf.Append("&");
                    sbuf.Append("key").Append(i+1).Append("=").Append(
                        HttpUtility.UrlEncode(keywords[i], Encoding.UTF8));
                }
            }

            this.itemSearch(sbuf.ToString(), itemList);

            return itemList;
        }

        private static string FetchTitle(String url)
        {
            try
            {
                System.Net.WebRequest webReq = System.Net.WebRequest.Create(url);
                System.Net.WebResponse webRes = webReq.GetResponse();

                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(webRes.GetResponseStream());
                webRes.Close();

                XmlNodeList messageList = doc.GetElementsByTagName("Message", NAMESPACE);
                if (messageList != null && messageList.Count > 0)
                {
                    String message = messageList.Item(0).InnerText;
                    return "Error: " + message + " (but signature worked)";
                }

                XmlNode node = doc.GetElementsByTagName(XML_ELEMENT_TITLE, NAMESPACE).Item(0);
                String title = node.InnerText;
                return title;
            }
            catch (System.Exception)
            {
                //ignore
            }

            return null;
        }

        /// <summary>
        /// Fetches url, parses the XML and appends one AmazonItemInfo per Item element to itemList,
        /// returning how many were added. Any error is swallowed, including a reply that holds a
        /// Message element; items added before the error stay in the list and are counted.
        /// </summary>
        private int itemSearch(String url, List<AmazonItemInfo> itemList)
        {
            int num = 0;

            try
            {
                System.Net.WebRequest webReq = System.Net.WebRequest.Create(url);
                System.Net.WebResponse webRes = webReq.GetResponse();

                XmlDocument doc = new XmlDocument();
                // Disables resolution of external DTDs and entities.
                doc.XmlResolver = null;
                doc.Load(webRes.GetResponseStream());
                webRes.Close();

                // Matched by name alone, so any element named Message marks the reply as an error;
                // the throw lands in the catch below and the method returns 0.
                XmlNodeList messageList = doc.GetElementsByTagName("Message");
                if (messageList != null && messageList.Count > 0)
                {
                    String message = messageList.Item(0).InnerText;
                    throw new System.Exception("Error: " + message + " (but signature worked)");
                }

                // Item elements are taken at any depth, and each is read only through its direct
                // children.
                XmlNodeList nodeList = doc.GetElementsByTagName(XML_ELEMENT_ITEM);

                foreach (XmlNode node in nodeList)
                {

                    AmazonItemInfo info = new AmazonItemInfo();

                    foreach (XmlNode child in node.ChildNodes)
                    {
                        if (child.NodeType == XmlNodeType.Element)
                        {
                            // Child elements are matched by local name, so their namespace is
                            // ignored; unknown children are skipped.
                            if (child.LocalName.Equals(XML_ELEMENT_DETAILPAGEURL))
                            {
                                info.DetailPageUrl = child.InnerText;
                            }
                            else if (child.LocalName.Equals(XML_ELEMENT_ITEMATTRIBUTES))
                            {
                                foreach (XmlNode node2 in child.ChildNodes)
                                {
                                    if (node2.NodeType == XmlNodeType.Element)
                                    {
                                        if (node2.LocalName.Equals(XML_ELEMENT_MANUFACTURER))
                                        {
                                            info.Manufacturer = node2.InnerText;
                                        }
                                        else if (node2.LocalName.Equals(XML_ELEMENT_ACTOR))
                                        {
                                            // Repeated Actor and Director elements accumulate,
                                            // while for the other fields the last one wins.
                                            info.Actors.Add(node2.InnerText);
                                        }
                                        else if (node2.LocalName.Equals(XML_ELEMENT_DIRECTOR))
                                        {
                                            info.Directors.Add(node2.InnerText);
                                        }
                                        else if (node2.LocalName.Equals(XML_ELEMENT_AUTHOR))
                                        {
                                            info.Author = node2.InnerText;
                                        }
                                        else if (node2.LocalName.Equals(XML_ELEMENT_PRODUCTGROUP))
                                        {
                                            info.ProductGroup = node2.InnerText;
                                        }
                                        else if (node2.LocalName.Equals(XML_ELEMENT_TITLE))
                                        {
                                            info.Title = node2.InnerText;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // An item is added even when none of its fields were found.
                    itemList.Add(info);
                    num++;
                }
            }
            catch (System.Exception)
            {
                //ignore
            }


            return num;
        }
    }
}
