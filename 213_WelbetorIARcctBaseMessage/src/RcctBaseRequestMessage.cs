/*
 * Resolves the known request types for data contract serialization at run time. The KnownType
 * attribute names GetKnownTypes, which loads a companion assembly beside this one and asks its
 * provider for the types by reflection.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Reflection;
using System.IO;

namespace Welbetor.IA.Rcct.BaseMessage
{
    [DataContract]
    [KnownType("GetKnownTypes")]
    public abstract class RcctBaseRequestMessage
    {
        public static List<Type> GetKnownTypes()
        {
            Assembly asm = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(Assembly.GetAssembly(typeof(RcctBaseRequestMessage)).Location), "Welbetor.IA.Rcct.BaseKnownTypes.dll"));
            object baseKnownTyesProvider = Activator.CreateInstance(asm.GetType("Welbetor.IA.Rcct.BaseKnownTypes.KnownTypesBaseProvider", false));
            MethodInfo getRequestKnownTypesMethod = baseKnownTyesProvider.GetType().GetMethod("GetRequestKnownTypes");
            // The as cast yields null, rather than throwing, if the invoked method returns
            // anything other than a List<Type>.
            return getRequestKnownTypesMethod.Invoke(baseKnownTyesProvider, null) as List<Type>;
        }
    }
}
