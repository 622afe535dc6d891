/*
 * Writes a warning entry to the local Application event log under a fixed source, registering that
 * source first if it is missing.
 */
#region

using System.Diagnostics;
using System.Security;

#endregion

namespace Jallavik.ASM.AssetConfig.Utilities
{
    /// <summary>
    /// LogUtil helps to write the event message to application log
    /// </summary>
    public class LogUtils
    {
        /// <summary>
        /// This method helps to write a warning message in the event log
        /// </summary>
        /// <param name="errmsg">error message that should be logged</param>
        public static void logWarningEvent(string errmsg)
        {
            string eventSource = "CMS400";
            string eventLog = "Application";

            // A SecurityException, such as lacking rights to search for or register event sources,
            // drops the message without a trace. Other exceptions reach the caller.
            try
            {
                using (EventLog logFile = new EventLog(eventLog))
                {
                    logFile.Source = eventSource;
                    if (!EventLog.SourceExists(eventSource, "."))
                    {
                        EventLog.CreateEventSource(eventSource, eventLog);
                    }
                    logFile.WriteEntry(errmsg, EventLogEntryType.Warning);
                }
            }
            catch (SecurityException)
            { }
        }
    }
}
