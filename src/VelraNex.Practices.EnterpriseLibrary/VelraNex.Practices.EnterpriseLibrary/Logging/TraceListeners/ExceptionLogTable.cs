/*
 * Defines the row stored for each traced event: TableEntity supplies PartitionKey, RowKey,
 * Timestamp and ETag, and each public property here becomes a column.
 */
using Microsoft.WindowsAzure.Storage.Table;

namespace Velranex.Practices.EnterpriseLibrary.Logging.TraceListeners
{
    internal sealed class ExceptionLogTable : TableEntity
    {
        public string ActivityId { get; set; }
        public string AppDomainName { get; set; }
        /// <summary>
        /// EventId and Priority are stored as int columns, while identifiers such as ProcessId and
        /// Win32ThreadId are kept as strings.
        /// </summary>
        public int EventId { get; set; }
        public string LogMessage { get; set; }
        public string LoggedSeverity { get; set; }
        public string MachineName { get; set; }
        public string ManagedThreadName { get; set; }
        public int Priority { get; set; }
        public string ProcessId { get; set; }
        public string ProcessName { get; set; }
        public string RelatedActivityId { get; set; }
        public string Severity { get; set; }
        public string Source { get; set; }
        public string TimeStampString { get; set; }
        public string Title { get; set; }
        public string Type { get; set; }
        public string Win32ThreadId { get; set; }
    }
}
