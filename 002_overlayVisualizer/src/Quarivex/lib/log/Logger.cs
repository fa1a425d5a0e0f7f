/*
 * Base class for asynchronous loggers: info, debug, warn and error only queue a LoggerInfo, and a
 * background thread started by start() hands queued entries to the subclass's logWrite in order.
 * end() stops that thread, which first writes everything still queued and then calls close().
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace Quarivex.lib.log
{
    public abstract class Logger
    {
        public bool IsStart { get; private set; }
        protected System.Collections.Generic.SynchronizedCollection<LoggerInfo> logList;
        protected bool bTerminated;
        private Thread loggerThread;        

        public Logger() {
            logList = new System.Collections.Generic.SynchronizedCollection<LoggerInfo>();
            // Starts terminated, so messages logged before start() are dropped.
            bTerminated = true;
            IsStart = false;
        }
        
        public abstract void logWrite(LoggerInfo loggerInfo);
        public abstract void close();

        public void info(String text)
        {
            if (bTerminated == true) return;
            LoggerInfo loggerInfo = new LoggerInfo(LogLevel.info, text);
            logList.Add(loggerInfo);
        }
        
        public void debug(String text)
        {
            if (bTerminated == true) return;
            LoggerInfo loggerInfo = new LoggerInfo(LogLevel.debug, text);
            logList.Add(loggerInfo);
        }
        
        public void warn(String text)
        {
            if (bTerminated == true) return;
            LoggerInfo loggerInfo = new LoggerInfo(LogLevel.warn, text);
            logList.Add(loggerInfo);
        }
        
        public void error(Exception e)
        {
            if (bTerminated == true) return;
            LoggerInfo loggerInfo = new LoggerInfo(LogLevel.error, e.ToString());
            logList.Add(loggerInfo);
        }

        public void start()
        {
            bTerminated = false;
            loggerThread = new Thread(new ThreadStart(run));
            loggerThread.Start();
            IsStart = true;
        }

        public void run()
        {
            while (bTerminated == false)
            {
                // Entries are written oldest first and removed only after logWrite returns or
                // throws; an entry whose write fails is dropped, not retried.
                while (logList.Count > 0)
                {
                    try
                    {
                        logWrite(logList[0]);
                    }
                    catch (Exception)
                    {
                    }
                    logList.RemoveAt(0);
                    // Once end() is requested the loop stops here, and the drain below writes the
                    // rest.
                    if (bTerminated == true) break;
                }
                // The queue is checked again every 100 ms.
                Thread.Sleep(100);
                Application.DoEvents();
            }

            // Entries queued before end() set the flag are still written here; after that, new
            // calls return without queuing.
            while (logList.Count > 0)
            {
                try
                {
                    logWrite(logList[0]);
                } catch (Exception) {
                }
                try
                {
                  logList.RemoveAt(0);
                }
                catch { 
                }
            }
            try
            {
                // Runs after the last write, and any exception it throws is ignored.
                close();
            }
            catch { 
            }
            IsStart = false;
        }

        public void end()
        {
            // If start() was never called there is nothing to wait for.
            if (loggerThread == null)
            {
                IsStart = false;
                return;
            }
            if (IsStart == false) return;
            bTerminated = true;
            // Blocks the caller until run() has drained the queue and cleared IsStart, processing
            // window messages while it waits.
            while (loggerThread.IsAlive == true && IsStart == true)
            {
                Thread.Sleep(100);
                Application.DoEvents();
            }
        }
    }
}
