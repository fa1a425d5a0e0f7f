/*
 * Plain data holder for a user record: id, name, mail address, OS, description and creation time.
 */
using System;

namespace evrolin.shareware.data
{
    public class UserInfo
    {
        public int userId { get; set; }
        public string userName { get; set; }
        public string mailAddress { get; set; }
        public string os { get; set; }
        public string description { get; set; }
        public DateTime createDate { get; set; }
    }
}
