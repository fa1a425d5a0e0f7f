/*
 * Keeps a single shared list of cookie entries plus one default entry, and reads and writes them
 * as an XML file named by FileName. LoadFile walks the file with a forward-only reader and tracks
 * element depth, so that only the shape lib2ch > cookie|default > property is accepted. It builds
 * one Cookie2chInfo per cookie or default element from that element's property children. SaveFile
 * writes the same shape back, default first, so a saved file loads into the same entries. FileName
 * has to be set before either call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace Quarivex.lib.lib2ch {
    public class Cookie2chList {
        public const string COOKIE_FILE = "cookie2ch.xml";
        public const string PARAM_HAP = "HAP";
        public const string PARAM_PON = "PON";
        public const string PARAM_PREN = "PREN";
        /// <summary>
        /// Created with the class; the constructor is private, so getInstance always returns this
        /// one object.
        /// </summary>
        private static Cookie2chList cookie2chList = new Cookie2chList();
        private List<Cookie2chInfo> cookieList;
        private decimal FileVersion;

        public static Cookie2chList getInstance() {
            return cookie2chList;
        }
        public string FileName { get; set; }
        public int Count {
            get {
                return cookieList.Count;
            }
        }

        public Cookie2chInfo defaultCookie { get; set; }

        public Cookie2chInfo this[int nIndex] {
            get {
                return cookieList[nIndex];
            }
        }

        /// <summary>
        /// Linear search returning the first entry whose Domain equals the argument, or null if
        /// none does.
        /// </summary>
        public Cookie2chInfo this[string domain] {
            get {
                Cookie2chInfo retCookie = null;
                foreach (Cookie2chInfo cookieInfo in cookieList) {
                    if (cookieInfo.Domain.Equals(domain)) {
                        retCookie = cookieInfo;
                        break;
                    }
                }
                return retCookie;
            }
        }

        private Cookie2chList() {
            cookieList = new List<Cookie2chInfo>();
            defaultCookie = null;
        }

        public void LoadFile() {
            string pName;
            XmlTextReader reader = null;
            Cookie2chInfo cookieInfo = null;
            int nElementCount = 0;
            try {
                // A missing file is not an error: the list and default keep whatever they held.
                if (File.Exists(FileName) == false) {
                    return;
                }
                reader = new XmlTextReader(FileName);
                reader.XmlResolver = null;
                // Consumes the first node before the loop; in files written by SaveFile that node
                // is the XML declaration.
                reader.Read();
                // Whitespace nodes from the indented layout are neither Element nor EndElement and
                // fall through untouched.
                while (reader.Read()) {
                    if (reader.NodeType == XmlNodeType.Element) {
                        // nElementCount is the current depth: raised on each start tag, lowered on
                        // each end tag, and lowered at once for a self-closing element, which has
                        // no end tag. Example: lib2ch is 1, a cookie 2, its self-closing property
                        // 3 and then back to 2, and </cookie> brings it to 1.
                        nElementCount++;
                        bool bCorrect = checkElement(reader, nElementCount);
                        if (bCorrect == false) {
                            // Any element at the wrong depth, or deeper than 3, aborts the load;
                            // entries completed before it remain in the list.
                            throw new Exception("2ch設定ファイル不正");
                        }

                        if (reader.LocalName.Equals("lib2ch")) {
                            string version = reader.GetAttribute("version");
                            if (version != null && version.Length > 0) {
                                // A missing or empty version attribute counts as 1.
                                this.FileVersion = decimal.Parse(version);
                            } else {
                                this.FileVersion = 1;
                            }
                        } else if (reader.LocalName.Equals("default")) {
                            cookieInfo = new Cookie2chInfo();
                            cookieInfo.Domain = null;
                        } else if (reader.LocalName.Equals("cookie")) {
                            cookieInfo = new Cookie2chInfo();
                            string domain = reader.GetAttribute("domain");
                            cookieInfo.Domain = domain;
                        } else if (reader.LocalName.Equals("property")) {
                            if (cookieInfo == null) {
                                throw new Exception("2ch設定ファイル不正");
                            }
                            pName = reader.GetAttribute("name");
                            // HAP, PON and PREN fill their own fields; any other name goes to the
                            // single ParamName/ParamValue pair, so a second unknown property
                            // replaces the first, and a repeated known name keeps its last value.
                            if (PARAM_HAP.Equals(pName)) {
                                cookieInfo.Hap = reader.GetAttribute("value");
                            } else if (PARAM_PON.Equals(pName)) {
                                cookieInfo.Pon = reader.GetAttribute("value");
                            } else if (PARAM_PREN.Equals(pName)) {
                                cookieInfo.Pren = reader.GetAttribute("value");
                            } else {
                                cookieInfo.ParamName = pName;
                                cookieInfo.ParamValue = reader.GetAttribute("value");
                            }
                        }
                        // A self-closing cookie or default produces no EndElement, so it is stored
                        // here instead of below.
                        if (reader.IsEmptyElement) {
                            nElementCount--;
                            if (reader.LocalName.Equals("cookie")) {
                                cookieList.Add(cookieInfo);
                            } else if (reader.LocalName.Equals("default")) {
                                defaultCookie = cookieInfo;
                            }
                        }
                    } else if (reader.NodeType == XmlNodeType.EndElement) {
                        if (reader.LocalName.Equals("cookie")) {
                            // Loaded entries are appended to the existing list, which is not
                            // cleared first.
                            cookieList.Add(cookieInfo);
                            cookieInfo = null;
                        } else if (reader.LocalName.Equals("default")) {
                            // A later default element replaces an earlier one.
                            defaultCookie = cookieInfo;
                            cookieInfo = null;
                        }
                        nElementCount--;
                    }
                }
            } finally {
                if (reader != null) reader.Close();
            }
        }

        private bool checkElement(XmlTextReader reader, int nCount) {
            // Returns true only for lib2ch at depth 1, cookie or default at depth 2 and property
            // at depth 3.
            bool bCorrect = false;
            switch (nCount) {
                case 1:
                    if (reader.LocalName.Equals("lib2ch")) {
                        bCorrect = true;
                    }
                    break;
                case 2:
                    if (reader.LocalName.Equals("cookie") || reader.LocalName.Equals("default")) {
                        bCorrect = true;
                    }
                    break;
                case 3:
                    if (reader.LocalName.Equals("property")) {
                        bCorrect = true;
                    }
                    break;
            }
            return bCorrect;
        }

        public void SaveFile() {
            FileSave(FileName);
        }

        private void FileSave(string stFileName) {
            XmlTextWriter writer = null;
            try {
                // Writes UTF-8 with indentation and a standalone declaration; the root carries
                // version 1.0, which LoadFile reads back as 1.0.
                writer = new XmlTextWriter(stFileName, Encoding.UTF8);
                writer.Formatting = System.Xml.Formatting.Indented;
                writer.WriteStartDocument(true);
                writer.WriteStartElement("lib2ch");
                writer.WriteAttributeString("version", "1.0");
                // The default entry goes in its own default element with no domain; cookies follow
                // in list order.
                if (defaultCookie != null) {
                    writer.WriteStartElement("default");
                    if (defaultCookie.Hap != null) {
                        writer.WriteStartElement("property");
                        writer.WriteAttributeString("name", PARAM_HAP);
                        writer.WriteAttributeString("value", defaultCookie.Hap);
                        writer.WriteEndElement();
                    }
                    if (defaultCookie.Pon != null) {
                        writer.WriteStartElement("property");
                        writer.WriteAttributeString("name", PARAM_PON);
                        writer.WriteAttributeString("value", defaultCookie.Pon);
                        writer.WriteEndElement();
                    }
                    if (defaultCookie.Pren != null) {
                        writer.WriteStartElement("property");
                        writer.WriteAttributeString("name", PARAM_PREN);
                        writer.WriteAttributeString("value", defaultCookie.Pren);
                        writer.WriteEndElement();
                    }
                    // The extra pair is written under its own name, so a ParamName of HAP, PON or
                    // PREN would load back into that dedicated field.
                    if (defaultCookie.ParamName != null) {
                        writer.WriteStartElement("property");
                        writer.WriteAttributeString("name", defaultCookie.ParamName);
                        writer.WriteAttributeString("value", defaultCookie.ParamValue);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                foreach (Cookie2chInfo cookieInfo in cookieList) {
                    writer.WriteStartElement("cookie");
                    writer.WriteAttributeString("domain", cookieInfo.Domain);
                    if (cookieInfo.Hap != null) {
                        writer.WriteStartElement("property");
                        writer.WriteAttributeString("name", PARAM_HAP);
                        writer.WriteAttributeString("value", cookieInfo.Hap);
                        writer.WriteEndElement();
                    }
                    if (cookieInfo.Pon != null) {
                        writer.WriteStartElement("property");
                        writer.WriteAttributeString("name", PARAM_PON);
                        writer.WriteAttributeString("value", cookieInfo.Pon);
                        writer.WriteEndElement();
                    }
                    if (cookieInfo.Pren != null) {
                        writer.WriteStartElement("property");
                        writer.WriteAttributeString("name", PARAM_PREN);
                        writer.WriteAttributeString("value", cookieInfo.Pren);
                        writer.WriteEndElement();
                    }
                    if (cookieInfo.ParamName != null) {
                        writer.WriteStartElement("property");
                        writer.WriteAttributeString("name", cookieInfo.ParamName);
                        writer.WriteAttributeString("value", cookieInfo.ParamValue);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            } finally {
                // Flush and Close run even after a failure, which leaves whatever had been written
                // in the file.
                if (writer != null) {
                    writer.Flush();
                    writer.Close();
                }
            }
        }

        public void Add(Cookie2chInfo cookie2chInfo) {
            // Entries without a domain are refused here; LoadFile gives a null Domain to the
            // default element's entry, which is kept in defaultCookie.
            if (cookie2chInfo.Domain == null) {
                throw new Exception("このクッキー情報は追加できません。");
            }
            cookieList.Add(cookie2chInfo);
        }

    }
}
