namespace Velranex.Practices.EnterpriseLibrary.Common
{
    using System.Diagnostics.Contracts;

    using Velranex.Practices.EnterpriseLibrary.Contracts;

    /// <summary>
    ///   Defines a factory for building a single instance of type <typeparamref name="T" />.
    /// </summary>
    /// <typeparam name="T">The type of the object to be returned.</typeparam>
    [ContractClass(typeof(FactoryContracts<>))]
    public interface IFactory<out T>
    {
        /// <summary>
        ///   Creates an instance of type <typeparamref name="T" />.
        /// </summary>
        /// <returns>An instance of type <typeparamref name="T" />.</returns>
        T Create();
    }
}
