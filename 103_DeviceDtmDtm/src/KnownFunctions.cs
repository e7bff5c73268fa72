/*
 * Declares the device DTM's static functions as DtmFunction descriptors, each with a numeric id, a
 * display name and a description, and registers every one of them in DtmFunctions as a UI function
 * item keyed by that id. Three entries are created with an explicit application id: online
 * parameters, device status and offline parameters. The rest use the overload that takes only two
 * flags. Static initializers run in textual order, so DtmFunctions must stay declared after all
 * the descriptors it reads, or it would meet null fields during type initialization.
 */
using System;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Infrastructure;
using System.Collections.Generic;

namespace DeviceDtm.Dtm
{
    /// <summary>
    /// Man page: see "Static Functions & Function Tree"
    /// </summary>

    public class KnownFunctions
    {
        /// <summary>
        /// OnlineParameters
        /// </summary>
        public static readonly DtmFunction OnlineParameters = new DtmFunction(1, "Online parameters", "Provides online parameterization");

        /// <summary>
        /// OfflineParameters
        /// </summary>
        public static readonly DtmFunction OfflineParameters = new DtmFunction(2, "Offline parameters", "Provides online parameterization");

        /// <summary>
        /// DeviceStatus
        /// </summary>
        public static readonly DtmFunction WpfDeviceStatusFunction = new DtmFunction(4, "Device Status", "DeviceStatus");

        /// <summary>
		/// LoopTest
		/// </summary>
		public static readonly DtmFunction WpfLoopTestFunction = new DtmFunction(5, "Loop Test", "Loop Test");

		/// <summary>
		/// WriteProtect
		/// </summary>
		public static readonly DtmFunction WpfWriteProtectFunction = new DtmFunction(6, "Write Protect", "Write Protect");

		/// <summary>
		/// TORSADEXFunction
		/// </summary>
		public static readonly DtmFunction WpfTORSADEXFunction = new DtmFunction(7, "TORSADEX", "TORSADEX");
		
		/// <summary>
		/// SignalCharacterizerFunction
		/// </summary>
		public static readonly DtmFunction WpfSignalCharacterizerFunction = new DtmFunction(8, "Signal Characterizer", "Seignal Characterizer");

        /// <summary>
		/// LoopTestRCCT3Output1Function
		/// </summary>
		public static readonly DtmFunction WpfLoopTestRCCT3Output1Function = new DtmFunction(9, "Loop Test 1", "WpfLoopTestRCCT3Output1Function Loop test 1");

        /// <summary>
        /// LoopTestRCCT3Output2Function
        /// </summary>
        public static readonly DtmFunction WpfLoopTestRCCT3Output2Function = new DtmFunction(10, "Loop Test 2", "WpfLoopTestRCCT3Output2Function Loop test 2");

        /// <summary>
		/// TCUserTableFunction
		/// </summary>
		public static readonly DtmFunction WpfTCUserTableFunction = new DtmFunction(11, "TC User Table", "Provides TC User Setting Table");

        /// <summary>
		/// Service1
		/// </summary>
		public static readonly DtmFunction WpfService1Function = new DtmFunction(1000, "Service 1", "Service 1");

		/// <summary>
		/// Service 2 takes id 1001, right after Service 1, and like it is registered with both
		/// flags true. Ids must stay unique across all descriptors, because the DtmFunctions
		/// collection initializer calls Add: a repeated id throws during type initialization, and
		/// every later use of the class then fails. The current ids are 1, 2, 4 to 11, 1000, 1001,
		/// 2000, 2001 and 4000. DtmFunctions is a readonly field, but the dictionary it holds can
		/// still be changed by callers. Its enumeration order should not be taken as the
		/// declaration order of the fields.
		/// </summary>
		public static readonly DtmFunction WpfService2Function = new DtmFunction(1001, "Service 2", "Service 2");

        /// <summary>
		/// MethodExecution
		/// </summary>
		public static readonly DtmFunction MethodExecFunction = new DtmFunction(2000, "Method Execution", "Method Execution");

		/// <summary>
		/// WpfDeviceRevisionSelectionFunction
		/// </summary>
		public static readonly DtmFunction WpfDeviceRevisionSelectionFunction = new DtmFunction(2001, "Select Device Revision", "Select Device Revision");

		/// <summary>
		/// CondensedStatusConfiguration
		/// </summary>
		public static readonly DtmFunction CondensedStatusConfigurationFunction = new DtmFunction(4000, "Condensed Status", "Condensed Status");
        
        /// <summary>
        /// Exposes all static defined function items of the device DTM.
        /// </summary>
        public static readonly Dictionary<Int32, FunctionItem> DtmFunctions = new Dictionary<Int32, FunctionItem>()
        {
            {OnlineParameters.Id, OnlineParameters.CreateNewUiFunction(Fdt.ApplicationId.MainApplication, true, true)},
            {WpfDeviceStatusFunction.Id, WpfDeviceStatusFunction.CreateNewUiFunction(Fdt.ApplicationId.DtmHost, true, true)},
            {OfflineParameters.Id, OfflineParameters.CreateNewUiFunction(Fdt.ApplicationId.Agent, true, true)},
            {WpfLoopTestFunction.Id, WpfLoopTestFunction.CreateNewUiFunction(true, false)},
            {WpfWriteProtectFunction.Id, WpfWriteProtectFunction.CreateNewUiFunction(true, false)},
            {WpfService1Function.Id, WpfService1Function.CreateNewUiFunction(true, true)},
            {WpfService2Function.Id, WpfService2Function.CreateNewUiFunction(true, true)},
            {WpfTORSADEXFunction.Id, WpfTORSADEXFunction.CreateNewUiFunction(true, true)},
            {WpfSignalCharacterizerFunction.Id, WpfSignalCharacterizerFunction.CreateNewUiFunction(true, false)},
            {WpfLoopTestRCCT3Output1Function.Id, WpfLoopTestRCCT3Output1Function.CreateNewUiFunction(true, false)},
            {WpfLoopTestRCCT3Output2Function.Id, WpfLoopTestRCCT3Output2Function.CreateNewUiFunction(true, false)},
            {WpfTCUserTableFunction.Id, WpfTCUserTableFunction.CreateNewUiFunction(true, false)},
            {MethodExecFunction.Id, MethodExecFunction.CreateNewUiFunction(true, false)},
            {WpfDeviceRevisionSelectionFunction.Id, WpfDeviceRevisionSelectionFunction.CreateNewUiFunction(true, false)},

            { CondensedStatusConfigurationFunction.Id, CondensedStatusConfigurationFunction.CreateNewUiFunction(true, true)}
        };
    }   //public class KnownFunctions

}
