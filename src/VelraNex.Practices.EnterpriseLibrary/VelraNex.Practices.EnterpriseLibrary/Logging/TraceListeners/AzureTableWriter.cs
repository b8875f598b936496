/*
 * Inserts ExceptionLogTable entities into an Azure storage table. Each call parses the connection
 * string, builds a table client and reference, creates the table when absent, then runs a single
 * insert. Nothing is cached between calls, so ConnectionString and TableName must be set before
 * the first write, and later changes take effect on the next call.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Table;
using Velranex.Practices.EnterpriseLibrary.Common;

namespace Velranex.Practices.EnterpriseLibrary.Logging.TraceListeners
{
    /// <summary>
    ///   Azure table storage writer. Writes <see cref="ExceptionLogTable" /> to a table for the given connection.
    /// </summary>
    internal sealed class AzureTableWriter : ITableWriter<ExceptionLogTable>
    {
        #region Implementation of ITableWriter<in ExceptionLogTable>

        public string ConnectionString { get; set; }
        public string TableName { get; set; }

        public void Write(ExceptionLogTable item)
        {
            // Parse throws when the connection string is null or malformed.
            CloudStorageAccount storageAccount = CloudStorageAccount.Parse(this.ConnectionString);
            CloudTableClient tableClient = storageAccount.CreateCloudTableClient();
            CloudTable table = tableClient.GetTableReference(this.TableName);
            table.CreateIfNotExists();
            // Insert fails when a row with the same PartitionKey and RowKey already exists, which
            // is why the map builds unique row keys.
            TableOperation insertOperation = TableOperation.Insert(item);
            table.Execute(insertOperation);
        }

        public async Task WriteAsync(ExceptionLogTable item, CancellationToken cancellationToken)
        {
            CloudStorageAccount storageAccount = CloudStorageAccount.Parse(this.ConnectionString);
            CloudTableClient tableClient = storageAccount.CreateCloudTableClient();
            CloudTable table = tableClient.GetTableReference(this.TableName);
            // The token is passed to both awaits, so cancellation can stop either the table
            // creation or the insert.
            await table.CreateIfNotExistsAsync(cancellationToken);
            TableOperation insertOperation = TableOperation.Insert(item);
            await table.ExecuteAsync(insertOperation, cancellationToken);
        }

        #endregion
    }
}
