// Stand-in for Enterprise Library 6 Logging, which is not served here: only the members this project uses.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    /// <summary>
    ///   A log message and the context it was made in, taken from the running process.
    /// </summary>
    public class LogEntry
    {
        public LogEntry()
        {
            var process = Process.GetCurrentProcess();
            this.Severity = TraceEventType.Information;
            this.MachineName = Environment.MachineName;
            this.AppDomainName = AppDomain.CurrentDomain.FriendlyName;
            this.ProcessId = process.Id.ToString(CultureInfo.InvariantCulture);
            this.ProcessName = process.ProcessName;
            this.ManagedThreadName = Thread.CurrentThread.Name;
            this.TimeStampString = DateTime.UtcNow.ToString(CultureInfo.CurrentCulture);
            this.ActivityIdString = Trace.CorrelationManager.ActivityId.ToString();
        }

        public string Message { get; set; }

        public string Title { get; set; }

        public TraceEventType Severity { get; set; }

        public string LoggedSeverity
        {
            get { return this.Severity.ToString(); }
        }

        public int EventId { get; set; }

        public int Priority { get; set; }

        public Guid? RelatedActivityId { get; set; }

        public string MachineName { get; private set; }

        public string AppDomainName { get; private set; }

        public string ProcessId { get; private set; }

        public string ProcessName { get; private set; }

        public string ManagedThreadName { get; private set; }

        public string TimeStampString { get; private set; }

        public string ActivityIdString { get; private set; }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Formatters
{
    /// <summary>
    ///   Turns a <see cref="LogEntry" /> into text.
    /// </summary>
    public interface ILogFormatter
    {
        string Format(LogEntry log);
    }

    /// <summary>
    ///   Fills the {title}, {message} and {severity} tokens of a template from the entry.
    /// </summary>
    public class TextFormatter : ILogFormatter
    {
        private readonly string template;

        public TextFormatter(string template)
        {
            this.template = template;
        }

        public string Format(LogEntry log)
        {
            // Only these three tokens are filled and others stay as written, whereas Enterprise
            // Library's TextFormatter also fills ones such as {timestamp} and {eventid}.
            return this.template
                .Replace("{title}", log.Title)
                .Replace("{message}", log.Message)
                .Replace("{severity}", log.LoggedSeverity);
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners
{
    /// <summary>
    ///   Base of the trace listeners that the Logging block creates from configuration.
    /// </summary>
    public abstract class CustomTraceListener : TraceListener
    {
        public ILogFormatter Formatter { get; set; }
    }
}
