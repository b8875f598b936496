/*
 * Declares a writer that stores items of type T in a named table reached through a connection
 * string, either synchronously or as a cancellable task.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Velranex.Practices.EnterpriseLibrary.Common
{
    using Velranex.Practices.EnterpriseLibrary.Contracts;

    [System.Diagnostics.Contracts.ContractClass(typeof(TableWriterContracts<>))]
    public interface ITableWriter<in T>
    {
        string TableName { get; set; }

        string ConnectionString { get; set; }

        void Write(T item);

        Task WriteAsync(T item, CancellationToken cancellationToken);
    }
}
