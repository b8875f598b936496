/*
 * Each test calls the listener's TraceData directly with source "TestSource", then ReadRow looks
 * up the single stored row by partition key plus one property. A fresh GUID in the title or
 * message keeps the row unique, because nothing here clears the table between runs. For LogEntry
 * data the tests expect the partition to be the entry's severity; for any other data they expect
 * it to be the event type.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Table;
using Velranex.Practices.EnterpriseLibrary.Logging.TraceListeners;
using Velranex.Practices.EnterpriseLibrary.Maps;
using Xunit;

namespace Velranex.Practices.EnterpriseLibrary.Tests
{
    /// <summary>
    ///   Runs the listener as the Logging block does and reads its rows back from Azurite.
    /// </summary>
    public sealed class AzureTableTraceListenerTests
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own listener; the template
        /// matches the text asserted below.
        /// </summary>
        private readonly AzureTableTraceListener listener = new AzureTableTraceListener
        {
            Formatter = new TextFormatter("{severity}: {title} - {message}"),
        };

        [Fact]
        public void LogEntryIsStoredUnderItsSeverityWithTheFormattedMessage()
        {
            var title = Guid.NewGuid().ToString();
            var entry = new LogEntry { Title = title, Message = "boom", Severity = TraceEventType.Error, EventId = 7 };

            // The event type is Critical while the entry's severity is Error, so the assertions
            // can tell the partition key apart from the Type column.
            this.listener.TraceData(new TraceEventCache(), "TestSource", TraceEventType.Critical, 7, entry);

            var row = this.ReadRow("Error", "Title", title);
            // The expected key is machine name, then 20 digits, then event id 7.
            Assert.Matches("^" + Environment.MachineName + "_[0-9]{20}_7$", row.RowKey);
            Assert.Equal("Error: " + title + " - boom", row["LogMessage"].StringValue);
            Assert.Equal("TestSource", row["Source"].StringValue);
            Assert.Equal("Critical", row["Type"].StringValue);
            // Checks that formatting writes the text into the row without overwriting the entry's
            // own Message.
            Assert.Equal("boom", entry.Message);
        }

        [Fact]
        public void RowKeysForTheSameMachineAndEventIdDifferWithinOneClockTick()
        {
            // The 100 keys are made back to back, most likely within one clock tick, so the count
            // of distinct keys only reaches 100 if the keys differ for some reason other than
            // time.
            var rowKeys = Enumerable.Range(0, 100).Select(i => LogEntryToExceptionLogTable.GetRowKey("vm", 7));

            Assert.Equal(100, rowKeys.Distinct().Count());
        }

        [Fact]
        public void OtherDataIsStoredUnderTheEventTypeAsText()
        {
            var data = new InvalidOperationException(Guid.NewGuid().ToString());

            this.listener.TraceData(new TraceEventCache(), "TestSource", TraceEventType.Warning, 3, data);

            // The exception's ToString includes its GUID message, so this filter can match only
            // this row.
            var row = this.ReadRow("Warning", "LogMessage", data.ToString());
            Assert.True(Guid.TryParse(row.RowKey, out _));
            Assert.Equal("TestSource", row["Source"].StringValue);
            Assert.Equal("Warning", row["Type"].StringValue);
        }

        [Fact]
        public void BlankConnectionStringThrows()
        {
            // A single space counts as blank, and the expected exception is ArgumentNullException,
            // not ArgumentException.
            var exception = Assert.Throws<ArgumentNullException>(() => new AzureTableTraceListener(" "));

            Assert.Equal("containerConnectionString", exception.ParamName);
        }

        [Fact]
        public void MissingRelatedActivityIdIsStoredAsEmptyGuidAndAGivenOneIsKept()
        {
            var related = Guid.NewGuid();
            var missing = new LogEntry { Title = Guid.NewGuid().ToString(), Severity = TraceEventType.Error };
            var given = new LogEntry { Title = Guid.NewGuid().ToString(), Severity = TraceEventType.Error, RelatedActivityId = related };

            this.listener.TraceData(new TraceEventCache(), "TestSource", TraceEventType.Error, 0, missing);
            this.listener.TraceData(new TraceEventCache(), "TestSource", TraceEventType.Error, 0, given);

            // An unset RelatedActivityId is null on the entry, but it is expected to be stored as
            // the all-zero GUID string.
            Assert.Equal(Guid.Empty.ToString(), this.ReadRow("Error", "Title", missing.Title)["RelatedActivityId"].StringValue);
            Assert.Equal(related.ToString(), this.ReadRow("Error", "Title", given.Title)["RelatedActivityId"].StringValue);
        }

        private DynamicTableEntity ReadRow(string partitionKey, string property, string value)
        {
            var table = CloudStorageAccount.Parse(ConfigurationManager.AppSettings["ExceptionManagerLogConnectionString"]).CreateCloudTableClient()
                .GetTableReference(ConfigurationManager.AppSettings["ExceptionManagerLogTableName"]);
            var query = new TableQuery<DynamicTableEntity>().Where(TableQuery.CombineFilters(
                TableQuery.GenerateFilterCondition("PartitionKey", QueryComparisons.Equal, partitionKey),
                TableOperators.And,
                TableQuery.GenerateFilterCondition(property, QueryComparisons.Equal, value)));
            // Single throws on zero or several matches, so a missing or duplicated write fails the
            // test.
            return table.ExecuteQuery(query).Single();
        }
    }
}
