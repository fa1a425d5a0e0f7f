/*
 * Input to codePublish, which uses appInfo and userCode.
 */
namespace evrolin.shareware.data
{
    public class CodeInfo
    {
        public AppInfo appInfo { get; set; }
        public UserInfo userInfo { get; set; }
        public string shareCode { get; set; }
        public int userCode { get; set; }
    }
}
