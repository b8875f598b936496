/*
 * Holds the Code Contracts class paired with ITableWriter<T>; its members exist to satisfy the
 * interface, and its object invariant states the rules every writer is held to.
 */
using Velranex.Practices.EnterpriseLibrary.Common;
using System.Threading;
using System.Threading.Tasks;

namespace Velranex.Practices.EnterpriseLibrary.Contracts
{
    using System.Diagnostics.Contracts;

#pragma warning disable 1591

    [ContractClassFor(typeof(ITableWriter<>))]
    internal abstract class TableWriterContracts<T> : ITableWriter<T>
    {
        #region ITableWriter<T> Implementation

        public virtual string ConnectionString { get; set; }

        public virtual string TableName { get; set; }

        public virtual void Write(T item)
        {
        }

        public virtual Task WriteAsync(T item, CancellationToken cancellationToken)
        {
            return null;
        }

        #endregion

        #region Object Invariant

        /// <summary>
        /// Requires ConnectionString and TableName to be non-null and not whitespace;
        /// AzureTableTraceListener assigns both right after creating its writer, before any write.
        /// </summary>
        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            Contract.Invariant(
                string.IsNullOrWhiteSpace(this.ConnectionString) == false,
                "The connection string for the destination of the log data cannot be empty.");
            Contract.Invariant(
                string.IsNullOrWhiteSpace(this.TableName) == false,
                "The table name for the destination of the log data cannot be empty.");
        }

        #endregion
    }
}
