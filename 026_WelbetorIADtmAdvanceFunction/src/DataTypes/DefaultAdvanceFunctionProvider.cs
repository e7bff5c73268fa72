/*
 * Loads advance functions described in an XML configuration file and creates them on demand by
 * reflection from assemblies stored beside that file. The constructor only checks the path and
 * records its directory. Init must run next to fill the id-keyed dictionary and collect known
 * types. GetDtmFunction and GetDtmFunctionInfos read only that dictionary, and KnownTypes stays
 * null until Init reaches its end. GetDtmFunctionInfos turns each entry into a UI function item,
 * and GetDtmFunction creates the configured class and initializes it with the caller's adaptor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Fdt.Dtm.Functions;
using Welbetor.IA.Dtm.AdvanceFunction.Configuration;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    public class DefaultAdvanceFunctionProvider : IAdvanceFunctionProvider
    {

        /// <summary>
        /// Keyed by FunctionId and filled only by Init. While it is empty, every lookup returns
        /// null and the function list is empty.
        /// </summary>
        Dictionary<int, Configuration.AdvanceFunction> advanceFunctionDict;
        AdvanceFunctionConfiguration configuration;
        string configFile;

        /// <summary>
        /// Directory of the config file. Assembly names from the configuration resolve against it:
        /// a config in directory D naming Fn.dll loads D\Fn.dll.
        /// </summary>
        string advanceFunctionDirectory;

        List<Type> types;
        /// <summary>
        /// Null until Init completes, including when Init returns early for a missing or empty
        /// configuration.
        /// </summary>
        public IEnumerable<Type> KnownTypes
        {
            get { return this.types; }
        }
        
        public DefaultAdvanceFunctionProvider(string configFilePath)
        {
            // An empty string is rejected with ArgumentNullException, the same as null.
            if (string.IsNullOrEmpty(configFilePath))
            {
                throw new ArgumentNullException("configFilePath");
            }

            if (!File.Exists(configFilePath))
            {
                throw new ArgumentException("Advance Function Provider Config path doesn't exist.","configFilePath");
            }
            //assign the config file path.
            configFile = configFilePath;

            //Get the directory of the config file, so we can find the assembly of the advance function later
            advanceFunctionDirectory = Path.GetDirectoryName(configFilePath);

            advanceFunctionDict = new Dictionary<int, Configuration.AdvanceFunction>();
        }

        /// <summary>
        /// Call once. A second call re-adds the same FunctionIds, and Dictionary.Add throws on the
        /// first duplicate.
        /// </summary>
        public void Init()
        {
            //load the config file and Get the configuration object when plugin loaded
            configuration = Configuration.AdvanceFunctionConfiguration.GetAdvanceConfiguration(configFile);

            if (configuration == null || configuration.AdvanceFunctions == null)
            {
                return;
            }
            // Null entries are skipped. A repeated FunctionId throws here, leaving the dictionary
            // partly filled and types null.
            Array.ForEach(configuration.AdvanceFunctions, elem => {
                if (elem != null)
                {
                    advanceFunctionDict.Add(elem.FunctionId, elem);
                } 
                });

            // Reached only when the configuration has a function array and every id was unique.
            types = GetKnownTypes();

        }


        /// <summary>
        /// Returns null when the id is unknown or the entry names no assembly. It also returns null
        /// when the assembly file is missing or the created object does not implement
        /// IYDtmFunction.
        /// </summary>
        public IYDtmFunction GetDtmFunction(IFunctionAdaptor functionAdaptor , int functionId)
        {
            if (!this.advanceFunctionDict.ContainsKey(functionId))
            {
                return null;
            }
            //get advance function config element
            Configuration.AdvanceFunction functionItem = this.advanceFunctionDict[functionId];
            if (functionItem.AssemblyInfo == null || functionItem.AssemblyInfo.AssemblyName == null)
            {
                return null;

            }
            

            // Each call creates a new function instance; nothing is cached per id.
            string assemblyPath = Path.Combine(this.advanceFunctionDirectory, functionItem.AssemblyInfo.AssemblyName);
            IYDtmFunction function = null;

            if (File.Exists(assemblyPath))
            {
                //use reflection to initialize the function
                Assembly assembly = Assembly.LoadFrom(assemblyPath);
                // GetType returns null for an unknown ClassName, and CreateInstance then throws
                // ArgumentNullException. Load errors are not caught here, unlike in GetKnownTypes.
                Type functionType = assembly.GetType(functionItem.AssemblyInfo.ClassName);
                function = Activator.CreateInstance(functionType) as IYDtmFunction;
                if (function != null)
                {
                    // The adaptor is handed over before the function is returned, so callers
                    // receive an initialized instance.
                    function.Initialize(functionAdaptor);
                }
            }
            return function;
        }

       


        /// <summary>
        /// Items follow dictionary enumeration order. isOnline is the current connection state and
        /// decides whether online-only entries are enabled.
        /// </summary>
        public FunctionInfo GetDtmFunctionInfos(bool isOnline)
        {
            var functionInfo = new FunctionInfo() { FunctionItems = new Fdt.FdtList<Fdt.Dtm.Functions.FunctionItem>() };

            foreach (var functionId in this.advanceFunctionDict.Keys)
            {
                var element = this.advanceFunctionDict[functionId];

                if (element != null)
                {
                    functionInfo.FunctionItems.Add(CreateFunctionItem(element, isOnline));
                }
            }
            return functionInfo;
        }

        private Fdt.Dtm.Functions.FunctionItem CreateFunctionItem(Configuration.AdvanceFunction element, bool isOnline)
        {
            // Entries not flagged IsOnline are always enabled. A flagged entry is enabled only
            // when isOnline is true; for example, IsOnline true with isOnline false gives isEnable
            // false.
            bool isEnable = true;
            if (element.IsOnline)
            {
                isEnable = element.IsOnline == isOnline;
            }
            return new UiFunction(element.FunctionId, element.Label, isEnable, element.IsHidden);
        }
        /// <summary>
        /// Collects extra serializer types from each entry's known-types provider class, resolved
        /// in the config directory like the function assemblies.
        /// </summary>
        private List<Type> GetKnownTypes()
        {
            List<Type> knownTypes = new List<Type>();
            if (this.configuration != null)
            {
                foreach (var element in this.configuration.AdvanceFunctions)
                {
                    if (element != null && element.KnownTypeAssemblyInfo != null && !string.IsNullOrEmpty(element.KnownTypeAssemblyInfo.AssemblyName))
                    {
                        string assemblyPath = Path.Combine(this.advanceFunctionDirectory, element.KnownTypeAssemblyInfo.AssemblyName);
                        if (File.Exists(assemblyPath))
                        {
                            Assembly assembly = null;
                            Type providerType = null;
                            // Load failures of these four kinds skip the entry. Other exceptions,
                            // including those from CreateInstance or the provider, propagate out
                            // of Init.
                            try {
                                assembly = Assembly.LoadFrom(assemblyPath);
                                providerType = assembly.GetType(element.KnownTypeAssemblyInfo.ClassName);
                            }
                            catch (FileLoadException) {
                                continue;
                            }
                            catch (BadImageFormatException) {
                                continue;
                            }
                            catch (PathTooLongException) {
                                continue;
                            }
                            catch (System.Security.SecurityException) {
                                continue;
                            }

                            if (providerType != null)
                            {
                                IKnownTypesProvider provider = Activator.CreateInstance(providerType) as IKnownTypesProvider;
                                // GetKnownTypes is called twice: once for the null check and once
                                // for the types that are added.
                                if (provider != null && provider.GetKnownTypes() != null)
                                {
                                    knownTypes.AddRange(provider.GetKnownTypes());
                                }
                            }
                        }
                    }
                }
                
            }
            return knownTypes;
        }
    }
}
