/*
 * One queued log entry: level, text and a timestamp.
 */
using System;

namespace Quarivex.lib.log
{    
    public class LoggerInfo
    {
        public DateTime logDate { get; private set; }
        public LogLevel level { get; private set; }
        public String content
        {
            get;
            set;
        }

        public LoggerInfo(LogLevel level, String content)
        {
            this.content = content;
            this.level = level;
            // Taken when the entry is created, that is when it is queued, not when it is written.
            this.logDate = DateTime.Now;
        }
    }
}
