/*
 * Names the severity levels that log entries can be tagged with.
 */
using System.Reflection.Emit;

namespace Quarivex.lib.log
{
    public enum LogLevel
    {
        info
        , debug
        , warn
        , error
    }
}
