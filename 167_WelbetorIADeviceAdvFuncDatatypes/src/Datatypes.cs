/*
 * Defines serializable data contracts for a device (an identifier plus protocol, type, revision
 * and manufacturer strings) and a configuration folder (relative path and license string). It also
 * has a helper that, once its static constructor runs, hooks the current AppDomain's
 * assembly-resolve event so failed dependency loads are retried from a same-named DLL beside the
 * executing assembly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;

namespace Welbetor.IA.Device.AdvFunc.Datatypes
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(DeviceTypeInfo))]
    public class DeviceInfo
    {
        [DataMember]
        public string DeviceID { get; set; }
        [DataMember]
        public DeviceTypeInfo TypeInfo { get; set; }
    }

    [Serializable]
    [DataContract]
    public class DeviceTypeInfo
    {
        [DataMember]
        public string ProtocolID { get; set; }
        [DataMember]
        public string DeviceType { get; set; }
        [DataMember]
        public string DeviceRev { get; set; }
        [DataMember]
        public string ManufacturerID { get; set; }
    }

    [Serializable]
    [DataContract]
    public class ConfigFolderInfo
    {
        [DataMember]
        public string RelativePath { get; set; }
        [DataMember]
        public string License { get; set; }
    }
}

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Utility
{
    public class AssemblyResolve
    {
        static AssemblyResolve()
        {
            if (AppDomain.CurrentDomain != null)
            {
                // The static constructor runs once per domain, so the handler is registered only
                // once.
                AppDomain.CurrentDomain.AssemblyResolve += DependentResolveEventHandler;
            }
        }
        /// <summary>
        /// Empty on purpose: calling it forces the static constructor, and thus the handler
        /// registration, to run before any dependency load that needs it.
        /// </summary>
        public static void Resolve() { }
        public static Assembly DependentResolveEventHandler(object sender, ResolveEventArgs args)
        {
            try
            {
                Trace.WriteLine(args.Name);
                String directoryPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                AssemblyName assemblyNameInfo = new AssemblyName(args.Name);
                string loadingName = assemblyNameInfo.Name;

                return Assembly.LoadFrom(Path.Combine(directoryPath, loadingName + ".dll"));
            }
            catch (Exception)
            {
            }
            // Any failure, such as a missing file, falls through to null, which leaves the
            // original load failure in place.
            return null;
        }
    }
}
