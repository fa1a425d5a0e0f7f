/*
 * Holds one cookie entry: a domain, the HAP, PON and PREN values and one extra name/value pair,
 * all null until set.
 */
namespace Quarivex.lib.lib2ch {
    public class Cookie2chInfo {
        public string Domain { get; set; }
        public string Pon { get; set; }
        public string Hap { get; set; }
        public string Pren { get; set; }
        public string ParamName { get; set; }
        public string ParamValue { get; set; }

        public Cookie2chInfo() {
            Domain = null;
            Hap = null;
            Pon = null;
            Pren = null;
            ParamName = null;
            ParamValue = null;
        }
    }
}
