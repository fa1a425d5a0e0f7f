/*
 * Data contracts for the ad schedule JSON and for the items shown from it. JsonAdsenseList holds
 * the reply's status and schedule entries, plus display counts per entry used by its select.
 * TCAmazonInfo adapts an Amazon search result to the same TCScheduleInfo shape, so both pools can
 * be shown alike.
 */
using System;
using System.Collections.Generic;
using System.Web;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace DalvoDex.share.advertise
{
    [DataContract]
    public class JsonAdsenseList
    {
        [DataMember]
        public string status { get; set; }
        [DataMember]
        public List<TCScheduleInfo> scheduleList { get; set; }

        /// <summary>
        /// Display count for each schedule entry, by index; it is not part of the JSON, so init
        /// must build it to match scheduleList before select runs.
        /// </summary>
        public List<int> countList;

        public JsonAdsenseList()
        {
            // The JSON deserializer does not run this constructor, so a reply without scheduleList
            // yields null there.
            this.scheduleList = new List<TCScheduleInfo>();
        }

        public void init()
        {
            countList = new List<int>();
            for (int i = 0; i < scheduleList.Count; i++)
            {
                countList.Add(0);
            }
        }
        /// <summary>
        /// Returns a random entry that has not been shown yet while any such entry remains, and
        /// after that any entry uniformly. Example: counts 1, 0, 1 make the loop redraw until it
        /// lands on index 1. Returns null for an empty list.
        /// </summary>
        public TCScheduleInfo select()
        {
            bool isNoZero = false;
            if (scheduleList.Count == 0)
                return null;

            for (int i = 0; i < scheduleList.Count; i++)
            {
                if (countList[i] == 0)
                {
                    isNoZero = true;
                    break;
                }
            }
            Random rand = new Random();
            int _index = rand.Next(scheduleList.Count);
            if (isNoZero)
            {
                while (countList[_index] != 0)
                {
                    _index = rand.Next(scheduleList.Count);
                }
            }
            //表示カウントアップ
            countList[_index] = countList[_index] + 1;
            return scheduleList[_index];
        }
    }

    [DataContract]
    public class TCScheduleInfo
    {
        [DataMember]
        public string title { get; set; }
        [DataMember]
        public string url { get; set; }
        [DataMember]
        public string content { get; set; }
    }

    public class TCAmazonInfo : TCScheduleInfo
    {
        private Quarivex.lib.amazon.AmazonItemInfo amazonItemInfo;

        public TCAmazonInfo(Quarivex.lib.amazon.AmazonItemInfo amazonItemInfo)
        {
            this.amazonItemInfo = amazonItemInfo;

            this.title = amazonItemInfo.Title;
            this.url = amazonItemInfo.DetailPageUrl;
            // The title serves as both the heading and the displayed content.
            this.content = amazonItemInfo.Title;
        }
    }
}
