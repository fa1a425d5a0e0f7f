/*
 * Reads only the root "version" attribute of a live-history XML file into FileVersion and throws
 * for versions of 4 or more. This lets a caller run the base loader only on older files. Setting
 * XmlResolver to null keeps the document from resolving external resources while it loads.
 */
using System;
using System.Xml;
using DalvoDex.player.data;

namespace DalvoDex.overlay.data
{
    /// <summary>
    /// 実況履歴リスト（ファイルバージョンを判定してから読み込む版）
    /// </summary>
    public class RealiveHistoryList2 : RealiveHistoryList
    {
        /// <summary>
        /// この版以上のファイルは新形式
        /// </summary>
        public const decimal newformat_version = 4M;

        public RealiveHistoryList2(OptionInfo optionInfo)
            : base(optionInfo)
        {
        }

        /// <summary>
        /// 実況履歴ファイルのバージョンを読み取る。新形式のファイルには対応していない。
        /// </summary>
        public void loadFromFile4(String filename)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filename);
            // The invariant culture makes '.' the decimal separator whatever the locale; a missing
            // or non-numeric attribute makes decimal.Parse throw.
            FileVersion = decimal.Parse(doc.DocumentElement.GetAttribute("version"), System.Globalization.CultureInfo.InvariantCulture);
            if (FileVersion >= newformat_version)
            {
                throw new Exception("未対応の実況履歴ファイルです。（バージョン：" + FileVersion + "）");
            }
        }
    }
}
