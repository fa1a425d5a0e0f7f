/*
 * Static registry of Logger objects by key, shared across the process.
 */
namespace Quarivex.lib.log
{
    public class LogFactory
    {
        private static System.Collections.Hashtable logHash = new System.Collections.Hashtable();

        public static void addLog(string key, Logger logger)
        {
            // An existing key is overwritten, so the last logger added under a key wins; getLog
            // returns null for an unknown key.
            if (logHash.ContainsKey(key)) {
                logHash[key] = logger;
            } else {
                logHash.Add(key, logger);
            }
        }

        public static Logger getLog(string key)
        {
            if (logHash.ContainsKey(key))
                return logHash[key] as Logger;
            else
                return null;
        }
    }
}
