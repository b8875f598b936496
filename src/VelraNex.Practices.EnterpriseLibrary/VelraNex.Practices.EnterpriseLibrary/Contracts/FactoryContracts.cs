/*
 * Holds the Code Contracts class paired with IFactory<T>; the two attributes link them, so
 * contract tools apply conditions declared here to every implementation.
 */
using System.Diagnostics.CodeAnalysis;
using Velranex.Practices.EnterpriseLibrary.Common;

namespace Velranex.Practices.EnterpriseLibrary.Contracts
{
    using System.Diagnostics.Contracts;

#pragma warning disable S1144

    [ContractClassFor(typeof(IFactory<>))]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    internal abstract class FactoryContracts<T> : IFactory<T>
    {
        #region Implementation of IFactory<out T>

        /// <summary>
        /// Declares no conditions, so the body only returns default(T).
        /// </summary>
        public virtual T Create()
        {
            return default(T);
        }

        #endregion
    }
}
