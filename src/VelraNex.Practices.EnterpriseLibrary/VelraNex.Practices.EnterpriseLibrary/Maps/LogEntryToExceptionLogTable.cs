/*
 * Turns trace data into ExceptionLogTable rows through two extension methods, one for a plain
 * message and one for a LogEntry. The plain-message form partitions by event type and keys each
 * row with a new GUID; the LogEntry form partitions by severity and keys rows with GetRowKey,
 * whose shared tick counter keeps keys within this process distinct and ordered by time.
 */
using System;
using System.Globalization;
using System.Threading;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Velranex.Practices.EnterpriseLibrary.Logging.TraceListeners;

namespace Velranex.Practices.EnterpriseLibrary.Maps
{
    internal static class LogEntryToExceptionLogTable
    {
        /// <summary>
        /// Guards lastTicks so that concurrent callers read and advance it as one step.
        /// </summary>
        private static readonly object RowKeyLock = new object();

        /// <summary>
        ///   The ticks of the last row key, so that no two row keys get the same ticks.
        /// </summary>
        private static long lastTicks;

        public static ExceptionLogTable ToExceptionLogTable(this string message, string source, string type)
        {
            return new ExceptionLogTable
            {
                PartitionKey = type,
                RowKey = Guid.NewGuid().ToString(),
                Source = source,
                Type = type,
                LogMessage = message,
                Win32ThreadId = Thread.CurrentThread.ManagedThreadId.ToString(CultureInfo.InvariantCulture),
            };
        }

        public static ExceptionLogTable ToExceptionLogTable(this LogEntry logEntry, string source, string type)
        {
            return new ExceptionLogTable
            {
                PartitionKey = logEntry.Severity.ToString(),
                RowKey = GetRowKey(logEntry.MachineName, logEntry.EventId),
                Source = source,
                Type = type,
                ActivityId = logEntry.ActivityIdString,
                AppDomainName = logEntry.AppDomainName,
                EventId = logEntry.EventId,
                LoggedSeverity = logEntry.LoggedSeverity,
                MachineName = logEntry.MachineName,
                ManagedThreadName = logEntry.ManagedThreadName,
                Priority = logEntry.Priority,
                ProcessId = logEntry.ProcessId,
                ProcessName = logEntry.ProcessName,
                RelatedActivityId = Guid.TryParse(logEntry.RelatedActivityId.ToString(), out var relatedActivityId)
                    ? relatedActivityId.ToString()
                    : Guid.Empty.ToString(),
                Severity = logEntry.Severity.ToString(),
                LogMessage = logEntry.Message,
                TimeStampString = logEntry.TimeStampString,
                Title = logEntry.Title,
                Win32ThreadId = Thread.CurrentThread.ManagedThreadId.ToString(CultureInfo.InvariantCulture),
            };
        }

        internal static string GetRowKey(string machineName, int eventId)
        {
            long ticks;
            lock (RowKeyLock)
            {
                // Takes the current UTC ticks, or one more than the last value when the clock has
                // not moved on or went back: with lastTicks at 100 and the clock still at 100,
                // this yields 101 and stores it.
                ticks = lastTicks = Math.Max(DateTime.UtcNow.Ticks, lastTicks + 1);
            }

            // D20 pads ticks to twenty digits so that keys for the same machine sort by time as
            // strings; for machine M1, ticks 5 and event 7 the key is M1_00000000000000000005_7.
            return string.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2}", machineName, ticks.ToString("D20"), eventId);
        }
    }
}
