using System;
using System.Configuration;
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;
using Velranex.Practices.EnterpriseLibrary.Factories;
using Velranex.Practices.EnterpriseLibrary.Maps;

namespace Velranex.Practices.EnterpriseLibrary.Logging.TraceListeners
{
    /// <summary>
    /// This attribute lets the listener be declared as a custom trace listener in Enterprise
    /// Library configuration.
    /// </summary>
    [ConfigurationElementType(typeof(CustomTraceListenerData))]
    public sealed class AzureTableTraceListener : CustomTraceListener
    {
        /// <summary>
        ///     AppSettings key name for the azure table name. The value is "ExceptionManagerLogTableName" .
        /// </summary>
        private const string AzureTableNameAppSettingKeyName = "ExceptionManagerLogTableName";

        /// <summary>
        ///     AppSettings key name for the azure storage connection string. The value is "ExceptionManagerLogConnectionString" .
        /// </summary>
        private const string AzureStorageConnectionAppSettingKeyName = "ExceptionManagerLogConnectionString";

        /// <summary>
        ///     Default azure storage table name . The value is "ExceptionManagerLogs" .
        /// </summary>
        private const string DefaultAzureTableName = "ExceptionManagerLogs";

        /// <summary>
        /// This is read once, when the type initialises. The parameterless constructor therefore
        /// never sees later changes to AppSettings.
        /// </summary>
        private static readonly string ContainerConnectionString =
            ConfigurationManager.AppSettings[AzureStorageConnectionAppSettingKeyName];

        private readonly AzureTableWriter tableWriter;

        public AzureTableTraceListener()
            : this(ContainerConnectionString)
        {
        }

        public AzureTableTraceListener(string containerConnectionString)
        {
            // A blank argument throws even when AppSettings holds a connection string that would
            // have replaced it below.
            if (string.IsNullOrWhiteSpace(containerConnectionString))
            {
                throw new ArgumentNullException("containerConnectionString");
            }

            this.tableWriter = new AzureTableWriterFactory().Create();
            string tableName = ConfigurationManager.AppSettings[AzureTableNameAppSettingKeyName];
            string connectionString = ConfigurationManager.AppSettings[AzureStorageConnectionAppSettingKeyName];

            // AppSettings takes precedence over the argument. When both are set, the configured
            // connection string is used. A blank table name falls back to "ExceptionManagerLogs".
            this.AzureTableName = string.IsNullOrWhiteSpace(tableName) ? DefaultAzureTableName : tableName;
            this.AzureContainerConnectionString = string.IsNullOrWhiteSpace(connectionString)
                ? containerConnectionString
                : connectionString;

            // Both values are non-blank at this point, which satisfies the ITableWriter invariant
            // before any Write.
            tableWriter.ConnectionString = this.AzureContainerConnectionString;
            tableWriter.TableName = this.AzureTableName;
        }

        /// <summary>
        ///     Gets the name of the azure table.
        /// </summary>
        /// <value>
        ///     The name of the azure table.
        /// </value>
        internal string AzureTableName { get; private set; }

        /// <summary>
        ///     Gets the azure storage account.
        /// </summary>
        /// <value>
        ///     The azure storage account.
        /// </value>
        internal string AzureContainerConnectionString { get; private set; }


        #region Over-ridden methods

        public override void TraceData(
            TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            // Only data whose exact type is LogEntry takes the formatted path; subclasses of
            // LogEntry go to the ToString branch. Null data throws here.
            if (data.GetType() == typeof(LogEntry))
            {
                var logEntry = (LogEntry)data;
                var message = this.Formatter.Format(logEntry);
                var logTable = logEntry.ToExceptionLogTable(source, eventType.ToString());
                // The formatter's output replaces the raw Message that the mapper copied into
                // LogMessage.
                logTable.LogMessage = message;
                this.tableWriter.Write(logTable);
            }
            else
            {
                var message = data.ToString();
                var logTable = message.ToExceptionLogTable(source, eventType.ToString());
                this.tableWriter.Write(logTable);
            }

            // A failed table write throws before this call, so the base listener only runs after a
            // successful insert.
            base.TraceData(eventCache, source, eventType, id, data);
        }

        /// <summary>
        ///     This method is not a valid method
        /// </summary>
        /// <param name="message"></param>
        public override void Write(string message)
        {
        }

        /// <summary>
        ///     This method is not a valid method.
        /// </summary>
        /// <param name="message"></param>
        public override void WriteLine(string message)
        {
        }

        #endregion
    }
}
