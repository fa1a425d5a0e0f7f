/*
 * Holds what codeAnalyze decodes from a share code: the app id, versions and user code, plus the
 * shift amounts and sign flags that hid them. clone copies all ten values into a new object.
 */
namespace evrolin.shareware.data
{
    public class AnalyzeInfo
    {
        public int appId { get; set; }
        public int majorVersion { get; set; }
        public int minorVersion { get; set; }
        public int userCode { get; set; }
        /// <summary>
        /// For each value, a flag of 1 means the shift is subtracted to recover it, and any other
        /// flag means it is added.
        /// </summary>
        public int appShiftCode { get; set; }
        public int majorShiftCode { get; set; }
        public int userShiftCode { get; set; }
        public int appFlagCode { get; set; }
        public int majorFlagCode { get; set; }
        public int userFlagCode { get; set; }

        public AnalyzeInfo clone()
        {
            return new AnalyzeInfo
            {
                appFlagCode = this.appFlagCode,
                appId = this.appId,
                appShiftCode = this.appShiftCode,
                majorFlagCode = this.majorFlagCode,
                majorShiftCode = this.majorShiftCode,
                majorVersion = this.majorVersion,
                minorVersion = this.minorVersion,
                userCode = this.userCode,
                userFlagCode = this.userFlagCode,
                userShiftCode = this.userShiftCode
            };
        }
    }
}
