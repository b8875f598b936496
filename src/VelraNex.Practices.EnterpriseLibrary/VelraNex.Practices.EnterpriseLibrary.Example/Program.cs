/*
 * Builds a trace source named "Example" that passes every level and attaches an
 * AzureTableTraceListener formatted as "severity: title - message". It then traces each
 * command-line argument twice: once inside a LogEntry and once as the bare string.
 */
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
using Velranex.Practices.EnterpriseLibrary.Logging.TraceListeners;

namespace Velranex.Practices.EnterpriseLibrary.Example
{
    /// <summary>
    ///   Does the Logging block's part: creates the listener from configuration and hands it each argument.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var listener = new AzureTableTraceListener { Formatter = new TextFormatter("{severity}: {title} - {message}") };
            // SourceLevels.All lets both the Error and Warning calls below reach the listener.
            var traceSource = new TraceSource("Example", SourceLevels.All);
            traceSource.Listeners.Add(listener);

            for (int i = 0; i < args.Length; i++)
            {
                // The argument's index serves as the event id for both the entry and the trace
                // call.
                var logEntry = new LogEntry { Message = args[i], Title = "Example", Severity = TraceEventType.Error, EventId = i };
                traceSource.TraceData(TraceEventType.Error, i, logEntry);
                // A plain string rather than a LogEntry, so the listener's handling of non-entry
                // data is exercised.
                traceSource.TraceData(TraceEventType.Warning, i, args[i]);
            }
        }
    }
}
