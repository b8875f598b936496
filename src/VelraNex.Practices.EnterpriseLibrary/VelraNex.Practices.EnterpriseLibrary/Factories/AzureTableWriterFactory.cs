using Velranex.Practices.EnterpriseLibrary.Common;
using Velranex.Practices.EnterpriseLibrary.Contracts;
using Velranex.Practices.EnterpriseLibrary.Logging.TraceListeners;

namespace Velranex.Practices.EnterpriseLibrary.Factories
{
    /// <summary>
    ///   Builds instances of <see cref="AzureTableWriter" />.
    /// </summary>
    internal sealed class AzureTableWriterFactory : IFactory<AzureTableWriter>
    {
        #region Implementation of IFactory<out AzureTableWriter>

        /// <summary>
        ///   Creates an instance of type <see cref="AzureTableWriter" />.
        /// </summary>
        /// <returns>An instance of type <see cref="AzureTableWriter" />.</returns>
        public AzureTableWriter Create()
        {
            // The writer comes back with ConnectionString and TableName unset. The caller must
            // assign both before Write, because Write parses the connection string and looks up
            // the table by name.
            return new AzureTableWriter();
        }

        #endregion 
    }
}
