/*
 * Loads an advanced function provider from an AFP.config file, found under the executing
 * assembly's folder and chosen by device type id. It exposes the provider's function list split
 * into online and offline executable function ids, and keeps one function instance per invoke id.
 * getAFPDtmFunctionInfos caches the provider's function info in functionInfo, which
 * getOfflineFunctionsforAFP and RegisterFunction read; initializeAFP fills the online id array
 * that the offline query excludes. initializeAFP therefore has to run before the offline query or
 * any registration.
 */
using DeviceDtm.Dtm.Configuration;
using System;
using System.Linq;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Infrastructure;
using System.Reflection;
using System.Collections.Generic;
using Fdt.Dtm.CommonComponent.Contract;
using Welbetor.IA.Dtm.Interface;
using Welbetor.IA.Dtm.AdvanceFunction;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;

namespace DeviceDtm.Dtm
{
    public class YDtmFunctionsManager : IDtmFunctionsManager, IYFunctionAdaptor
    {


        #region implementation IDtmFunctionsManager

        #region inherited

        /// <summary>
        /// Leaves the provider unset, so the AFP queries return empty or null results and
        /// RegisterFunction registers nothing.
        /// </summary>
        public YDtmFunctionsManager(YDeviceModel _deviceModel)
        {
            deviceModel = _deviceModel;
            functionComponent = new YFunctionAdaptor(deviceModel);                        
        }

        /// <summary>
        /// A DeviceTypeId that is not valid hex makes Convert.ToUInt32 throw here, outside the try
        /// block.
        /// </summary>
        public YDtmFunctionsManager(string VendorId, string DeviceTypeId, YDeviceModel _deviceModel)
        {
            this.VendorId = VendorId;
            this.DeviceTypeId = DeviceTypeId;
            deviceModel = _deviceModel;
            functionComponent = new YFunctionAdaptor(deviceModel);
            LoadAdvanceFunction(VendorId, DeviceTypeId);
        }

        private void LoadAdvanceFunction(string VendorId, string DeviceTypeId)
        {
            
            string settingFolder = @"Config\HART\000037";
            // DeviceTypeId is read as hexadecimal and later written back as at least four
            // lower-case hex digits: "1A" becomes 26, then "001a".
            UInt32 manufacturerId = Convert.ToUInt32(DeviceTypeId, 16);
            string location = Assembly.GetExecutingAssembly().Location;
            string ModuleName = Assembly.GetExecutingAssembly().ManifestModule.Name;
            // Removing the module file name from the assembly location leaves its folder with the
            // trailing separator, to which the relative config path is appended.
            string path = location.Replace(ModuleName, "");

            this.loadDllFilePath = path.Trim() + settingFolder + @"\" + manufacturerId.ToString("x4") + @"\AFP.config";

            // Any failure while building the provider is swallowed and leaves
            // advanceFunctionProvider null; the methods below then fall back to empty or null
            // results.
            try
            {
                this.advanceFunctionProvider = new DefaultAdvanceFunctionProvider(loadDllFilePath);
            }
            catch (Exception)
            {
            }

        }

        private System.Reflection.Assembly CurrentDomain_ReflectionOnlyAssemblyResolve(object sender, ResolveEventArgs args)
        {
            string path = loadDllFilePath + "Welbetor.IA.Dtm.AdvanceFunction.dll";
            return System.Reflection.Assembly.ReflectionOnlyLoadFrom(path);
            
        }

        public void initializeAFP()
        {

            if (this.advanceFunctionProvider == null)
                return;

            advanceFunctionProvider.Init();

            // Resetting the array keeps repeated calls from piling up ids, and the call below also
            // caches functionInfo.
            onlineFunctionsforAFP = new int[] { }; 
            FunctionInfo dummy = this.getAFPDtmFunctionInfos();

            foreach (FunctionItem item in dummy.FunctionItems)
            {
                // Only disabled items that are ExecutableFunction are collected; other item types
                // are skipped.
                if (!(item.Enabled) && item is ExecutableFunction)
                {
                    // The array grows by one for each match: with executable items 3 (disabled), 5
                    // (enabled) and 7 (disabled), the result is {3, 7}.
                    Array.Resize(ref this.onlineFunctionsforAFP, this.onlineFunctionsforAFP.Length + 1);
                    this.onlineFunctionsforAFP[this.onlineFunctionsforAFP.Length - 1] = ((ExecutableFunction)item).FunctionId;                    
                }
            }

        }

        /// <summary>
        /// Returns null until initializeAFP has run with a provider present.
        /// </summary>
        public int[] getOnlineFunctionsforAFP() {
            return onlineFunctionsforAFP;
        }

        /// <summary>
        /// Requires initializeAFP to have run first, because the filter reads the online id array.
        /// Returns null when no function info has been cached.
        /// </summary>
        public int[] getOfflineFunctionsforAFP()
        {

            if (this.functionInfo != null && this.functionInfo.FunctionItems != null)
            {
                // Returns each executable function whose id is not among the online ids. With
                // online ids {3, 5} and items 3, 5 and 7, the result is 7. With no online ids
                // every executable function is returned.
                return this.functionInfo.FunctionItems.OfType<ExecutableFunction>().Where(execFunc => !this.onlineFunctionsforAFP.Contains(execFunc.FunctionId)).Select(execFunc => execFunc.FunctionId).ToArray();
            }

            return null;

        }

        public FunctionInfo getAFPDtmFunctionInfos()
        {

            

            // Without a provider, an empty FunctionInfo is returned and functionInfo is left as it
            // was.
            if (this.advanceFunctionProvider == null)
            {
                return new FunctionInfo();
            }


            this.functionInfo = this.advanceFunctionProvider.GetDtmFunctionInfos(false);

            return functionInfo;
        }

        internal IEnumerable<Type> GetKnownTypes()
        {
            if (this.advanceFunctionProvider == null)
            {
                return null;
            }

            return this.advanceFunctionProvider.KnownTypes;
        }


        /// <summary>
        /// Holds one live function instance per invoke id. RegisterFunction fills it, GetFunction
        /// reads it and UnregisterFunction removes entries.
        /// </summary>
        private Dictionary<Guid, IYDtmFunction> functionDictionary = new Dictionary<Guid, IYDtmFunction>();

        /// <summary>
        /// Registers only when the cached function info holds an executable function with this id;
        /// otherwise nothing happens. Registering the same invokeId twice throws from
        /// Dictionary.Add.
        /// </summary>
        internal void RegisterFunction(int functionId, Guid invokeId)
        {

            if (this.functionInfo != null && this.functionInfo.FunctionItems != null)
            {
                var functionItems = this.functionInfo.FunctionItems.Where(item => item is ExecutableFunction && (item as ExecutableFunction).FunctionId == functionId).ToList<FunctionItem>();

                if (functionItems.Count > 0)
                {
                    IYDtmFunction dtmFunction = advanceFunctionProvider.GetDtmFunction(this.functionComponent, functionId);
                    functionDictionary.Add(invokeId, dtmFunction);
                }
            }


        }

        internal void UnregisterFunction(Guid invokeId)
        {
            if (functionDictionary.ContainsKey(invokeId))
            {
                functionDictionary.Remove(invokeId);
            }
        }

        /// <summary>
        /// Returns null for an invoke id that was never registered or has already been
        /// unregistered.
        /// </summary>
        internal IYDtmFunction GetFunction(Guid invokeId)
        {
            if (functionDictionary.ContainsKey(invokeId))
            {
                return functionDictionary[invokeId];
            }
            else
            {
                return null;
            }
        }

        public void Init(IDtmComponent _dtmComponent, IDtmState _dtmState, IEnumerable<IYDtmFunction> _dtmFunctions, Guid _roleId)
        {
            dtmComponent = _dtmComponent;
            dtmState = _dtmState;
            dtmFunctions = _dtmFunctions;
            roleId = _roleId;
        }

        #endregion
        #endregion

		#region added

        IAdvanceFunctionProvider advanceFunctionProvider = null;
        /// <summary>
        /// Both constructors assign a YFunctionAdaptor to functionComponent, so this cast returns
        /// that instance.
        /// </summary>
        public YFunctionAdaptor GetYFunctionAdaptor { get { return functionComponent as YFunctionAdaptor; } }
        private Fdt.Dtm.CommonComponent.Contract.IDtmComponent dtmComponent;
        private Welbetor.IA.Dtm.Interface.IDtmState dtmState;
        private IEnumerable<IYDtmFunction> dtmFunctions;
        private Guid roleId;
        private string VendorId;
        private string DeviceTypeId;

        IFunctionAdaptor functionComponent;


        #endregion

		private int[] onlineFunctionsforAFP;

        private FunctionInfo functionInfo ;

        string loadDllFilePath = "";

        YDeviceModel deviceModel;
    }
}
