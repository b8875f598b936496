// Stand-in for Enterprise Library 6 Common and Logging, which are not served here: only the members this project uses.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    /// <summary>
    ///   Names the configuration element type that describes the decorated type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ConfigurationElementTypeAttribute : Attribute
    {
        public ConfigurationElementTypeAttribute(Type configurationType)
        {
            this.ConfigurationType = configurationType;
        }

        public Type ConfigurationType { get; private set; }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Configuration
{
    /// <summary>
    ///   Configuration element for a custom trace listener.
    /// </summary>
    public class CustomTraceListenerData
    {
    }
}
