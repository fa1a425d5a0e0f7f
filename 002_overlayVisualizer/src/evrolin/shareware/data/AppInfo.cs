/*
 * Describes an application for code issuing. codePublish reads appId, majorVersion and
 * minorVersion.
 */
using System;

namespace evrolin.shareware.data
{
    public class AppInfo
    {
        public int appId { get; set; }
        public string appName { get; set; }
        public int majorVersion { get; set; }
        public int minorVersion { get; set; }
        public DateTime createDate { get; set; }
    }
}
