using System;
using System.Reflection;
using Welbetor.IA.Rcct.Common.Utilities;

namespace Welbetor.IA.Rcct4.Dtm.Parameters
{
    /// <summary>
    /// Loads a parameter configuration that is embedded as an XML resource (written by the
    /// DataContractSerializer) in the assembly that defines the configuration type.
    /// </summary>
    public static class ParametersConfigUtility
    {
        /// <summary>
        /// The assembly that defines T, which holds the ParameterConfig resources of T.
        /// </summary>
        public static Assembly GetAssemblyInfo<T>()
        {
            return Assembly.GetAssembly(typeof(T));
        }

        /// <summary>
        /// Reads the configuration from the manifest resource fileName of T's assembly; default(T)
        /// when the XML cannot be read. A missing resource throws.
        /// </summary>
        public static T GetParams<T>(string fileName)
        {
            return SerializationHelper.DeserializeDataContract<T>(GetAssemblyInfo<T>().GetManifestResourceStream(fileName));
        }
    }
}
