/*
 * Mirrors the request base class for responses. Serialization calls GetKnownTypes, which loads the
 * companion assembly, creates its provider and invokes GetResponseKnownTypes by name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.BaseMessage
{
    [KnownType("GetKnownTypes")]
    [DataContract]
    public abstract class RcctBaseResponseMessage
    {
        public static List<Type> GetKnownTypes()
        {
            // The path is built from this assembly's location rather than the working directory,
            // so the companion assembly must sit in the same folder.
            Assembly asm = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(Assembly.GetAssembly(typeof(RcctBaseResponseMessage)).Location), "Welbetor.IA.Rcct.BaseKnownTypes.dll"));
            object baseKnownTyesProvider = Activator.CreateInstance(asm.GetType("Welbetor.IA.Rcct.BaseKnownTypes.KnownTypesBaseProvider", false));
            MethodInfo getResponseKnownTypesMethod = baseKnownTyesProvider.GetType().GetMethod("GetResponseKnownTypes");
            return getResponseKnownTypesMethod.Invoke(baseKnownTyesProvider, null) as List<Type>;
        }
    }
}
