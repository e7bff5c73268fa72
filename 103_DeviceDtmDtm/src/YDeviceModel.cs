/*
 * Acts as the device model of a device DTM. It answers the requests that DTM user interfaces send
 * and keeps each value it reads or edits in the online, offline, upload, print and AFP
 * dictionaries of the device dataset. ProcessUiMessage picks a handler by the runtime type of each
 * request. Most handlers go through YCommunicationController, either directly against the device,
 * through DragonX instances created per function id, or through EDDL item lookups. CreateFunctions
 * builds the function menu and the custom settings from FunctionInfo.xml, and ResetFunctions
 * rebuilds them whenever the device revision changes. Raw values are turned into text by GetValue
 * and the ConvertBytesTo helpers, which SetItemValue uses for audit-trail entries and read-back
 * checks. Condensed-status data comes from a per-device assembly loaded by reflection and cached
 * for the life of the object.
 */
namespace DeviceDtm.Dtm
{
    using DeviceDtm.Dtm.Messages;
    using Fdt;
    using Fdt.Dtm;
    using Fdt.Dtm.CommonComponent.Contract;
    using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
    using Fdt.Dtm.CommonComponent.Infrastructure;
    using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Fdt.Dtm.DataAccess;
    using Fdt.Dtm.Functions;
    using Fdt.Dtm.Infrastructure;
    using Fdt.Dtm.Infrastructure.DataTypes;
    using Fdt.Dtm.Network;
    using Fdt.Dtm.Network.Hart;
    using Fdt.Frame.AuditTrail;
    using Fdt.Frame.Ui;
    using PresentationFramework.MainApplication;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Xml;
    using Welbetor.Dds.Hart;
    using Welbetor.Dtm.CondensedStatus.Infrastructure;
    using Welbetor.Dtm.EddlViewControl;
    using Welbetor.DragonX.Hart;
    using ENUM_VALUE = Welbetor.Dds.Hart.ENUM_VALUE;
    using Msvcrt = Welbetor.Dtm.QualeNor.Msvcrt;

    /// <summary>
    /// Adds HART-specific dispatch, dataset storage, value formatting and upload/download flows to
    /// GenericDeviceModel; several internal methods are also called directly from other methods
    /// here, not only through ProcessUiMessage.
    /// </summary>
    public class YDeviceModel : GenericDeviceModel
    {
        /// <summary>
        /// Divisor that turns the raw 32-bit time value into whole seconds in
        /// ConvertBytesToTimeValueStr; 0x7d00 is 32000, so a raw value of 64000 is 2 seconds.
        /// </summary>
        private const uint TS_SEC_SCALE_FACTOR = 0x7d00;
        private const uint TS_SEC_PER_MIN = 60;
        private const uint TS_MIN_PER_HR = 60;
        /// <summary>
        /// 0x18 is 24; the hour count is reduced modulo this, so the time text wraps every 24 hours
        /// and whole days are dropped.
        /// </summary>
        private const uint TS_HRS_PER_DAY = 0x18;
        private const string DDPath = @"\Welbetor\DTM\DTMev\EV\HART";
        private string ProgramFilesPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);

        /// <summary>
        /// Assembly loaded by LoadCondensedStatusAsm; it is kept so that its module can be searched
        /// for the data-model type.
        /// </summary>
        private Assembly condensedStatusAsm;

        /// <summary>
        /// Instance of the condensed-status data model created by reflection; once set,
        /// LoadCondensedStatusAsm returns true without loading again, even if vendor, device type
        /// or revision change later.
        /// </summary>
        private object deviceDataModel;

        /// <summary>
        /// コンデンスドステータスのプロセス変数を読み込みます。
        /// </summary>
        /// <param name="request">リクエストデータ</param>
        /// <returns>コンデンスドステータスのプロセス変数</returns>
        internal ReadCondensedStatusProcessVariablesResponseMessage ReadCondensedStatusProcessVariables(ReadCondensedStatusProcessVariablesRequestMessage request)
        {
            // Returned as it stands, so a failed device creation or a missing data model gives an
            // empty list instead of null.
            var variables = new ObservableCollection<CondensedStatusProcessVariables>();

            // Makes sure the online DDS driver exists before any item is read; ProcessCreateDevice
            // does the creation only once per controller.
            var r = this.ProcessCreateDevice(new CreateDeviceRequestMessage(KnownFunctions.OnlineParameters.Id));
            if (!r.result)
            {
                return new ReadCondensedStatusProcessVariablesResponseMessage(variables);
            }

            // Starts empty so that, when the assembly or the VariableList property cannot be
            // loaded, the loop below does nothing.
            Dictionary<string, string> processVariableList = new Dictionary<string, string>();
            object varlist;
            if (this.LoadCondensedStatusAsm(this.VendorId, this.DeviceTypeId, this.DeviceRevision) &&
                this.LoadObject(out varlist, "VariableList"))
            {
                // Only the dictionary values are used, each as a symbol name to read; the keys
                // play no part here.
                processVariableList = varlist as Dictionary<string, string>;
            }

            foreach (var pv in processVariableList)
            {
                // Item information supplies the label, unit, scale and display format of the
                // variable; symbol id 0 makes the lookup go by name.
                var result = ProcessReadEddlItem(new ReadEddlItemInformationRequestMessage(KnownFunctions.OnlineParameters.Id, 0, pv.Value));
                // Reads the one symbol directly from the device (UseDragonX false), so each
                // variable causes its own device read.
                var resultOneValue = GetItemValue(new GetItemValueRequestMessage(KnownFunctions.OnlineParameters.Id, new List<string>() { pv.Value }, false));
                var v = result.BaseItem as IVariable;
                // The single result for the requested symbol is interpreted as a 4-byte float,
                // scaled and formatted with the variable's display format.
                var value = this.ConvertByteToFloat(resultOneValue.Results.First().Value, v.misc.scale, v.display);
                variables.Add(
                    new CondensedStatusProcessVariables()
                    {
                        Label = v.label,
                        Unit = v.misc.unit,
                        Value = value
                    });
            }

            return new ReadCondensedStatusProcessVariablesResponseMessage(variables);
        }

        /// <summary>
        /// Formats the first four bytes as a scaled float; null input gives an empty string, and an
        /// empty display format falls back to "%g".
        /// </summary>
        private string ConvertByteToFloat(byte[] val, double scale, string display)
        {
            if (val == null)
            {
                return "";
            }

            StringBuilder dest = new StringBuilder();
            // BitConverter.ToSingle reads four bytes in machine byte order and throws if fewer
            // than four are present; the float is widened to double before scaling.
            double    dConv = BitConverter.ToSingle(val, 0) * scale;

            if (display.Equals(""))
            {
                display = "g";
            }

            // A char plus a string concatenates, so a display of "5.2f" becomes the C-style format
            // "%5.2f" that swprintf applies to the double.
            Msvcrt.swprintf(dest, '%' + display, dConv);

            return dest.ToString();
        }

        /// <summary>
        /// Copies DDS data for one symbol id between two DragonX instances; when source and target
        /// are the same, it reports success without calling the controller.
        /// </summary>
        internal Copy2DdsDataResponseMessage Copy2DdsData(Copy2DdsDataRequestMessage requestMessage)
        {
            bool result = true;
            if (requestMessage.SourceDragonXId == requestMessage.TargetDragonXId)
            {
                return new Copy2DdsDataResponseMessage(true);
            }
            YCommunicationController communicationController = this.CommunicationControllerInternal;
            result = communicationController.Copy2DdsData(requestMessage.SymId, requestMessage.SourceDragonXId, requestMessage.TargetDragonXId);
            return new Copy2DdsDataResponseMessage(result);
        }

        /// <summary>
        /// Opens a DTM UI function through the frame, modal or not as requested, unless that
        /// function is already running, in which case the frame shows a short notice instead.
        /// </summary>
        internal OpenUiFunctionResponsetMessage OpenUiFunction(OpenUiFunctionRequestMessage requestMessage)
        {
            IFrameUi frmUi = DtmComponent.FrameApplication.FrameUi;

            if (!IsFunctionRunning(requestMessage.FunctionId))
            {
                // The function id must be a key of KnownFunctions.DtmFunctions that maps to a
                // UiFunction; otherwise the lookup or the cast throws.
                UiFunction function = (UiFunction)KnownFunctions.DtmFunctions[requestMessage.FunctionId];
                if (frmUi != null)
                {
                    if (requestMessage.IsModal)
                    {
                        // The open is started asynchronously and the callback only completes it;
                        // this method does not wait, and the response carries no result of the
                        // open.
                        frmUi.BeginOpenDtmUiModal(function, (result) => frmUi.EndOpenDtmUiModal(result), null);
                    }
                    else
                    {
                        frmUi.BeginOpenDtmUi(function, (result) => frmUi.EndOpenDtmUi(result), null);
                    }
                }
            }
            else
            {
                // This branch uses frmUi without the null check that the open branch has.
                frmUi.ShowMessageBox("Already opened.");
            }

            // The response is empty whether the function was opened, refused or skipped because
            // the frame has no UI.
            OpenUiFunctionResponsetMessage retMsg = new OpenUiFunctionResponsetMessage();
            return retMsg;
        }

        /// <summary>
        /// Closes the UI instance named by the request's invoke id, but only while its function id
        /// is reported as running; otherwise nothing happens and an empty response is still
        /// returned.
        /// </summary>
        internal CloseUiFunctionResponsetMessage CloseUiFunction(CloseUiFunctionRequestMessage requestMessage)
        {
            IFrameUi frmUi = DtmComponent.FrameApplication.FrameUi;
            if (IsFunctionRunning(requestMessage.FunctionId))
            {
                if (frmUi != null)
                {
                    // As with opening, the close is only started here; completion runs in the
                    // callback.
                    frmUi.BeginCloseDtmUi(requestMessage.InvokeId, (result) => frmUi.EndCloseDtmUi(result), null);
                }
            }

            CloseUiFunctionResponsetMessage retMsg = new CloseUiFunctionResponsetMessage();
            return retMsg;
        }

        /// <summary>
        /// Asks the controller to drop its stored item list so that later reads fetch fresh data.
        /// </summary>
        internal DeviceDtm.Dtm.Messages.ClearStoredListResponseMessage ProcessClearStoredList(DeviceDtm.Dtm.Messages.ClearStoredListRequestMessage requestMessage)
        {
            YCommunicationController communicationController = this.CommunicationControllerInternal;
            communicationController.ClearStoredList();
            return new DeviceDtm.Dtm.Messages.ClearStoredListResponseMessage();
        }

        /// <summary>
        /// Creates the DragonX instance for the given function id; nothing is done when the
        /// controller is not a GenericDeviceCommunicationController.
        /// </summary>
        internal DeviceDtm.Dtm.Messages.CreateDragonXResponseMessage ProcessCreateDragonX(DeviceDtm.Dtm.Messages.CreateDragonXRequestMessage requestMessage)
        {
            GenericDeviceCommunicationController communicationController = this.CommunicationController as GenericDeviceCommunicationController;
            if (communicationController != null)
            {
                communicationController.CreateDragonX(requestMessage.FunctionId);
            }

            return new DeviceDtm.Dtm.Messages.CreateDragonXResponseMessage();
        }

        /// <summary>
        /// Builds the online-operation helper, the HART network data and the functions manager; the
        /// functions manager is created with this model and is used later by CreateFunctions,
        /// OnlineFunctions and the UI registration methods.
        /// </summary>
        public YDeviceModel(Guid activeDeviceType)
            : base(activeDeviceType)
        {
            this._OnlineOperations = new YOnlineOperation(this, this.DtmComponent);
            // The network data is chosen from the device type id by CreateNetWorkData and handed
            // to the container that the base class owns.
            NetworkData<HartNetworkData> networkData = this.CreateNetWorkData();
            this._NetworkDataContainer.SetNetworkData(networkData);
            this.DtmFunctionsManager = new YDtmFunctionsManager(this.VendorId, this.DeviceTypeId, this);
        }

        /// <summary>
        /// Parses DeviceTypeId as hexadecimal; a value above 0xFF selects HartNetworkData(7,
        /// polling 0..63), anything else HartNetworkData(5, polling 0..15).
        /// </summary>
        private NetworkData<HartNetworkData> CreateNetWorkData()
        {
            // Convert.ToInt32 with base 16 throws FormatException for text that is not hex, so a
            // malformed device type id stops construction.
            int shortFrameAddress = Convert.ToInt32(this.DeviceTypeId, 16);
            // For example "0100" parses to 256 and takes the first branch, while "A5" parses to
            // 165 and takes the second.
            if (shortFrameAddress > 0xff)
            {
                NetworkData<HartNetworkData> networkData = new NetworkData<HartNetworkData>(0, new HartNetworkData(7, HartNetworkData.PollingAddressRangeSelection.ZeroToSixtyThree));
                return networkData;
            }
            else
            {
                NetworkData<HartNetworkData> networkData = new NetworkData<HartNetworkData>(0, new HartNetworkData(5, HartNetworkData.PollingAddressRangeSelection.ZeroToFifteen));
                return networkData;
            }
        }

        /// <summary>
        /// Builds the function menu and the custom settings from FunctionInfo.xml in the device
        /// config folder; on any exception it falls back to the base class menu, and settings
        /// already written to _customInfo before the failure remain.
        /// </summary>
        protected override FunctionInfo CreateFunctions()
        {
            FunctionInfo retFuncInfo = null;

            try
            {
                FdtList<FunctionItem> funcs = new FdtList<FunctionItem>();

                // Kept as the default unless the XML names a default function id that
                // KnownFunctions.DtmFunctions knows.
                int defaultFunction = KnownFunctions.OfflineParameters.Id;              // default

                // Get Configuration file's path
                string sAssemblyFullPathMethodInfo = System.Reflection.Assembly.GetExecutingAssembly().Location;
                string moduleName = System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name;
                string temp = sAssemblyFullPathMethodInfo.Replace(moduleName, "");

                // The file name is fixed; only the folder comes from CreateDeviceConfigFolderPath.
                string m_strXmlPathSetting = @CreateDeviceConfigFolderPath() + "\\" + "FunctionInfo" + ".xml";

                // Get Configuration from XML file
                XmlDocument doc = new XmlDocument();
                // A missing or malformed file throws here and sends control to the catch, which
                // returns the base menu.
                doc.Load(m_strXmlPathSetting);

                // ////Configuration data////
                XmlNodeList supportedNodeList = doc.GetElementsByTagName("SupportedFunctions");
                foreach (XmlNode supportedNode in supportedNodeList)
                {
                    foreach (System.Xml.XmlNode childNode in supportedNode)
                    {
                        // Each child of every SupportedFunctions element must have an id
                        // attribute; a missing attribute or a non-numeric id throws and ends the
                        // whole XML pass.
                        int funcID = int.Parse(childNode.Attributes.GetNamedItem("id").Value);
                        if (KnownFunctions.DtmFunctions.ContainsKey(funcID))
                        {
                            FunctionItem functionItem = KnownFunctions.DtmFunctions[funcID];

                            // Only the exact text "true" enables an item or makes it visible; any
                            // other value, including "True", counts as false.
                            functionItem.Enabled = (childNode.Attributes.GetNamedItem("enabled").Value == "true");
                            functionItem.Hidden = !(childNode.Attributes.GetNamedItem("visible").Value == "true");
                            funcs.Add(functionItem);
                        }
                    }
                }

                // Default function
                XmlNodeList defaultFunctionNodeList = doc.GetElementsByTagName("DefaultFunction");
                // Only the first child of the first DefaultFunction element is read; if there is
                // no such element the indexer gives null and the fallback in the catch is used.
                XmlNode defaultFunctionNode = defaultFunctionNodeList[0].FirstChild;
                int funcIDTmp = int.Parse(defaultFunctionNode.Attributes.GetNamedItem("id").Value);
                if (KnownFunctions.DtmFunctions.ContainsKey(funcIDTmp))
                {
                    defaultFunction = funcIDTmp;
                }

                // Get AFP functions
                if (!this.DeviceRevisionResolved)
                {
                    (this.DtmFunctionsManager as YDtmFunctionsManager).initializeAFP();
                }

                // AFP items are appended after the XML items, so they appear later in the menu;
                // initializeAFP runs first only while the device revision is not yet resolved.
                FunctionInfo afpFunctInfo = (this.DtmFunctionsManager as YDtmFunctionsManager).getAFPDtmFunctionInfos();
                if (afpFunctInfo.FunctionItems != null)
                {
                    foreach (FunctionItem functionItem in afpFunctInfo.FunctionItems)
                    {
                        funcs.Add(functionItem);
                    }
                }

                // Message types that AFP functions exchange are registered as known UI message
                // types so that the frame can carry them.
                IEnumerable<Type> knownTypes = (this.DtmFunctionsManager as YDtmFunctionsManager).GetKnownTypes();

                if (knownTypes != null)
                {
                    foreach (Type knownType in knownTypes)
                    {
                        this.AddKnownUiMessageType(knownType);
                    }
                }

                // Every CommunicationOption element overwrites the same three flags, so when there
                // are several the last one wins; all three attributes must be present.
                XmlNodeList commNodeList = doc.GetElementsByTagName("CommunicationOption");
                foreach (XmlNode commNode in commNodeList)
                {
                    // UseCache, UseReadBack and UseBundle are used later, for example by
                    // SetItemValue when writing offline parameters and deciding whether to read
                    // values back.
                    bool cache = commNode.Attributes.GetNamedItem("cache").Value == "true";
                    bool readback = commNode.Attributes.GetNamedItem("readback").Value == "true";
                    bool bundle = commNode.Attributes.GetNamedItem("bundle").Value == "true";

                    this._customInfo.CommunicationOption.UseCache = cache;
                    this._customInfo.CommunicationOption.UseReadBack = readback;
                    this._customInfo.CommunicationOption.UseBundle = bundle;
                }

                // Copies the revision-switch settings; each child element of the switch adds its
                // inner text to SelectDevRevList.
                XmlNodeList devRevSwitchNodeList = doc.GetElementsByTagName("DeviceRevisionSwitch");
                foreach (XmlNode devRevSwitchNode in devRevSwitchNodeList)
                {
                    string defaultDevRev = devRevSwitchNode.Attributes.GetNamedItem("defaultDeviceRevision").Value;
                    string devType = devRevSwitchNode.Attributes.GetNamedItem("deviceType").Value;
                    bool enabled = devRevSwitchNode.Attributes.GetNamedItem("enabled").Value == "true";

                    this._customInfo.DevRevSwitch.DefaultDevRev = defaultDevRev;
                    this._customInfo.DevRevSwitch.DevType = devType;
                    this._customInfo.DevRevSwitch.Enabled = enabled;

                    foreach (XmlNode selectDevRevListNode in devRevSwitchNode)
                    {
                        this._customInfo.DevRevSwitch.SelectDevRevList.Add(selectDevRevListNode.InnerText);
                    }
                }

                // The selected revision always mirrors the current DeviceRevision, which is why
                // ResetFunctions sets the revision before calling this method.
                this._customInfo.DevRevSwitch.SelectedDevRev = this.DeviceRevision;

                //// Custom items ////
                var customItemNodeList = doc.GetElementsByTagName("CustomItems");
                // Custom items are cleared and rebuilt on every call, so the XML is the only
                // source of this list.
                this._customInfo.CustomItems.Clear();

                foreach (XmlNode customItemNode in customItemNodeList)
                {
                    foreach (XmlNode childNode in customItemNode)
                    {
                        // Missing or empty attributes fall back to readback "true", visible "true"
                        // and an empty sym_name through GetXmlAttributeValue.
                        var useReadBack = this.GetXmlAttributeValue(childNode, "readback", "true") == "true";
                        var visible     = this.GetXmlAttributeValue(childNode, "visible", "true") == "true";
                        string sym_name = this.GetXmlAttributeValue(childNode, "sym_name", "");

                        this._customInfo.CustomItems.Add(new CustomItem() { Visible = visible, sym_name = sym_name, UseReadBack = useReadBack });
                    }
                }

                // Built only when every step above succeeded; any exception skips this and uses
                // the base menu.
                retFuncInfo = new FunctionInfo()
                {
                    FunctionItems = funcs,
                    DefaultFunctionId = defaultFunction
                };
            }
            catch (Exception)
            {
                // The fallback covers every exception type, including missing attributes and parse
                // errors, not only file errors.
                retFuncInfo = base.CreateFunctions();
            }

            return retFuncInfo;
        }

        /// <summary>
        /// SFP機能が開く時の処理
        /// </summary>
        /// <param name="functionId">機能ID</param>
        /// <param name="invokeId">InvokeID</param>
        public override void RegisterUserInterface(int functionId, Guid invokeId)
        {
            // After the base and the functions manager register the new UI, the method checks
            // whether OfflineParameters has any running instance; if it has none, or the UI being
            // opened is OfflineParameters itself, nothing more is done.
            base.RegisterUserInterface(functionId, invokeId);

            (this.DtmFunctionsManager as YDtmFunctionsManager).RegisterFunction(functionId, invokeId);

            Guid[] runningOnlineInvokeId = this.GetRunningOnlineFunctionInvokeId(KnownFunctions.OfflineParameters.Id);

            if (runningOnlineInvokeId.Length == 0 || functionId == KnownFunctions.OfflineParameters.Id)
            {
                return;
            }

            // The offline AFP function ids; when the manager returns null there is nothing to
            // compare against.
            int[] runningOnlineFuncId = (this.DtmFunctionsManager as YDtmFunctionsManager).getOfflineFunctionsforAFP();
            if (runningOnlineFuncId == null)
            {
                return;
            }

            //- オンラインでプロセス変数様式が開くとき、
            //- オフラインでも開いていなければ、
            //- メッセージボックスを開く。
            foreach (int offlineFuncId in runningOnlineFuncId)
            {
                // Matches only if the UI being opened is one of those offline AFP functions.
                if (offlineFuncId == functionId)
                {
                    var functioInfo = (this.DtmFunctionsManager as YDtmFunctionsManager).getAFPDtmFunctionInfos();

                    // The opened invoke id must be among the running instances of that function id
                    // for the warning path to be taken.
                    Guid[] runningOfflineInvokeId = this.GetRunningOnlineFunctionInvokeId(offlineFuncId);

                    foreach (var offlineInvokeId in runningOfflineInvokeId)
                    {
                        if (invokeId.Equals(offlineInvokeId))
                        {
                            foreach (FunctionItem functionItem in functioInfo.FunctionItems)
                            {
                                ExecutableFunction executableFunction = functionItem as ExecutableFunction;
                                // Only an executable AFP item with this function id whose label
                                // contains "Flow Configuration Wizard" triggers the warning; other
                                // offline AFP functions open normally.
                                if (executableFunction != null &&
                                    executableFunction.FunctionId == offlineFuncId &&
                                    !string.IsNullOrEmpty(functionItem.Label) &&
                                    functionItem.Label.Contains("Flow Configuration Wizard"))
                                {
                                    // The first callback shows the warning; the second runs when
                                    // the operation ends and closes the UI that was just opened,
                                    // using the same function id and invoke id.
                                    DtmOperation operation = new DtmOperation("YDeviceModel.RegisterUserInterface",
                                                                               asyncOperationContext =>
                                                                              {
                                                                                  ShowMessageBoxRequestMessage requestMessage = new ShowMessageBoxRequestMessage(offlineFuncId,
                                                                                                                                                               DeviceDtm.Dtm.Properties.Resources.WARNING_EXECUTE_FCW,
                                                                                                                                                               "",
                                                                                                                                                               MessageBoxButton.OK,
                                                                                                                                                               MessageBoxImage.Warning);
                                                                                  this.ShowMessageBox(requestMessage);
                                                                              },
                                                                              result =>
                                                                              {
                                                                                  // Close offline function
                                                                                  CloseUiFunctionRequestMessage requestMessage = new CloseUiFunctionRequestMessage(functionId, new InvokeId(invokeId), false);
                                                                                  this.CloseUiFunction(requestMessage);
                                                                              });

                                    // Started asynchronously so that registration returns at once;
                                    // the message box and the close happen later on the operation.
                                    this.DtmComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Asynchronous);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unregisters the UI from the base class first, then removes its invoke id from the
        /// functions manager.
        /// </summary>
        public override void UnregisterUserInterface(Guid invokeId)
        {
            base.UnregisterUserInterface(invokeId);

            (this.DtmFunctionsManager as YDtmFunctionsManager).UnregisterFunction(invokeId);
        }

        /// <summary>
        /// Function ids that count as online functions: a fixed set of eleven known functions
        /// followed by the online AFP function ids in the order the manager returns them;
        /// duplicates are not removed.
        /// </summary>
        protected override IEnumerable<int> OnlineFunctions
        {
            get
            {
                int[] res = new int[]
                {
                    KnownFunctions.OnlineParameters.Id,
                    KnownFunctions.OfflineParameters.Id,
                    KnownFunctions.WpfDeviceStatusFunction.Id,
                    KnownFunctions.WpfLoopTestFunction.Id,
                    KnownFunctions.WpfWriteProtectFunction.Id,
                    KnownFunctions.WpfService1Function.Id,
                    KnownFunctions.WpfService2Function.Id,
                    KnownFunctions.WpfTORSADEXFunction.Id,
                    KnownFunctions.WpfSignalCharacterizerFunction.Id,
                    KnownFunctions.CondensedStatusConfigurationFunction.Id,
                    KnownFunctions.WpfTCUserTableFunction.Id
                };

                // Asked on every read of the property, so AFP functions added or removed later are
                // reflected.
                var afpOnlineFunctions = (this.DtmFunctionsManager as YDtmFunctionsManager).getOnlineFunctionsforAFP();

                if (afpOnlineFunctions != null)
                {
                    foreach (int afpOnlineFunction in afpOnlineFunctions)
                    {
                        // The array grows by one element per AFP id; with three AFP ids the result
                        // has 14 entries.
                        System.Array.Resize(ref res, res.Length + 1);
                        res[res.Length - 1] = afpOnlineFunction;
                    }
                }

                return res;
            }
        }

        /// <summary>
        /// The controller gets this model as its owner; RepeatDeviceTypeCheck is set to false.
        /// </summary>
        protected override ICommunicationController CreateCommunicationController()
        {
            return new YCommunicationController(this.DtmComponent, this) { RepeatDeviceTypeCheck = false };
        }

        /// <summary>
        /// Picks a handler by the runtime type of the request, testing the branches in order; types
        /// not listed go to the base class. Some AFP request types derive from the plain types (the
        /// GetItemValue and SetItemValue branches cast them to the plain type), so their branches
        /// must stay above the plain ones.
        /// </summary>
        protected override DtmResponseMessage ProcessUiMessage(DtmRequestMessage requestMessage, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback, DtmOperationContext asyncOperationContext, DtmOperationCancellationToken cancellationToken)
        {
            DtmResponseMessage responseMessage = null;
            // Plain item-information reads are tested first and return straight away.
            if (requestMessage is ReadEddlItemInformationRequestMessage)
            {
                responseMessage = this.ProcessReadEddlItem(requestMessage as ReadEddlItemInformationRequestMessage);

                // Returning here and falling through to the common return give the same result;
                // the early return only skips the other tests.
                return responseMessage;
            }
            else if (requestMessage is GetCustomInfoRequestMessage)
            {
                responseMessage = new GetCustomInfoResponseMessage(this._customInfo);
            }
            else if (requestMessage is SetCustomInfoRequestMessage)
            {
                // Only the selected device revision is taken from the incoming custom info; the
                // other fields of the request are not copied into _customInfo here.
                SetCustomInfoRequestMessage requestMsg = (SetCustomInfoRequestMessage)requestMessage;
                // Rebuilding the functions first makes the menu and the custom settings follow the
                // new revision before the dataset records it.
                this.ResetFunctions(requestMsg.CustomInfo.DevRevSwitch.SelectedDevRev);

                this.DeviceRevision = requestMsg.CustomInfo.DevRevSwitch.SelectedDevRev;

                this.DtmConfigurationItemData.DevRev = this.DeviceRevision;
                YDeviceDataset dataset = this.Dataset as YDeviceDataset;
                dataset.DtmConfigurationItemData = this.DtmConfigurationItemData;

                // Marks the instance data as changed in its device type and copies that state into
                // the dataset before saving, so the frame sees the change.
                InstanceDataDummy instanceData = this.InstanceData as InstanceDataDummy;
                instanceData.SetModifiedInDtm(ModificationInDtm.DeviceType);
                this.Dataset.ModifiedInDtm = instanceData.ModifiedInDtm;

                // The dataset is persisted under the same key that ProcessApply, SetDatasetValue
                // and ReadDataFromDevice use.
                this.SavePersistentData("Welbetor_Devce_Dataset", this.Dataset);

                responseMessage = new SetCustomInfoResponseMessage(true);
            }
            else if (requestMessage is ReadEddlItemInformationRequestMessageAFP)
            {
                var requestMessageAFP = (ReadEddlItemInformationRequestMessageAFP)requestMessage;
                var responseMessageAFP = new ReadEddlItemInformationResponseMessageAFP();

                // Each symbol is looked up by name (symbol id 0) under the request's function id,
                // and its response is stored in the same order as the symbol names.
                foreach (string symName in requestMessageAFP.SymNames)
                {
                    var requestMsg = new DeviceDtm.Dtm.Messages.ReadEddlItemInformationRequestMessage(requestMessageAFP.FunctionId, 0, symName);
                    responseMessage = this.ProcessReadEddlItem(requestMsg);

                    // Every symbol name must be a key of the request's Ids; a missing key throws
                    // KeyNotFoundException, and a repeated symbol name throws from Dictionary.Add.
                    responseMessageAFP.Ids.Add(symName, requestMessageAFP.Ids[symName]);
                    var responseMsgParm = responseMessage as ReadEddlItemInformationResponseMessage;
                    responseMessageAFP.ResponseMessages.Add(responseMsgParm);
                }

                responseMessage = responseMessageAFP;
            }
            else if (requestMessage is GetItemValueRequestMessageAFP)
            {
                // The AFP request is handled as a plain GetItemValue request, and its Ids are
                // added to the results so the caller can match each value to its sender.
                var res = this.GetItemValue(requestMessage as DeviceDtm.Dtm.Messages.GetItemValueRequestMessage);
                responseMessage = new GetItemValueResponseMessageAFP(
                    (requestMessage as DeviceDtm.Dtm.Messages.GetItemValueRequestMessageAFP).Ids,
                    res.Results,
                    res.ResponseCodes,
                    res.DeviceStatuses,
                    res.CommunicationError);

                // Returns at once, like the first branch, instead of reaching the common return.
                return responseMessage;
            }
            else if (requestMessage is GetDatasetValueRequestMessageAFP)
            {
                responseMessage = this.GetDatasetValue(requestMessage as GetDatasetValueRequestMessageAFP);
            }
            else if (requestMessage is SetDatasetValueRequestMessageAFP)
            {
                responseMessage = this.SetDatasetValue(requestMessage as SetDatasetValueRequestMessageAFP);
            }
            else if (requestMessage is GetItemValueRequestMessage)
            {
                responseMessage = this.GetItemValue(requestMessage as DeviceDtm.Dtm.Messages.GetItemValueRequestMessage);
            }
            else if (requestMessage is GetItemValueRequestConcatenateMessage)
            {
                responseMessage = this.GetItemValueConcatenate(requestMessage as GetItemValueRequestConcatenateMessage);
            }
            else if (requestMessage is SetItemValueRequestMessageAFP)
            {
                SetItemValueRequestMessageAFP requestMsg = requestMessage as SetItemValueRequestMessageAFP;
                // For OfflineParameters the dataset is saved through ProcessApply before the
                // write, so pending offline edits are persisted even if the write fails.
                if (requestMsg.FunctionId == KnownFunctions.OfflineParameters.Id)
                {
                    this.ProcessApply();
                }
                responseMessage = this.SetItemValue(requestMessage as SetItemValueRequestMessageAFP);
            }
            else if (requestMessage is SetItemValueRequestMessage)
            {
                var requestMsg = requestMessage as SetItemValueRequestMessage;
                if (requestMsg.FunctionId == KnownFunctions.OfflineParameters.Id)
                {
                    this.ProcessApply();
                }
                responseMessage = this.SetItemValue(requestMessage as SetItemValueRequestMessage);
            }
            else if (requestMessage is PreSetItemValueRequestMessage)
            {
                responseMessage = this.PreSetItemValue(requestMessage as PreSetItemValueRequestMessage);
            }
            else if (requestMessage is ReadDeviceInformationRequestMessage)
            {
                responseMessage = this.ProcessReadDeviceInfo(requestMessage as ReadDeviceInformationRequestMessage);
            }
            else if (requestMessage is ReadDeviceConfigFolderRequestMessage)
            {
                responseMessage = this.ProcessReadDeviceConfigFolder(requestMessage as ReadDeviceConfigFolderRequestMessage);
            }
            else if (requestMessage is ReadConfigFolderRequestMessage)
            {
                responseMessage = this.ProcessReadConfigFolder(requestMessage as ReadConfigFolderRequestMessage);
            }
            else if (requestMessage is ClearStoredListRequestMessage)
            {
                responseMessage = this.ProcessClearStoredList(requestMessage as ClearStoredListRequestMessage);
            }
            else if (requestMessage is CreateDeviceRequestMessage)
            {
                responseMessage = this.ProcessCreateDevice(requestMessage as CreateDeviceRequestMessage);
            }
            else if (requestMessage is CreateDragonXRequestMessage)
            {
                responseMessage = this.ProcessCreateDragonX(requestMessage as CreateDragonXRequestMessage);
            }
            else if (requestMessage is StartMethodRequestMessage)
            {
                responseMessage = this.ProcessStartMethod(requestMessage as StartMethodRequestMessage);
            }
            else if (requestMessage is EnableStartMethodRequestMessage)
            {
                responseMessage = this.GetEnableMethodStart(requestMessage as EnableStartMethodRequestMessage);
            }
            else if (requestMessage is GetItemValueRequestCommandMessageAFP)
            {
                responseMessage = this.GetItemValueCommand(requestMessage as GetItemValueRequestCommandMessageAFP);
            }
            else if (requestMessage is GetItemValueRequestCommandMessage)
            {
                responseMessage = this.GetItemValueCommand(requestMessage as GetItemValueRequestCommandMessage);
            }
            else if (requestMessage is GetItemValueRequestCommandConcatenateMessage)
            {
                responseMessage = this.GetItemValueCommandConcatenate(requestMessage as GetItemValueRequestCommandConcatenateMessage);
            }
            else if (requestMessage is GetSymbolIdRequestMessage)
            {
                responseMessage = this.GetSymbolId(requestMessage as GetSymbolIdRequestMessage);
            }
            else if (requestMessage is GetDatasetValueRequestMessage)
            {
                responseMessage = this.GetDatasetValue(requestMessage as GetDatasetValueRequestMessage);
            }
            else if (requestMessage is SetDatasetValueRequestMessage)
            {
                responseMessage = this.SetDatasetValue(requestMessage as SetDatasetValueRequestMessage);
            }
            else if (requestMessage is SetDatasetRefValueRequestMessage)
            {
                responseMessage = this.SetDatasetRefValue(requestMessage as SetDatasetRefValueRequestMessage);
            }
            else if (requestMessage is OpenUiFunctionRequestMessage)
            {
                responseMessage = this.OpenUiFunction(requestMessage as OpenUiFunctionRequestMessage);
            }
            else if (requestMessage is TriggerMethodInfoRequestMessage)
            {
                responseMessage = this.TriggerMethodInfo(requestMessage as TriggerMethodInfoRequestMessage);
            }
            else if (requestMessage is MethodResultsUpdateRequestMessage)
            {
                responseMessage = this.UpdateMethodResult(requestMessage as MethodResultsUpdateRequestMessage);
            }
            else if (requestMessage is ReadEddlItemInformationEventRequestMessage)
            {
                responseMessage = this.ProcessReadEddlItem2(requestMessage as ReadEddlItemInformationEventRequestMessage);
            }
            else if (requestMessage is ShowMessageBoxRequestMessage)
            {
                responseMessage = this.ShowMessageBox(requestMessage as ShowMessageBoxRequestMessage);
            }
            else if (requestMessage is CloseUiFunctionRequestMessage)
            {
                responseMessage = this.CloseUiFunction(requestMessage as CloseUiFunctionRequestMessage);
            }
            else if (requestMessage is Copy2DdsDataRequestMessage)
            {
                responseMessage = this.Copy2DdsData(requestMessage as Copy2DdsDataRequestMessage);
            }
            else if (requestMessage is ReadEddlItemInformationOfflineRequestMessage)
            {
                responseMessage = this.ProcessExtendReadEddlItem(requestMessage as ReadEddlItemInformationOfflineRequestMessage);
            }
            else if (requestMessage is ApplyActionRequestMessage)
            {
                this.ProcessApply();
                return new ApplyActionResponseMessage();
            }
            else if (requestMessage is SetUIGeoIdRequestMessage)
            {
                // Passes the client's geographic id to the native wrapper and returns an empty
                // response; nothing is stored in this model.
                DllWrapper.WrapSetUserGeoID((requestMessage as SetUIGeoIdRequestMessage).ClientGeoId);
                return new SetUIGeoIdResponseMessage();
            }
            else if (requestMessage is RefreshUnitRelationRequestMessage)
            {
                responseMessage = this.RefreshUnitRelation(requestMessage as RefreshUnitRelationRequestMessage);
            }
            else if (requestMessage is GetWriteProtectValueRequestMessage)
            {
                responseMessage = this.GetWriteProtectValue(requestMessage as GetWriteProtectValueRequestMessage);
            }
            else if (requestMessage is GetCondensedStatusConfigDataRequestMessage)
            {
                responseMessage = this.GetCondensedStatusConfigData(requestMessage as GetCondensedStatusConfigDataRequestMessage);
            }

            // ApplicationCommonCACP用　Start
            else if (requestMessage is Welbetor.IA.Dtm.AdvanceFunction.DataTypes.AdvancedFunctionDtmRequestMessage)
            {
                // AdvancedFunction requests are routed to the AFP function registered under their
                // invoke id; if none is registered, the response stays null.
                Guid invokeId = (requestMessage as Welbetor.IA.Dtm.AdvanceFunction.DataTypes.AdvancedFunctionDtmRequestMessage).InvokeId;

                Welbetor.IA.Dtm.AdvanceFunction.Interface.IYDtmFunction function = (this.DtmFunctionsManager as YDtmFunctionsManager).GetFunction(invokeId);
                if (function != null)
                {
                    // Begin and End are called back to back, so the forwarding is synchronous;
                    // only the first response of the list is returned.
                    var asyncResult = function.BeginSendMessages(new FdtList<DtmRequestMessage> { requestMessage }, progressCallback, null, null);
                    var resultList = function.EndSendMessages(asyncResult);
                    if (resultList != null)
                    {
                        responseMessage = resultList[0];
                    }
                }
            }
            else if (requestMessage is ReadCondensedStatusProcessVariablesRequestMessage)
            {
                responseMessage = this.ReadCondensedStatusProcessVariables(requestMessage as ReadCondensedStatusProcessVariablesRequestMessage);
            }
            else
            {
                // Unknown request types are handled by the base class; its result is returned
                // unchanged.
                responseMessage = base.ProcessUiMessage(requestMessage, progressCallback, asyncOperationContext, cancellationToken);
                return responseMessage;
            }

            // ApplicationCommonCACP用　End
            return responseMessage;
        }

        public override Fdt.Dtm.IOnlineOperation OnlineOperations
        {
            get { return this._OnlineOperations; }
        }

        /// <summary>
        /// Casts the base controller to YCommunicationController; an InvalidCastException is thrown
        /// if the controller is of another type, so every caller depends on
        /// CreateCommunicationController.
        /// </summary>
        private YCommunicationController CommunicationControllerInternal
        {
            get { return (YCommunicationController)this.CommunicationController; }
        }
        private YOnlineOperation _OnlineOperations { get; set; }

        /// <summary>
        /// Makes the base method callable as internal from other types in this assembly; the
        /// optional error message is passed on unchanged.
        /// </summary>
        internal void DisableOnlineFunctions(string errorMessage = null)
        {
            base.DisableOnlineFunctions(errorMessage);
        }

        public override void Initialize(IDtmComponent dtmComponent, DatasetState datasetState, FdtList<Fdt.Frame.ChangedTopologyNodes> newChildTopology, Fdt.ProgressCallback progressCallback)
        {
            base.Initialize(dtmComponent, datasetState, newChildTopology, progressCallback);
        }

        /// <summary>
        /// Saves the dataset and marks the device type as changed, but only when at least one
        /// offline variable exists; with an empty offline dictionary nothing is written.
        /// </summary>
        protected void ProcessApply()
        {
            YDeviceDataset dataset = this.Dataset as YDeviceDataset;

            if (dataset.OfflineVariables.Count != 0)
            {
                InstanceDataDummy instanceData = this.InstanceData as InstanceDataDummy;
                instanceData.SetModifiedInDtm(ModificationInDtm.DeviceType);
                dataset.ModifiedInDtm = instanceData.ModifiedInDtm;                
                this.SavePersistentData("Welbetor_Devce_Dataset", dataset);
            }
        }

        /// <summary>
        /// Turns size bytes into a signed integer, multiplies by scale, rounds and formats it; an
        /// empty display format becomes "%d".
        /// </summary>
        protected string ConvertBytesToInt(uint size, double scale, string display, ref byte[] bytes)
        {
            // Rounds size up to a multiple of four: size 1 or 3 gives 4, size 5 gives 8, so the
            // buffer can hold a 32-bit read.
            uint sV = ((size - 1) / 4 + 1) * 4;

            byte[] varByte = new byte[size];

            System.Array.Copy(bytes, 0, varByte, 0, size);
            // The value is read little-endian and the padding is filled from the sign bit, so a
            // short signed value is sign-extended. Example: the single byte 0xFF reads as -1.
            System.Array.Resize(ref varByte, (int)sV);
            if ((varByte[size - 1] & 0x80) != 0)
            {
                for (uint i = size; i < sV; i++)
                {
                    varByte[i] = 0xFF;
                }
            }

            // Only the first four bytes are read whatever the padded length, so sizes above four
            // keep just their low four bytes, little-endian.
            int    dConv = BitConverter.ToInt32(varByte, 0);
            double nvConv = (double)dConv * scale;
            // Convert.ToInt32 rounds to the nearest integer with ties to even: raw 5 with scale
            // 0.5 gives 2.5, which becomes 2; results outside the int range throw
            // OverflowException.
            int    iConv = Convert.ToInt32(nvConv);

            if (display.Equals(""))
            {
                display = "d";
            }

            StringBuilder dest = new StringBuilder();

            Msvcrt.swprintf(dest, '%' + display, iConv);

            return dest.ToString();
        }

        /// <summary>
        /// Like ConvertBytesToInt but unsigned: padding bytes stay zero, so no sign extension takes
        /// place, and an empty display format becomes "%u".
        /// </summary>
        protected string ConvertBytesToUint(uint size, double scale, string display, ref byte[] bytes)
        {
            uint sV = ((size - 1) / 4 + 1) * 4;

            byte[] varByte = new byte[size];

            System.Array.Copy(bytes, 0, varByte, 0, size);
            // Example: size 2 with bytes 0x34 0x12 pads to 34 12 00 00 and reads as 0x1234, which
            // is 4660.
            System.Array.Resize(ref varByte, (int)sV);

            uint    iConv = BitConverter.ToUInt32(varByte, 0);
            double nvConv = (double)iConv * scale;
            // Convert.ToUInt32 also rounds ties to even, and throws OverflowException for a
            // negative scaled value or one above uint.MaxValue.
            uint    lConv = Convert.ToUInt32(nvConv);

            if (display.Equals(""))
            {
                display = "u";
            }

            StringBuilder dest = new StringBuilder();

            Msvcrt.swprintf(dest, '%' + display, lConv);

            return dest.ToString();
        }

        /// <summary>
        /// Reads the bytes as an unsigned 32-bit integer, multiplies by scale and formats the
        /// result as a float; an empty display format becomes "%f". It also serves
        /// ConvertBytesToTimeValueStr when the scale is not 1.
        /// </summary>
        protected string ConvertBytesToFloat(uint size, double scale, string display, ref byte[] bytes)
        {
            uint sV = ((size - 1) / 4 + 1) * 4;

            byte[] varByte = new byte[size];

            System.Array.Copy(bytes, 0, varByte, 0, size);
            System.Array.Resize(ref varByte, (int)sV);

            // The bytes are taken as an integer, not as IEEE float bits: raw 10 with scale 0.1
            // gives 1.0, formatted by "%f" as "1.000000".
            uint iConv  = BitConverter.ToUInt32(varByte, 0);
            double iTmp = ((double)iConv * scale);

            float fConv = Convert.ToSingle(iTmp);

            if (display.Equals(""))
            {
                display = "f";
            }

            StringBuilder dst = new StringBuilder();

            Msvcrt.swprintf(dst, '%' + display, fConv);

            return dst.ToString();
        }

        /// <summary>
        /// Builds a date from three bytes, day in byte 0, month in byte 1 and year minus 1900 in
        /// byte 2, and returns it in the current culture's short date format.
        /// </summary>
        private string ConvertBytesToDateStr(ref byte[] bytes, int byteSize)
        {
            string strYmd = "";

            // A zero day, month or year byte means no date, and an empty string is returned; fewer
            // than three bytes throw IndexOutOfRangeException.
            if (bytes[0] == 0x00 || bytes[1] == 0x00 || bytes[2] == 0x00)
            {
                return strYmd.Trim(new char[] { '\0' });
            }

            try
            {
                // A day or month outside the calendar, such as month 13, makes the DateTime
                // constructor throw; the empty catch leaves the result empty.
                DateTime dtm = new DateTime((int) bytes[2] + 1900, (int) bytes[1], (int) bytes[0]);

                strYmd = dtm.ToShortDateString();
            }
            catch
            {
            }

            return strYmd.Trim(new char[] { '\0' });
        }

        /// <summary>
        /// Formats a time value: with a scale other than 1 it is shown as a scaled number,
        /// otherwise as hours, minutes and seconds from a count of 1/32000 second units.
        /// </summary>
        protected string ConvertBytesToTimeValueStr(uint size, double scale, string display, ref byte[] bytes)
        {
            string strHMS = "";

            if (bytes.Length < 1 && 4 > bytes.Length)
            {
                return strHMS.Trim(new char[] { '\0' });
            }

            // The exact comparison with 1d decides the format; any other scale, even 0.999, takes
            // the numeric path.
            if (scale != 1d)
            {
                strHMS = this.ConvertBytesToFloat(size, scale, display, ref bytes);
            }
            else
            {
                try
                {
                    // Reads the first four bytes in machine byte order; fewer than four bytes
                    // throw, and the empty catch leaves the text empty.
                    uint iVal = BitConverter.ToUInt32(bytes, 0);

                    // Example: raw 119200000 divided by 32000 is 3725 seconds, which gives 62
                    // minutes and 1 hour before the remainders are taken.
                    uint iSec = iVal / TS_SEC_SCALE_FACTOR;

                    uint iMin = iSec / TS_SEC_PER_MIN;

                    uint iHrs = iMin / TS_MIN_PER_HR;

                    iSec %= TS_SEC_PER_MIN;

                    iMin %= TS_SEC_PER_MIN;

                    // After the remainders, 3725 seconds becomes 1 h 2 min 5 s, and TimeSpan
                    // prints "01:02:05"; 25 hours would print as "01:00:00".
                    iHrs %= TS_HRS_PER_DAY;

                    TimeSpan timespan = new TimeSpan((int) iHrs, (int) iMin, (int) iSec);

                    strHMS = timespan.ToString();
                }
                catch
                {
                }
            }
            return strHMS.Trim(new char[] { '\0' });
        }

        /// <summary>
        /// Reads up to four of the first size bytes as an integer and returns its decimal text;
        /// GetValue parses the text again to match enumeration entries.
        /// </summary>
        protected string ConvertBytesToEnum(uint size, string display, ref byte[] bytes)
        {
            // Rounds the length up to a multiple of four, as in the other converters, so that
            // BitConverter.ToInt32 has four bytes to read.
            uint sV = ((size - 1) / 4 + 1) * 4;

            byte[] varByte = new byte[size];

            System.Array.Copy(bytes, 0, varByte, 0, size);

            if (size < 2 && BitConverter.IsLittleEndian)
            {
                System.Array.Reverse(varByte);
            }

            System.Array.Resize(ref varByte, (int)sV);

            // The padded buffer is read little-endian, so bytes 0x02 0x01 give 258; bytes beyond
            // the first four are ignored.
            int iConv = BitConverter.ToInt32(varByte, 0);

            return iConv.ToString();
        }

        /// <summary>
        /// Converts each byte to the char with the same code, stops at the first zero byte, and
        /// removes the trailing zeros; null input gives an empty string.
        /// </summary>
        private string ConvertBytesToStr(ref byte[] bytes, int byteSize)
        {
            if (bytes == null)
            {
                return "";
            }

            char[] charAry = new char[bytes.Length];
            string convStr;

            bool stop = false;

            // Once a zero byte is seen, every later position is set to zero as well, so text after
            // an embedded terminator is dropped.
            for (int cNo = 0; cNo < bytes.Length; cNo++)
            {
                if (bytes[cNo] == 0x00)
                {
                    stop = true;
                }

                if (stop)
                {
                    charAry[cNo] = Convert.ToChar(0x00);
                }
                else
                {
                    charAry[cNo] = Convert.ToChar(bytes[cNo]);
                }
            }

            convStr = new string(charAry);

            // Trimming removes the zero padding from both ends; a buffer that starts with zero
            // therefore yields an empty string.
            return convStr.Trim(new char[] { '\0' });
        }

        /// <summary>
        /// Returns the named attribute's value, or defaultValue when the node is null, has no
        /// attributes, lacks the attribute, or the value is empty.
        /// </summary>
        internal string GetXmlAttributeValue(XmlNode node, string name, string defaultValue)
        {
            if (node == null)
            {
                return defaultValue;
            }

            if (node.Attributes == null)
            {
                return defaultValue;
            }

            XmlNode nameNode = node.Attributes.GetNamedItem(name);

            if (nameNode == null)
            {
                return defaultValue;
            }

            if (string.IsNullOrEmpty(nameNode.Value) == false)
            {
                return nameNode.Value;
            }

            return defaultValue;
        }

        /// <summary>
        /// The entry of the DTM function menu, groups included, that starts the function id; null
        /// when the menu has none.
        /// </summary>
        internal FunctionItem FindFunctionItem(int functionId)
        {
            return this.Functions == null ? null : FindFunctionItem(this.Functions.FunctionItems, functionId);
        }

        /// <summary>
        /// Depth-first search in menu order: an executable item matches on its function id, a group
        /// is searched recursively, and the first match wins; a null list counts as empty.
        /// </summary>
        private static FunctionItem FindFunctionItem(IEnumerable<FunctionItem> items, int functionId)
        {
            foreach (FunctionItem item in items ?? Enumerable.Empty<FunctionItem>())
            {
                ExecutableFunction function = item as ExecutableFunction;
                FunctionGroup group = item as FunctionGroup;
                FunctionItem found = (function != null && function.FunctionId == functionId) ? item
                    : (group != null ? FindFunctionItem(group.FunctionItems, functionId) : null);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns in outSymNames each input name that a custom item marks as not visible; a name
        /// is added once for each matching custom item and each time it occurs in the input. The
        /// method always returns true.
        /// </summary>
        public bool GetFilteredItemList(List<string> inSymNames, out List<string> outSymNames)
        {
            outSymNames = new List<string>();

            foreach (var customItem in this._customInfo.CustomItems)
            {
                foreach (var inSymName in inSymNames)
                {
                    if (customItem.sym_name == inSymName && customItem.Visible == false)
                    {
                        outSymNames.Add(inSymName);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Sets the revision before rebuilding, because CreateFunctions copies DeviceRevision into
        /// the selected revision of the custom info.
        /// </summary>
        public void ResetFunctions(string devRev)
        {
            this.DeviceRevision = devRev;

            // Replaces the whole function menu and custom settings, then updates the enabled state
            // of the online functions for the new list.
            this.Functions = CreateFunctions();
            UpdateOnlineFunctionsState();
        }

        /// <summary>
        /// Set only in the constructor, always to a YDtmFunctionsManager; the many casts to that
        /// type elsewhere depend on this.
        /// </summary>
        public IDtmFunctionsManager DtmFunctionsManager { get; private set; }

        /// <summary>
        /// Snapshot of one parameter before or after a write, holding raw bytes, display text and
        /// unit, used by SetItemValue to build audit entries and to compare values.
        /// </summary>
        public class ValueSet
        {
            public byte[] bData { get; set; }
            public string value { get; set; }
            public string unit { get; set; }
        }

        /// <summary>
        /// コンデンスドステータスの情報を返します。
        /// </summary>
        /// <param name="request">リクエストデータ</param>
        /// <returns>コンデンスドステータスの情報</returns>
        internal GetCondensedStatusConfigDataResponseMessage GetCondensedStatusConfigData(GetCondensedStatusConfigDataRequestMessage request)
        {
            var variables = new ObservableCollection<CondensedStatus>();
            CondensedStatusCommunicationSetting communicationSetting = new CondensedStatusCommunicationSetting();
            object varlist;
            object common;
            // With no loadable assembly, the response carries an empty list and a default
            // communication setting; each property is replaced only if it is non-null.
            if (this.LoadCondensedStatusAsm(this.VendorId, this.DeviceTypeId, this.DeviceRevision))
            {
                if (this.LoadObject(out varlist, "ConfigData"))
                {
                    variables = varlist as ObservableCollection<CondensedStatus>;
                }

                if (this.LoadObject(out common, "CommunicationSetting"))
                {
                    communicationSetting = common as CondensedStatusCommunicationSetting;
                }
            }

            return new GetCondensedStatusConfigDataResponseMessage(variables, communicationSetting);
        }

        /// <summary>
        /// Loads the condensed-status assembly that matches the device type and revision and
        /// creates its data model once; it returns false only when the assembly file is not found,
        /// and other load or reflection errors are thrown to the caller.
        /// </summary>
        private bool LoadCondensedStatusAsm(string model, string deviceType, string deviceRev)
        {
            // The first successful load is reused for the life of this object.
            if (this.deviceDataModel != null)
            {
                return true;
            }

            //// Get AFP path from inf file.
            string inffile = "Config\\HART\\000037";
            uint type = Convert.ToUInt32(deviceType, 16);

            // Get Configuration file's path
            string sAssemblyFullPathMethodInfo = System.Reflection.Assembly.GetExecutingAssembly().Location;
            string moduleName = System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name;
            string temp = sAssemblyFullPathMethodInfo.Replace(moduleName, "");

            // Example: device type "A5" with revision "03" loads Welbetor.Dtm.QualeNor._00a503.dll
            // from Config\HART\000037\00a5 next to this assembly.
            string module = "Welbetor.Dtm.QualeNor._" + type.ToString("x4") + deviceRev;
            // The path is built from the folder of this assembly, so the DLL must sit below that
            // folder in the device-type subfolder.
            string asmpath = temp.Trim() + inffile + "\\" + type.ToString("x4") + "\\" + module + ".dll";

            try
            {
                // Only FileNotFoundException is caught; other load failures, such as a bad image,
                // propagate.
                this.condensedStatusAsm = System.Reflection.Assembly.LoadFrom(asmpath);
            }
            catch (FileNotFoundException)
            {
                return false;
            }

            Module afpModule = this.condensedStatusAsm.GetModule(module + ".dll");
            // If the type is not found, GetType returns null and Activator.CreateInstance throws
            // ArgumentNullException; the type also needs a public parameterless constructor.
            Type modelType = afpModule.GetType(module + ".CondensedStatusConfig" + ".CondensedStatusConfigDataModel");
            this.deviceDataModel = Activator.CreateInstance(modelType);

            return true;
        }

        /// <summary>
        /// Reads a public property of the loaded data model by name; it must run after
        /// LoadCondensedStatusAsm has returned true, because deviceDataModel is used without a null
        /// check.
        /// </summary>
        private bool LoadObject(out object varlist, string property)
        {
            Type t1 = this.deviceDataModel.GetType();
            // A missing property name gives null here and a NullReferenceException on the next
            // line.
            System.Reflection.PropertyInfo pi = t1.GetProperty(property);
            var a = pi.GetValue(this.deviceDataModel, null);
            varlist = a;
            // A property that exists but holds null counts as not loaded, and the caller keeps its
            // default.
            if (varlist == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Records a raw value together with the metadata of its EDDL variable in the dataset;
        /// offline entries are used only for OfflineParameterRefFunctionId, every other function id
        /// (OfflineParameters.Id included) updates OnlineVariables.
        /// </summary>
        internal void StoreToDataSet(int functionId, string symName, byte[] data, bool isOnlinePrint = false)
        {
            YDeviceDataset dataset = this.Dataset as YDeviceDataset;

            YCommunicationController communicationController = this.CommunicationControllerInternal;
            // The item is looked up by name under the given function id, so metadata is read even
            // when data is null, which lets callers create entries that have no value yet.
            IItemBaseInformation baseItem = (IItemBaseInformation)communicationController.ReadEddlItem(functionId, symName);
            IVariable lv = baseItem as IVariable;
            // Non-variable items are ignored and no entry is created; SetDatasetValue depends on
            // this to decide when to fall back to AFPVariables.
            if (lv == null)
            {
                return;
            }

            string label = baseItem.label;
            string unit = lv.misc.unit;
            uint tSize = lv.type_size.size;
            uint type = lv.type_size.type;
            string display = lv.display;
            double scale = lv.misc.scale;
            ObservableCollection<ENUM_VALUE> eVals = new ObservableCollection<ENUM_VALUE>();
            ENUM_VALUE eVal;

            // Each enumeration entry is copied into a new list built for this call, which every
            // dictionary updated in the call shares.
            foreach (ENUM_VALUE ev in lv.enums)
            {
                eVal = new ENUM_VALUE();
                eVal.desc = ev.desc;
                eVal.help = ev.help;
                eVal.value = ev.value;
                eVals.Add(eVal);
            }

            if (functionId == GenericDeviceModel.OfflineParameterRefFunctionId)
            {
                // Existing entries are updated in place, so fields not set here, such as EditByte,
                // keep their values.
                if (dataset.OfflineVariables.ContainsKey(symName))
                {
                    dataset.OfflineVariables[symName].Byte = data;
                    dataset.OfflineVariables[symName].Label = label;
                    dataset.OfflineVariables[symName].Unit = unit;
                    dataset.OfflineVariables[symName].TypeSize = tSize;
                    dataset.OfflineVariables[symName].Type = type;
                    dataset.OfflineVariables[symName].Scale = scale;
                    dataset.OfflineVariables[symName].Display = display;
                    dataset.OfflineVariables[symName].EnumValues = eVals;
                }
                else
                {
                    // A new entry starts with default values for all the trailing arguments.
                    dataset.OfflineVariables[symName] = new ItemValueDataSet(data, label, unit, tSize, type,
                                                                             scale, display, eVals, null, "",
                                                                             0, 0, "", null);
                }
            }
            else
            {
                if (dataset.OnlineVariables.ContainsKey(symName))
                {
                    dataset.OnlineVariables[symName].Byte = data;
                    dataset.OnlineVariables[symName].Label = label;
                    dataset.OnlineVariables[symName].Unit = unit;
                    dataset.OnlineVariables[symName].TypeSize = tSize;
                    dataset.OnlineVariables[symName].Type = type;
                    dataset.OnlineVariables[symName].Scale = scale;
                    dataset.OnlineVariables[symName].Display = display;
                    dataset.OnlineVariables[symName].EnumValues = eVals;
                }
                else
                {
                    dataset.OnlineVariables[symName] = new ItemValueDataSet(data, label, unit, tSize, type,
                                                                            scale, display, eVals, null, "",
                                                                            0, 0, "", null);
                }
            }

            // The print copy is kept in addition to the online or offline entry, never instead of
            // it.
            if (isOnlinePrint)
            {
                if (dataset.OnlinePrintVariables.ContainsKey(symName))
                {
                    dataset.OnlinePrintVariables[symName].Byte = data;
                    dataset.OnlinePrintVariables[symName].Label = label;
                    dataset.OnlinePrintVariables[symName].Unit = unit;
                    dataset.OnlinePrintVariables[symName].TypeSize = tSize;
                    dataset.OnlinePrintVariables[symName].Type = type;
                    dataset.OnlinePrintVariables[symName].Scale = scale;
                    dataset.OnlinePrintVariables[symName].Display = display;
                    dataset.OnlinePrintVariables[symName].EnumValues = eVals;
                }
                else
                {
                    dataset.OnlinePrintVariables[symName] = new ItemValueDataSet(data, label, unit, tSize, type,
                                                                                 scale, display, eVals, null, "",
                                                                                 0, 0, "", null);
                }
            }
        }

        /// <summary>
        /// Stores the value that is about to be written in UploadVariables with its variable
        /// metadata, so that SetItemValue can render it with GetValue; non-variable items are
        /// ignored.
        /// </summary>
        internal void StoreToUploadValue(int functionId, string symName, byte[] data)
        {
            YDeviceDataset dataset = this.Dataset as YDeviceDataset;

            YCommunicationController communicationController = this.CommunicationControllerInternal;
            IItemBaseInformation baseItem = (IItemBaseInformation)communicationController.ReadEddlItem(functionId, symName);
            IVariable lv = baseItem as IVariable;
            if (lv == null)
            {
                return;
            }

            string label = baseItem.label;
            string unit = lv.misc.unit;
            uint tSize = lv.type_size.size;
            uint type = lv.type_size.type;
            string display = lv.display;
            double scale = lv.misc.scale;
            ObservableCollection<ENUM_VALUE> eVals = new ObservableCollection<ENUM_VALUE>();
            ENUM_VALUE eVal;

            foreach (ENUM_VALUE ev in lv.enums)
            {
                eVal = new ENUM_VALUE();
                eVal.desc = ev.desc;
                eVal.help = ev.help;
                eVal.value = ev.value;
                eVals.Add(eVal);
            }

            // Updated in place like StoreToDataSet, so the entry for a symbol is reused across
            // writes.
            if (dataset.UploadVariables.ContainsKey(symName))
            {
                dataset.UploadVariables[symName].Byte = data;
                dataset.UploadVariables[symName].Label = label;
                dataset.UploadVariables[symName].Unit = unit;
                dataset.UploadVariables[symName].TypeSize = tSize;
                dataset.UploadVariables[symName].Type = type;
                dataset.UploadVariables[symName].Scale = scale;
                dataset.UploadVariables[symName].Display = display;
                dataset.UploadVariables[symName].EnumValues = eVals;
            }
            else
            {
                dataset.UploadVariables[symName] = new ItemValueDataSet(data, label, unit, tSize, type,
                                                                        scale, display, eVals, null, "",
                                                                        0, 0, "", null);
            }
        }

        /// <summary>
        /// Reads values either through the function's DragonX instance or directly from the device
        /// one symbol at a time, stores each one with StoreToDataSet, and returns the bytes with
        /// per-symbol response codes and device statuses.
        /// </summary>
        internal GetItemValueResponseMessage GetItemValue(GetItemValueRequestMessage requestMessage, bool isOnlinePrint = false)
        {
            YCommunicationController communicationController = this.CommunicationControllerInternal;
            Dictionary<string, byte[]> varsByte = new Dictionary<string, byte[]>();
            Dictionary<string, byte> codes = new Dictionary<string, byte>();
            Dictionary<string, byte> devices = new Dictionary<string, byte>();

            // On the DragonX path, when no DragonX is available for the function, nothing is read
            // and every dictionary in the response is empty.
            if (requestMessage.UseDragonX)
            {
                if (communicationController.IsAvailableDragonX(requestMessage.FunctionId))
                {
                    // The controller's stored list is cleared before the read so that cached
                    // values are not returned.
                    communicationController.ClearStoredList(requestMessage);
                    this.IsCommunicationError = false;
                    varsByte = communicationController.GetItemValue(requestMessage, out codes, out devices);
                }
            }
            else
            {
                // The flag is reset before reading; its value after the reads goes into the
                // response.
                this.IsCommunicationError = false;
                byte responseCode, deviceStatus;
                byte[] varByte;
                // Direct reads add one entry per symbol, so a repeated symbol name throws
                // ArgumentException from Dictionary.Add.
                foreach (var symName in requestMessage.SymName)
                {
                    varByte = communicationController.GetItemValueConcatenate(symName, out responseCode, out deviceStatus);
                    varsByte.Add(symName, varByte);
                    codes.Add(symName, responseCode);
                    devices.Add(symName, deviceStatus);
                }
            }

            // A store failure for one symbol is skipped so that the others are still stored; the
            // raw bytes remain in the response either way.
            foreach (var item in varsByte)
            {
                try
                {
                    this.StoreToDataSet(requestMessage.FunctionId, item.Key, item.Value, isOnlinePrint);
                }
                catch (FdtOperationFailedException)
                {
                }
            }

            YDeviceDataset dataset = this.Dataset as YDeviceDataset;

            // The response holds the original dictionaries, so its byte arrays are the same ones
            // that were stored in the dataset.
            GetItemValueResponseMessage responseMessage = new GetItemValueResponseMessage(varsByte, codes, devices, this.IsCommunicationError);

            return responseMessage;
        }

        /// <summary>
        /// Reads one symbol directly and stores it; unlike GetItemValue, an error while storing is
        /// not caught and reaches the caller.
        /// </summary>
        internal GetItemValueResponseConcatenateMessage GetItemValueConcatenate(GetItemValueRequestConcatenateMessage requestMessage)
        {
            this.IsCommunicationError = false;
            byte responseCode, deviceStatus;
            YCommunicationController communicationController = this.CommunicationControllerInternal;
            byte[] varByte = communicationController.GetItemValueConcatenate(requestMessage.SymName, out responseCode, out deviceStatus);
            this.StoreToDataSet(requestMessage.FunctionId, requestMessage.SymName, varByte);
            YDeviceDataset dataset = this.Dataset as YDeviceDataset;
            GetItemValueResponseConcatenateMessage responseMessage = new GetItemValueResponseConcatenateMessage(requestMessage.SymName, varByte, this.IsCommunicationError);

            return responseMessage;
        }

        /// <summary>
        /// Sends a raw command with its request bytes and returns the reply bytes with response
        /// code and device status; nothing is stored in the dataset.
        /// </summary>
        internal GetItemValueResponseCommandMessage GetItemValueCommand(GetItemValueRequestCommandMessage requestMessage)
        {
            YCommunicationController communicationController = this.CommunicationControllerInternal;
            this.IsCommunicationError = false;
            byte responseCode, deviceStatus;
            byte[] bytes = communicationController.GetItemValueCommand(requestMessage.Cmd, requestMessage.RequestByte, out responseCode, out deviceStatus);
            GetItemValueResponseCommandMessage responseMessage = new GetItemValueResponseCommandMessage(bytes, responseCode, deviceStatus, this.IsCommunicationError);
            return responseMessage;
        }

        /// <summary>
        /// Same as the plain command read, but echoes the request's Ids so the AFP caller can match
        /// the reply.
        /// </summary>
        internal GetItemValueResponseCommandMessageAFP GetItemValueCommand(GetItemValueRequestCommandMessageAFP requestMessage)
        {
            YCommunicationController communicationController = this.CommunicationControllerInternal;
            this.IsCommunicationError = false;
            byte responseCode, deviceStatus;
            byte[] bytes = communicationController.GetItemValueCommand(requestMessage.Cmd, requestMessage.RequestByte, out responseCode, out deviceStatus);
            GetItemValueResponseCommandMessageAFP responseMessage = new GetItemValueResponseCommandMessageAFP(requestMessage.Ids, bytes, responseCode, deviceStatus, this.IsCommunicationError);
            return responseMessage;
        }

        /// <summary>
        /// Sends several raw commands in one call; the result maps each request byte array to its
        /// reply.
        /// </summary>
        internal GetItemValueResponseCommandConcatenateMessage GetItemValueCommandConcatenate(GetItemValueRequestCommandConcatenateMessage requestMessage)
        {
            YCommunicationController communicationController = this.CommunicationControllerInternal;
            this.IsCommunicationError = false;
            Dictionary<byte[], byte[]> res = communicationController.GetItemValueCommandConcatenate(requestMessage.Requests);
            GetItemValueResponseCommandConcatenateMessage responseMessage = new GetItemValueResponseCommandConcatenateMessage(res, this.IsCommunicationError);
            return responseMessage;
        }

        /// <summary>
        /// Serves stored values without talking to the device: for each requested symbol, both the
        /// reference bytes and the edited bytes from the offline or online dictionary.
        /// </summary>
        internal GetDatasetValueResponseMessage GetDatasetValue(GetDatasetValueRequestMessage requestMessage)
        {
            YCommunicationController communicationController = this.CommunicationControllerInternal;
            Dictionary<string, byte[]> astores = new Dictionary<string, byte[]>();
            Dictionary<string, byte[]> estores = new Dictionary<string, byte[]>();

            Dictionary<string, ItemValueDataSet> datasets = new Dictionary<string, ItemValueDataSet>();

            // Every dataset type other than Offline reads OnlineVariables.
            if (requestMessage.DatasetType == DatasetType.Offline)
            {
                datasets = (this.Dataset as YDeviceDataset).OfflineVariables;
            }
            else
            {
                datasets = (this.Dataset as YDeviceDataset).OnlineVariables;
            }

            // Symbols not present in the chosen dictionary are left out of both result
            // dictionaries.
            foreach (string symName in requestMessage.SymName)
            {
                if (datasets.ContainsKey(symName))
                {
                    astores.Add(symName, datasets[symName].Byte);
                    estores.Add(symName, datasets[symName].EditByte);
                }
            }

            GetDatasetValueResponseMessage responseMessage = new GetDatasetValueResponseMessage(astores, estores);

            return responseMessage;
        }

        /// <summary>
        /// Like the plain version, but also checks AFPVariables and always returns an entry for
        /// every requested symbol, with null bytes when it is found in neither.
        /// </summary>
        internal GetDatasetValueResponseMessageAFP GetDatasetValue(GetDatasetValueRequestMessageAFP requestMessage)
        {
            YCommunicationController communicationController = this.CommunicationControllerInternal;
            Dictionary<string, byte[]>  astores = new Dictionary<string, byte[]>();
            Dictionary<string, byte[]>  estores = new Dictionary<string, byte[]>();
            Dictionary<string, System.Guid> ids = new Dictionary<string, System.Guid>();
            Dictionary<string, ItemValueDataSet> datasets = new Dictionary<string, ItemValueDataSet>();
            Dictionary<string, ItemValueDataSet> afps = new Dictionary<string, ItemValueDataSet>();

            if (requestMessage.DatasetType == DatasetType.Offline)
            {
                datasets = (this.Dataset as YDeviceDataset).OfflineVariables;
            }
            else
            {
                datasets = (this.Dataset as YDeviceDataset).OnlineVariables;
            }

            // AFPVariables holds values that SetDatasetValue stored for names that are not EDDL
            // variables.
            afps = (this.Dataset as YDeviceDataset).AFPVariables;

            // Every requested symbol must be a key of the request's Ids, and a repeated symbol
            // throws from Dictionary.Add.
            foreach (string symName in requestMessage.SymName)
            {
                if (datasets.ContainsKey(symName))
                {
                    astores.Add(symName, datasets[symName].Byte);
                    estores.Add(symName, datasets[symName].EditByte);
                    ids.Add(symName, requestMessage.Ids[symName]);
                }
                else if (afps.ContainsKey(symName))
                {
                    astores.Add(symName, afps[symName].Byte);
                    estores.Add(symName, afps[symName].EditByte);
                    ids.Add(symName, requestMessage.Ids[symName]);
                }
                else
                {
                    // Null bytes tell the caller that no stored value exists, while the Ids entry
                    // keeps the response aligned with the request.
                    astores.Add(symName, null);
                    estores.Add(symName, null);
                    ids.Add(symName, requestMessage.Ids[symName]);
                }
            }

            GetDatasetValueResponseMessageAFP responseMessage = new GetDatasetValueResponseMessageAFP(ids, astores, estores);

            return responseMessage;
        }

        /// <summary>
        /// Returns the device config folder path, the same folder from which CreateFunctions reads
        /// FunctionInfo.xml.
        /// </summary>
        internal ReadDeviceConfigFolderResponseMessage ProcessReadDeviceConfigFolder(ReadDeviceConfigFolderRequestMessage requestMessage)
        {
            return new ReadDeviceConfigFolderResponseMessage(this.CreateDeviceConfigFolderPath());
        }

        internal ReadConfigFolderResponseMessage ProcessReadConfigFolder(ReadConfigFolderRequestMessage requestMessage)
        {
            return new ReadConfigFolderResponseMessage(this.CreateConfigFolderPath());
        }

        /// <summary>
        /// Asks the controller for the numeric symbol id that matches the request.
        /// </summary>
        internal GetSymbolIdResponseMessage GetSymbolId(GetSymbolIdRequestMessage requestMessage)
        {
            YCommunicationController communicationController = this.CommunicationControllerInternal;
            uint id = communicationController.GetSymbolId(requestMessage);
            return new GetSymbolIdResponseMessage(id);
        }

        /// <summary>
        /// Collects the names of valid variables reachable from four fixed menu ids, in that order;
        /// a variable reachable from several menus appears several times. The method always returns
        /// true.
        /// </summary>
        public override bool GetVariableList(int functionId, out List<string> variableList)
        {
            variableList = new List<string>();
            ////Offline Variables
            this.LoadEddlItem(functionId, 1020, ref variableList);
            ////Constants
            this.LoadEddlItem(functionId, 1018, ref variableList);
            ////Read Only Variables
            this.LoadEddlItem(functionId, 1019, ref variableList);
            ////Query at Online
            this.LoadEddlItem(functionId, 1026, ref variableList);
            return true;
        }

        /// <summary>
        /// Walks an EDDL item: a valid menu is expanded depth-first through its item ids, a valid
        /// variable adds its symbol name, and any other item type is ignored. The return value is
        /// always true.
        /// </summary>
        private bool LoadEddlItem(int functionId, uint symId, ref List<string> variableList)
        {
            YCommunicationController communicationController = this.CommunicationControllerInternal;
            ReadEddlItemInformationRequestMessage requestMsg = new ReadEddlItemInformationRequestMessage(functionId, symId, "");
            IItemBaseInformation ii = (IItemBaseInformation)communicationController.ReadEddlItem(requestMsg);
            IMenu menu;
            IVariable var;
            if (ii.type == ItemType.MENU)
            {
                menu = (IMenu)ii;
                // A menu with validity 0 is skipped together with everything beneath it.
                if (menu.validity == 0)
                {
                    return true;
                }

                foreach (MENU_ITEM item in menu.items)
                {
                    // Recursion follows menu nesting, so a menu that contains itself, directly or
                    // through other menus, would never end.
                    this.LoadEddlItem(functionId, item.id, ref variableList);
                }
            }
            else if (ii.type == ItemType.VARIABLE)
            {
                var = (IVariable)ii;
                if (var.validity == 0)
                {
                    return true;
                }

                variableList.Add(var.sym_name);
            }
            else
            {
                return true;
            }

            return true;
        }

        /// <summary>
        /// Refreshes DeviceRevision from the controller's device model before answering, so the
        /// response shows the revision the controller reports.
        /// </summary>
        internal ReadDeviceInformationResponseMessage ProcessReadDeviceInfo(ReadDeviceInformationRequestMessage requestMessage)
        {
            YCommunicationController communicationController = this.CommunicationControllerInternal;
            this.DeviceRevision = communicationController.DeviceModel.DeviceRevision;

            return new ReadDeviceInformationResponseMessage(this.Model,
                                                            this.DeviceType,
                                                            this.DeviceTypeId,
                                                            this.DeviceRevision,
                                                            this.Vendor,
                                                            this.VendorId);
        }

        /// <summary>
        /// Wraps one item-information read; FdtOperationFailedException is caught and gives a
        /// response whose item is null, so callers must check BaseItem.
        /// </summary>
        internal ReadEddlItemInformationResponseMessage ProcessReadEddlItem(ReadEddlItemInformationRequestMessage requestMessage)
        {
            YCommunicationController communicationController = this.CommunicationControllerInternal;
            IItemBaseInformation item = null;
            try
            {
                item = communicationController.ReadEddlItem(requestMessage);
            }
            catch (FdtOperationFailedException)
            {
            }
            ReadEddlItemInformationResponseMessage responseMessage = new ReadEddlItemInformationResponseMessage(item);

            return responseMessage;
        }

        /// <summary>
        /// Reads each requested item and sends it to the UI functions as an event; the last event
        /// is flagged so that the receiver knows the batch is complete.
        /// </summary>
        internal ReadEddlItemInformationEventResponseMessage ProcessReadEddlItem2(ReadEddlItemInformationEventRequestMessage requestMessage)
        {
            foreach (uint itemId in requestMessage.ItemIds)
            {
                bool lastEvent = false;
                YCommunicationController communicationController = this.CommunicationControllerInternal;
                IItemBaseInformation item = communicationController.ReadEddlItem(requestMessage.FunctionId, itemId);
                // The flag compares values, so if the final id also occurs earlier in the list,
                // that earlier event is flagged as last too.
                if (itemId.Equals(requestMessage.ItemIds.Last()))
                {
                    lastEvent = true;
                }

                this.DtmComponent.Functions.SendUiFunctionEvent(new ReadEddlItemInformationEventMessage(item, lastEvent));
            }

            return new ReadEddlItemInformationEventResponseMessage();
        }

        /// <summary>
        /// Reads the same item ids under exactly two function ids and returns both result arrays;
        /// any other number of function ids gives two null arrays.
        /// </summary>
        internal ReadEddlItemInformationOfflineResponseMessage ProcessExtendReadEddlItem(ReadEddlItemInformationOfflineRequestMessage requestMessage)
        {
            if (requestMessage.FunctionId.Count() != 2)
            {
                return new ReadEddlItemInformationOfflineResponseMessage(null, null);
            }

            YCommunicationController communicationController = this.CommunicationControllerInternal;

            List<IItemBaseInformation> itemBases1 = new List<IItemBaseInformation>();
            List<IItemBaseInformation> itemBases2 = new List<IItemBaseInformation>();

            // Each loop stops at the first failed read, so an array can be shorter than ItemId and
            // its entries line up with the request only as a prefix.
            for (int i = 0; i < requestMessage.ItemId.Count(); i++)
            {
                ReadEddlItemInformationRequestMessage requestMessage01 = new ReadEddlItemInformationRequestMessage(requestMessage.FunctionId[0], requestMessage.ItemId[i], "");
                try
                {
                    itemBases1.Add(communicationController.ReadEddlItem(requestMessage01));
                }
                catch (FdtOperationFailedException)
                {
                    break;
                }
            }

            for (int i = 0; i < requestMessage.ItemId.Count(); i++)
            {
                ReadEddlItemInformationRequestMessage requestMessage02 = new ReadEddlItemInformationRequestMessage(requestMessage.FunctionId[1], requestMessage.ItemId[i], "");
                try
                {
                    itemBases2.Add(communicationController.ReadEddlItem(requestMessage02));
                }
                catch (FdtOperationFailedException)
                {
                    break;
                }
            }

            return new ReadEddlItemInformationOfflineResponseMessage(itemBases1.ToArray(), itemBases2.ToArray());
        }

        internal RefreshUnitRelationResponseMessage RefreshUnitRelation(RefreshUnitRelationRequestMessage request)
        {
            YCommunicationController communicationController = this.CommunicationControllerInternal;
            communicationController.RefreshUnitRelation();

            return new RefreshUnitRelationResponseMessage();
        }

        /// <summary>
        /// Reads write-protect state, both device status bytes and the simulation flag from the
        /// controller and returns them without storing them.
        /// </summary>
        internal GetWriteProtectValueResponseMessage GetWriteProtectValue(GetWriteProtectValueRequestMessage requestMessage)
        {
            YCommunicationController communicationController = this.CommunicationControllerInternal;

            Fdt.Dtm.Infrastructure.DataTypes.WriteProtectEnum value = Fdt.Dtm.Infrastructure.DataTypes.WriteProtectEnum.NoConnection;
            byte deviceStatusByte1;
            byte deviceStatusByte2;
            bool isSimulateMode;

            this.IsCommunicationError = false;
            communicationController.GetWriteProtectValue(out value, out deviceStatusByte1, out deviceStatusByte2, out isSimulateMode);
            this.IsCommunicationError = this.IsCommunicationError;
            var responseMessage = new GetWriteProtectValueResponseMessage(value, deviceStatusByte1, deviceStatusByte2, isSimulateMode);

            return responseMessage;
        }

        /// <summary>
        /// Runs the plain SetItemValue and wraps its result together with the request's Ids.
        /// </summary>
        internal SetItemValueResponseMessageAFP SetItemValue(SetItemValueRequestMessageAFP requestMessage)
        {
            Dictionary<string, Guid> res1 = requestMessage.Ids;
            var msg = requestMessage as DeviceDtm.Dtm.Messages.SetItemValueRequestMessage;
            var res = this.SetItemValue(msg);
            return new SetItemValueResponseMessageAFP(res1, res.Result, res.ResultData, res.CommunicationError.IsCommunicationError);
        }

        /// <summary>
        /// Writes parameter values and reads them back, then compares the displayed text before,
        /// expected and after. It records each change in the frame's audit trail and shows one
        /// message listing non-editable items whose read-back text differs from the written value.
        /// </summary>
        internal SetItemValueResponseMessage SetItemValue(SetItemValueRequestMessage requestMessage)
        {
            PrintDebug.WriteLine(DateTime.Now, "========= SetItemValue() Start ===========");

            YCommunicationController communicationController = this.CommunicationControllerInternal;

            //- HMWToolで使う。
            Dictionary<string, ValueSet> oldValue = new Dictionary<string, ValueSet>();

            // First pass: before anything is written, each item's current value is captured as
            // bytes, text and unit from the online dictionary for OnlineParameters or the offline
            // dictionary for any other function.
            foreach (var item in requestMessage.DownloadItems)
            {
                byte[] varByte;
                string strValue, unit;

                YDeviceDataset dataset = this.Dataset as YDeviceDataset;

                Dictionary<string, ItemValueDataSet> datasets = new Dictionary<string, ItemValueDataSet>();

                if (requestMessage.FunctionId == KnownFunctions.OnlineParameters.Id)
                {
                    datasets = dataset.OnlineVariables;
                }
                else
                {
                    datasets = dataset.OfflineVariables;
                }

                if (datasets.ContainsKey(item.Key))
                {
                    varByte = datasets[item.Key].Byte;
                    // GetValue renders the bytes the same way as in the later passes, so the
                    // comparisons are made on text.
                    strValue = this.GetValue(item.Key, datasets[item.Key]);

                    unit = datasets[item.Key].Unit;
                }
                else
                {
                    // Items never stored before have no previous value; they show as "-/-" in the
                    // audit entry.
                    varByte = null;
                    strValue = "";

                    unit = "";
                }

                var value = new ValueSet();
                value.bData = varByte;
                value.value = strValue;
                value.unit = unit;
                oldValue.Add(item.Key, value);
                PrintDebug.WriteLine(DateTime.Now, "[oldValue][{0}],[{1}]", item.Key, strValue);
                PrintDebug.WriteLineForValueCheck(DateTime.Now, "[oldValue]", item.Key, uint.MaxValue, varByte);
            }

            //- HMWToolの差分比較に使う。
            Dictionary<string, string> uploadValue = new Dictionary<string, string>();
            // Second pass: the bytes about to be written are stored in UploadVariables and
            // rendered, giving the expected text for each item.
            foreach (var item in requestMessage.DownloadItems)
            {
                // Uses the request's function id for the metadata lookup; non-variable items get
                // no entry and their expected text is empty.
                this.StoreToUploadValue(requestMessage.FunctionId, item.Key, item.Value);

                YDeviceDataset dataset = this.Dataset as YDeviceDataset;

                Dictionary<string, ItemValueDataSet> datasets = new Dictionary<string, ItemValueDataSet>();

                datasets = dataset.UploadVariables;

                string strValue;
                if (datasets.ContainsKey(item.Key))
                {
                    strValue = this.GetValue(item.Key, datasets[item.Key]);
                }
                else
                {
                    strValue = "";
                }

                uploadValue.Add(item.Key, strValue);
                PrintDebug.WriteLine(DateTime.Now, "[uploadValue][{0}],[{1}]", item.Key, strValue);
            }

            // Reset so the response and the read-back reflect only errors from this write and the
            // reads after it.
            this.IsCommunicationError = false;

            // Three write paths: OnlineParameters writes directly to the device, OfflineParameters
            // goes through the reference function's DragonX with the configured communication
            // options, and other functions write through their own DragonX.
            if (requestMessage.FunctionId == KnownFunctions.OnlineParameters.Id)
            {
                communicationController.SetItemValue(requestMessage.DownloadItems);
            }
            else if (requestMessage.FunctionId == KnownFunctions.OfflineParameters.Id)
            {
                communicationController.SetItemValueDragonXWrap(GenericDeviceModel.OfflineParameterRefFunctionId, requestMessage.DownloadItems, this._customInfo.CommunicationOption);
            }
            else
            {
                communicationController.SetItemValueDragonX(requestMessage.FunctionId, requestMessage.DownloadItems, false, true);
            }

            SetItemValueResponseMessage responseMessage;

            try
            {
                // Read-back also depends on the function id; any exception in this block gives a
                // failed response with no results, but the passes below still run.
                if (requestMessage.FunctionId == KnownFunctions.OnlineParameters.Id)
                {
                    // Clears the stored list first so that the read-back comes from the device and
                    // not from values cached before the write.
                    this.ProcessClearStoredList(new ClearStoredListRequestMessage(requestMessage.FunctionId));
                    var requestMsg = new GetItemValueRequestMessage(requestMessage.FunctionId, requestMessage.DownloadItems.Keys.ToList(), false);
                    var res = this.GetItemValue(requestMsg);
                    responseMessage = new SetItemValueResponseMessage(true, res.Results, this.IsCommunicationError);
                }
                else if (requestMessage.FunctionId == KnownFunctions.OfflineParameters.Id)
                {
                    Dictionary<string, byte[]> temps = new Dictionary<string, byte[]>();
                    var msgTmp = new GetItemValueRequestMessage(requestMessage.FunctionId, requestMessage.DownloadItems.Keys.ToList(), true);
                    // With UseReadBack off, no device read is made; the value is taken from the
                    // reference function's EDDL item and stored as the new value.
                    if (this._customInfo.CommunicationOption.UseReadBack)
                    {
                        var res = this.GetItemValue(msgTmp, false);
                        temps = res.Results;
                    }
                    else
                    {
                        foreach (var item in requestMessage.DownloadItems)
                        {
                            IItemBaseInformation baseItem = (IItemBaseInformation)communicationController.ReadEddlItem(GenericDeviceModel.OfflineParameterRefFunctionId, item.Key);
                            IValueAccessable valueAccessable = baseItem as IValueAccessable;
                            if (valueAccessable != null)
                            {
                                // The byte array is cloned both for the dataset and for the
                                // response, so neither shares memory with the EDDL item or with
                                // the other.
                                this.StoreToDataSet(requestMessage.FunctionId, item.Key, (byte[])valueAccessable.value.Clone(), false);
                                temps.Add(item.Key, (byte[])valueAccessable.value.Clone());
                            }
                        }
                    }
                    responseMessage = new SetItemValueResponseMessage(true, temps, this.IsCommunicationError);
                }
                else
                {
                    var msgTmp = new GetItemValueRequestMessage(requestMessage.FunctionId, requestMessage.DownloadItems.Keys.ToList(), true);
                    var res = this.GetItemValue(msgTmp, false);
                    responseMessage = new SetItemValueResponseMessage(true, res.Results, this.IsCommunicationError);
                }
            }
            catch
            {
                // Returned when a read-back step throws; the flag still reports any communication
                // error seen so far.
                responseMessage = new SetItemValueResponseMessage(false, new Dictionary<string, byte[]>(), this.IsCommunicationError);
            }

            //- HMWToolで使う。
            Dictionary<string, ValueSet> newValue = new Dictionary<string, ValueSet>();
            // Third pass: the value after the write is always taken from OnlineVariables, which is
            // where GetItemValue stores reads for any function id other than
            // OfflineParameterRefFunctionId.
            foreach (var item in requestMessage.DownloadItems)
            {
                YDeviceDataset dataset = this.Dataset as YDeviceDataset;

                Dictionary<string, ItemValueDataSet> datasets = new Dictionary<string, ItemValueDataSet>();

                datasets = dataset.OnlineVariables;

                byte[] varByte;
                string strValue, unit;
                if (datasets.ContainsKey(item.Key))
                {
                    varByte = datasets[item.Key].Byte;
                    strValue = this.GetValue(item.Key, datasets[item.Key]);

                    unit = datasets[item.Key].Unit;
                }
                else
                {
                    varByte = null;
                    strValue = "";

                    unit = "";
                }

                var value = new ValueSet();
                value.bData = varByte;
                value.value = strValue;
                value.unit = unit;
                newValue.Add(item.Key, value);
                PrintDebug.WriteLine(DateTime.Now, "[newValue][{0}],[{1}]", item.Key, strValue);
                PrintDebug.WriteLineForValueCheck(DateTime.Now, "[newValue]", item.Key, uint.MaxValue, varByte);
            }

            List<string> moSymNames = new List<string>();

            // Last pass: audit entries and mismatch checks for each item, skipped for items listed
            // in the custom items with UseReadBack false.
            foreach (var item in requestMessage.DownloadItems)
            {
                YDeviceDataset dataset = this.Dataset as YDeviceDataset;

                Dictionary<string, ItemValueDataSet> datasets = new Dictionary<string, ItemValueDataSet>();

                if (requestMessage.FunctionId == KnownFunctions.OnlineParameters.Id)
                {
                    datasets = dataset.OnlineVariables;
                }
                else
                {
                    datasets = dataset.OfflineVariables;
                }

                // The cast assumes every written symbol is a variable; any other item type throws
                // InvalidCastException here.
                IVariable eddlVariable = (IVariable)communicationController.ReadEddlItem(requestMessage.FunctionId, item.Key);
                // Bit 0x01 of handling clear counts as editable; for such items an audit entry is
                // always written, from the old text to the expected text.
                bool editable = ((int)eddlVariable.handling & 0x01) == 0;
                {
                    List<CustomItem> CustomItems = this._customInfo.CustomItems;
                    if (!CustomItems.Any(i =>
                    {
                        return i.sym_name == item.Key &&
                               i.UseReadBack == false;
                    }))
                    {
                        // Editable items take their new text from the value that was written, not
                        // from the read-back.
                        if (editable)
                        {
                            string currentValue = oldValue[item.Key].value;
                            if (oldValue[item.Key].bData == null || oldValue[item.Key].value.Length == 0)
                            {
                                currentValue = "-/-";
                            }

                            string uploadedValue = uploadValue[item.Key];
                            string label = datasets[item.Key].Label;
                            var oldParameter = new ParameterDescription(label, currentValue, oldValue[item.Key].unit);
                            var newParameter = new ParameterDescription(label, uploadedValue, newValue[item.Key].unit);
                            var changeNotification = new ParameterChangeNotification(oldParameter, newParameter);
                            this.DtmComponent.FrameApplication.AuditTrail.Notify(new FdtList<AuditTrailNotification>(changeNotification), "change value", true);
                        }
                        else
                        {
                            // For items that are not editable, an entry is written only when the
                            // text before and after differs, with "-/-" standing for a missing or
                            // empty value.
                            if (oldValue[item.Key].value != newValue[item.Key].value)
                            {
                                string oldValue1 = oldValue[item.Key].value;
                                if (oldValue[item.Key].bData == null || oldValue[item.Key].value.Length == 0)
                                {
                                    oldValue1 = "-/-";
                                }

                                string newValue1 = newValue[item.Key].value;
                                if (newValue[item.Key].bData == null || newValue[item.Key].value.Length == 0)
                                {
                                    newValue1 = "-/-";
                                }

                                string label = datasets[item.Key].Label;
                                var oldParameter = new ParameterDescription(label, oldValue1, oldValue[item.Key].unit);
                                var newParameter = new ParameterDescription(label, newValue1, newValue[item.Key].unit);
                                var changeNotification = new ParameterChangeNotification(oldParameter, newParameter);
                                this.DtmComponent.FrameApplication.AuditTrail.Notify(new FdtList<AuditTrailNotification>(changeNotification), "change value", true);
                            }
                        }

                        // Trimming makes padding differences not count as a mismatch.
                        var expectedText = uploadValue[item.Key].Trim();
                        var readBackText = newValue[item.Key].value.Trim();

                        PrintDebug.WriteLine(DateTime.Now, "[compare expect,current][{0}],[{1}]", expectedText, readBackText);
                        // Only items that are not editable are listed: for example, writing 1.5
                        // and reading back 1.49 adds "Label ( 1.5 -> 1.49 )".
                        if (expectedText != readBackText && !editable)
                        {
                            string moMessage = string.Format("{0} ( {1} -> {2} )", datasets[item.Key].Label, expectedText, readBackText);
                            moSymNames.Add(moMessage);
                        }
                    }
                }
            }

            // The header is built every time, but the box appears only when at least one mismatch
            // was collected.
            string allMessage = DeviceDtm.Dtm.Properties.Resources.ERROR_UPLOAD_SOME_ITEM + "\n";
            if (moSymNames.Count() != 0)
            {
                foreach (var message in moSymNames)
                {
                    allMessage = allMessage + message + "\n";
                }
                ShowMessageBoxRequestMessage requestMessage1 = new ShowMessageBoxRequestMessage(
                                                                            requestMessage.FunctionId,
                                                                            allMessage,
                                                                            null,
                                                                            MessageBoxButton.OK,
                                                                            MessageBoxImage.None);
                this.ShowMessageBox(requestMessage1);
            }

            // For offline writes, the progress started by DownloadToDevice is stopped here once
            // the write finishes.
            if (this.progressInfoViewer != null && requestMessage.FunctionId == KnownFunctions.OfflineParameters.Id)
            {
                this.progressInfoViewer.StopProgress("DOWNLOAD");
            }

            PrintDebug.WriteLine(DateTime.Now, "========= SetItemValue() End ===========");

            return responseMessage;
        }

        /// <summary>
        /// Passes a single value to the function's DragonX ahead of a write; the response always
        /// reports true.
        /// </summary>
        internal PreSetItemValueResponseMessage PreSetItemValue(PreSetItemValueRequestMessage requestMessage)
        {
            YCommunicationController communicationController = this.CommunicationControllerInternal;
            communicationController.PreSetItemValueDragonX(requestMessage.FunctionId, requestMessage.symbolName, requestMessage.value);

            return new PreSetItemValueResponseMessage(true);
        }

        /// <summary>
        /// Renders stored bytes as display text chosen by the numeric type code, using scale,
        /// display format, size and enumeration list; unknown codes and null bytes give an empty
        /// string.
        /// </summary>
        private string GetValue(string p, ItemValueDataSet itemValueDataSet)
        {
            string label = itemValueDataSet.Label;

            string unit = itemValueDataSet.Unit;

            uint type = itemValueDataSet.Type;

            uint tsize = itemValueDataSet.TypeSize;

            double scale = itemValueDataSet.Scale;

            string display = itemValueDataSet.Display;

            ObservableCollection<ENUM_VALUE> eVList = itemValueDataSet.EnumValues;

            StringBuilder dest = new StringBuilder();

            byte[] bytes = itemValueDataSet.Byte;

            string strValue = "";

            System.Globalization.CultureInfo ci = Thread.CurrentThread.CurrentCulture;

            if (bytes == null)
            {
                return strValue;
            }

            // Code 4 reads four bytes as a float and code 5 reads eight bytes as a double, each
            // scaled and formatted with "%g" unless a display format is given.
            if (type == 4)
            {
                double dConv = BitConverter.ToSingle(bytes, 0);
                dConv = dConv * scale;

                if (display.Equals(""))
                {
                    display = "g";
                }

                Msvcrt.swprintf(dest, '%' + display, dConv);

                strValue = dest.ToString();
            }

            if (type == 5)
            {
                double dConv = BitConverter.ToDouble(bytes, 0);
                dConv = dConv * scale;

                if (display.Equals(""))
                {
                    display = "g";
                }

                Msvcrt.swprintf(dest, '%' + display, dConv);

                strValue = dest.ToString();
            }

            // Codes 2 and 3 are signed and unsigned integers of tsize bytes, converted by the
            // helpers above.
            if (type == 2)
            {
                strValue = this.ConvertBytesToInt(tsize, scale, display, ref bytes);
            }

            if (type == 3)
            {
                strValue = this.ConvertBytesToUint(tsize, scale, display, ref bytes);
            }

            // Code 13 is the three-byte day, month, year layout of ConvertBytesToDateStr.
            if (type == 13)
            {
                strValue = this.ConvertBytesToDateStr(ref bytes, 1);
            }

            // Codes 15 and 20 both use the time conversion, which falls back to a scaled number
            // when the scale is not 1.
            if (type == 15 || type == 20)
            {
                strValue = this.ConvertBytesToTimeValueStr(tsize, scale, display, ref bytes);
            }

            // Code 6 maps the integer value to the description of the first enumeration entry with
            // exactly that value; no match yields an empty string.
            if (type == 6)
            {
                try
                {
                    strValue = this.ConvertBytesToEnum(tsize, display, ref bytes);

                    int eVal = Convert.ToInt32(strValue);

                    // The enumeration value is cast to long for the comparison with the int read
                    // from the bytes.
                    foreach (ENUM_VALUE enumValue in eVList)
                    {
                        if ((long)enumValue.value == eVal)
                        {
                            dest.AppendFormat("{0}", enumValue.desc);
                            break;
                        }
                    }

                    // Any failure in reading or parsing the value is caught and gives an empty
                    // string.
                    strValue = dest.ToString().Trim().TrimEnd(new char[] { ',' });
                }
                catch (Exception)
                {
                    strValue = "";
                }
            }

            // Code 7 is a bit set: every enumeration entry whose value shares a set bit with the
            // read value is listed.
            if (type == 7)
            {
                try
                {
                    // The whole array is reversed before reading, so the bytes are taken most
                    // significant first: 0x01 0x02 read as 0x0102, which is 258.
                    byte[] varReverse = bytes.Reverse().ToArray();

                    strValue = this.ConvertBytesToEnum(tsize, display, ref varReverse);

                    int eVal = Convert.ToInt32(strValue);

                    foreach (ENUM_VALUE enumValue in eVList)
                    {
                        // Example: entries 1 "A", 2 "B" and 4 "C" with value 5 give "A + C + ",
                        // trimmed below to "A + C".
                        if (((int)enumValue.value & eVal) != 0)
                        {
                            dest.AppendFormat("{0} + ", enumValue.desc);
                        }
                    }

                    strValue = dest.ToString().Trim().TrimEnd(new char[] { '+', ' ' });
                }
                catch (Exception)
                {
                    strValue = "";
                }
            }

            // Codes 9 and 10 are text, cut at the first zero byte.
            if (type == 9 || type == 10)
            {
                strValue = this.ConvertBytesToStr(ref bytes, 1);
            }

            return strValue;
        }

        /// <summary>
        /// Stores edited offline values for an AFP caller and persists them, but refuses while
        /// OfflineParameters has a running instance, returning a failed response that echoes the
        /// request.
        /// </summary>
        internal SetDatasetValueResponseMessageAFP SetDatasetValue(SetDatasetValueRequestMessageAFP requestMessage)
        {
            //- VariableListランチャーを起動してるかどうか。
            Guid[] running = this.GetRunningOnlineFunctionInvokeId(KnownFunctions.OfflineParameters.Id);
            // A null array is treated the same as running instances.
            if (running == null || running.Length > 0)
            {
                DtmOperation operation = new DtmOperation("YDeviceModel.ProcessUiMessage",
                                                          asyncOperationContext =>
                                                          {
                                                              // For these two device types the refusal is silent;
                                                              // the request is still rejected.
                                                              if (this.DeviceType == "AXG4A" || this.DeviceType == "AXW4A")
                                                              {
                                                                  return;
                                                              }

                                                              string message = string.Format("{0} is running. Click Apply button, after close the function.", KnownFunctions.OfflineParameters.Name);
                                                              ShowMessageBoxRequestMessage messageBoxRequest = new ShowMessageBoxRequestMessage(requestMessage.FunctionId,
                                                                                                                                                message,
                                                                                                                                                "",
                                                                                                                                                MessageBoxButton.OK,
                                                                                                                                                MessageBoxImage.Error);
                                                              this.ShowMessageBox(messageBoxRequest);
                                                          });

                string operationId = "YDeviceModel.SetItemValue SetDatasetValue";
                this.DtmComponent.DtmOperation.Start(operationId, operation, DtmOperationExecutionType.Asynchronous);
                // Waits for the message-box operation started under this id before returning the
                // failure response.
                this.DtmComponent.DtmOperation.WaitAll(operationId);

                return new SetDatasetValueResponseMessageAFP(
                                                     requestMessage.Ids,
                                                     false,
                                                     requestMessage.DownloadItems,
                                                     false);
            }

            YDeviceDataset dataset = this.Dataset as YDeviceDataset;

            foreach (var data in requestMessage.DownloadItems)
            {
                string key = data.Key;
                byte[] value = data.Value;

                // Only EditByte is set; the reference value in Byte stays as it was.
                if (dataset.OfflineVariables.ContainsKey(key))
                {
                    dataset.OfflineVariables[key].EditByte = value;
                }
                else
                {
                    // A symbol not yet stored is first created from its EDDL metadata, with no
                    // value, so that the edit can be attached.
                    this.StoreToDataSet(GenericDeviceModel.OfflineParameterRefFunctionId, key, null, false);
                    if (dataset.OfflineVariables.ContainsKey(key))
                    {
                        dataset.OfflineVariables[key].EditByte = value;
                    }
                    else
                    {
                        // Names that are not EDDL variables get an AFPVariables placeholder with
                        // empty metadata, holding only the edited bytes.
                        ObservableCollection<ENUM_VALUE> eval = new ObservableCollection<ENUM_VALUE>();
                        dataset.AFPVariables[key] = new ItemValueDataSet(null, "", "", 0, 0,
                                                                             0, "", eval, null, "",
                                                                             0, 0, "", null);
                        dataset.AFPVariables[key].EditByte = value;
                    }
                }
            }

            // The dataset is marked changed and saved once, after every item has been stored.
            InstanceDataDummy instanceData = this.InstanceData as InstanceDataDummy;
            instanceData.SetModifiedInDtm(ModificationInDtm.DeviceType);
            this.Dataset.ModifiedInDtm = instanceData.ModifiedInDtm;

            this.SavePersistentData("Welbetor_Devce_Dataset", this.Dataset);

            SetDatasetValueResponseMessageAFP responseMessage = new SetDatasetValueResponseMessageAFP(
                                                                                            requestMessage.Ids,
                                                                                            true,
                                                                                            requestMessage.DownloadItems,
                                                                                            false);
            return responseMessage;
        }

        /// <summary>
        /// Stores one edited offline value; a missing entry is first created from EDDL metadata,
        /// and if the symbol is not a variable, the indexing after StoreToDataSet throws
        /// KeyNotFoundException. Nothing is saved here.
        /// </summary>
        internal SetDatasetValueResponseMessage SetDatasetValue(SetDatasetValueRequestMessage requestMessage)
        {
            string key = requestMessage.SymName;
            byte[] value = requestMessage.Value;

            YDeviceDataset dataset = this.Dataset as YDeviceDataset;

            if (dataset.OfflineVariables.ContainsKey(key))
            {
                dataset.OfflineVariables[key].EditByte = value;
            }
            else
            {
                this.StoreToDataSet(GenericDeviceModel.OfflineParameterRefFunctionId, key, null, false);
                dataset.OfflineVariables[key].EditByte = value;
            }

            SetDatasetValueResponseMessage responseMessage = new SetDatasetValueResponseMessage();

            return responseMessage;
        }

        /// <summary>
        /// Sets or clears the reference bytes of one offline value without touching EditByte;
        /// nothing is saved here.
        /// </summary>
        internal SetDatasetRefValueResponseMessage SetDatasetRefValue(SetDatasetRefValueRequestMessage requestMessage)
        {
            string key = requestMessage.SymName;
            byte[] value = requestMessage.Value;

            YDeviceDataset dataset = this.Dataset as YDeviceDataset;

            if (dataset.OfflineVariables.ContainsKey(key))
            {
                // A clear sets Byte to null, so GetValue later renders that item as empty text.
                if (requestMessage.IsValueClear == false)
                {
                    dataset.OfflineVariables[key].Byte = value;
                }
                else
                {
                    dataset.OfflineVariables[key].Byte = null;
                }
            }
            else
            {
                // Clearing a symbol that has no entry does nothing; setting one creates the entry
                // from EDDL metadata first.
                if (requestMessage.IsValueClear == false)
                {
                    this.StoreToDataSet(GenericDeviceModel.OfflineParameterRefFunctionId, key, null, false);
                    dataset.OfflineVariables[key].Byte = value;
                }
            }

            SetDatasetRefValueResponseMessage responseMessage = new SetDatasetRefValueResponseMessage();

            return responseMessage;
        }

        /// <summary>
        /// Shows a message box through the frame UI, using an empty caption when the request has
        /// none, and returns the button the user chose.
        /// </summary>
        internal ShowMessageBoxResponseMessage ShowMessageBox(ShowMessageBoxRequestMessage requestMessage)
        {
            IFrameUi frmUi = this.DtmComponent.FrameApplication.FrameUi;

            MessageBoxResult result = frmUi.ShowMessageBox(requestMessage.Message, requestMessage.Caption == null ? "" : requestMessage.Caption, requestMessage.Button, requestMessage.Icon);

            return new ShowMessageBoxResponseMessage(result);
        }

        /// <summary>
        /// Runs each requested EDDL method through the controller in request order, passing model,
        /// device type id and revision.
        /// </summary>
        internal StartMethodResponseMessage ProcessStartMethod(StartMethodRequestMessage requestMessage)
        {
            YCommunicationController communicationController = this.CommunicationControllerInternal;

            foreach (string symName in requestMessage.SymName)
            {
                communicationController.ExecuteMethod(symName, this.Model, this.DeviceTypeId, this.DeviceRevision);
            }

            StartMethodResponseMessage responseMessage = new StartMethodResponseMessage();

            return responseMessage;
        }

        /// <summary>
        /// Method starting is reported as possible only while the controller is not already running
        /// one.
        /// </summary>
        internal EnableStartMethodResponseMessage GetEnableMethodStart(EnableStartMethodRequestMessage requestMessage)
        {
            YCommunicationController communicationController = this.CommunicationControllerInternal;
            EnableStartMethodResponseMessage responseMessage = new EnableStartMethodResponseMessage(!communicationController.ExecutingMethod);

            return responseMessage;
        }

        /// <summary>
        /// Pushes the current method dialog contents to the UI functions as an event; the response
        /// itself is empty.
        /// </summary>
        internal TriggerMethodInfoResponceMessage TriggerMethodInfo(TriggerMethodInfoRequestMessage requestMessage)
        {
            this.UpdateMethodContents();

            return new TriggerMethodInfoResponceMessage();
        }

        /// <summary>
        /// The contents type decides which fields are sent: message text and acknowledge data, a
        /// value to edit with unit and type, or a selection list with bit value and answer.
        /// </summary>
        private void UpdateMethodContents()
        {
            if (this.MethodContentsType == MethodType.Message)
            {
                this.DtmComponent.Functions.SendUiFunctionEvent(new MethodContentsUpdateMessage(this.MethodContentsType, this.MethodTitle, this.MethodText, this.NoAck, this.RetVal));
            }
            else if (this.MethodContentsType == MethodType.EditDeviceValue)
            {
                this.DtmComponent.Functions.SendUiFunctionEvent(new MethodContentsUpdateMessage(this.MethodContentsType, this.MethodTitle, this.MethodText, this.Vari, this.Val, this.Unit, this.Type));
            }
            else
            {
                this.DtmComponent.Functions.SendUiFunctionEvent(new MethodContentsUpdateMessage(this.MethodContentsType, this.MethodTitle, this.MethodText, this.SelectList, this.BitValue, this.Answer));
            }
        }

        /// <summary>
        /// Stores the user's reply to a method dialog in the fields that UpdateMethodContents
        /// sends.
        /// </summary>
        internal MethodResultsUpdateResponceMessage UpdateMethodResult(MethodResultsUpdateRequestMessage requestMessage)
        {
            // RetVal is converted to int for every contents type, including plain messages.
            this.RetVal = Convert.ToInt32(requestMessage.RetVal);

            if (requestMessage.ContentsType == MethodType.Message)
            {
            }
            else if (requestMessage.ContentsType == MethodType.EditDeviceValue)
            {
                this.Val = (string)requestMessage.Results;
            }
            else
            {
                if (!requestMessage.IsBitEnumUI)
                {
                    // Results must be a boxed uint or the unboxing cast throws; for a list, index
                    // 0 becomes answer 1, while a bit-enum answer is kept as it is.
                    this.Answer = (uint)requestMessage.Results + 1;
                }
                else
                {
                    this.Answer = (uint)requestMessage.Results;
                }
            }

            return new MethodResultsUpdateResponceMessage();
        }

        /// <summary>
        /// Starts an upload by sending a request event to the UI functions and showing progress; it
        /// refuses with a warning when OfflineParameters has no running instance.
        /// </summary>
        public bool UploadFromDevice(Fdt.ProgressCallback progress, AsyncCallback callback, object asyncState, DtmOperationCancellationToken cancellationToken)
        {
            bool result = true;

            this.UploadIsCancelled = false;

            SSOPauseResuming pauseResuming = SSOPauseResuming.GetInstance();
            // The pause flag is set even when the method then refuses because no OfflineParameters
            // instance is running.
            pauseResuming.EvUpPause = true;

            Guid[] running = this.GetRunningOnlineFunctionInvokeId(KnownFunctions.OfflineParameters.Id);

            if (running == null || running.Length == 0)
            {
                this.DtmComponent.FrameApplication.FrameUi.ShowMessageBox(DeviceDtm.Dtm.Properties.Resources.WARNING_ABORT_UPLOAD);

                return false;
            }

            // The upload request is sent as an event; this method only sets up the progress
            // display after sending it.
            this.DtmComponent.Functions.SendUiFunctionEvent(new UploadFromDeviceRequestMessage());

            // The viewer is kept in a field so that SetItemValue can stop the matching progress
            // later.
            this.progressInfoViewer = new ProgressInfoViewer(progress, callback, asyncState);

            this.progressInfoViewer.StartProgress("UPLOAD");

            this.progressInfoViewer.ViewProgress("UPLOAD", cancellationToken);

            return result;
        }

        /// <summary>
        /// Reads every variable in menu 1003 from the device through the reference function's
        /// DragonX, stores each one as both the reference value and the edited value, reports
        /// progress, and saves the dataset.
        /// </summary>
        public bool ReadDataFromDevice(Fdt.ProgressCallback progress, AsyncCallback callback, object asyncState, DtmOperationCancellationToken cancellationToken)
        {
            bool result = true;

            int functionId = GenericDeviceModel.OfflineParameterRefFunctionId;

            // The reference function's DragonX must exist before GetItemValue can read through it.
            CreateDragonXRequestMessage requestMessage = new CreateDragonXRequestMessage(functionId);
            CreateDragonXResponseMessage responseMessage = this.ProcessCreateDragonX(requestMessage);

            // ProcessReadEddlItem never returns null; if the menu read fails, BaseItem is null and
            // the cast below yields null.
            ReadEddlItemInformationRequestMessage requestMessage1 = new ReadEddlItemInformationRequestMessage(functionId, 1003, "");
            ReadEddlItemInformationResponseMessage responseMessage1 = this.ProcessReadEddlItem(requestMessage1);
            if (responseMessage1 == null)
            {
                return false;
            }

            IMenu menu = responseMessage1.BaseItem as IMenu;

            YDeviceDataset dataset = this.Dataset as YDeviceDataset;

            // Items that are not variables are skipped without reporting progress.
            foreach (var w in menu.items.Select((value, index) => new { value, index }))
            {
                var requestMessage2 = new ReadEddlItemInformationRequestMessage(functionId, w.value.id, "");

                var responseMessage2 = this.ProcessReadEddlItem(requestMessage2);
                var variable = responseMessage2.BaseItem as IVariable;
                if (variable != null)
                {
                    // Reads through DragonX under the reference function id, which already stores
                    // the value in OfflineVariables; the block below then also sets EditByte.
                    var requestMessage3 = new GetItemValueRequestMessage(functionId, new List<string>() { responseMessage2.BaseItem.sym_name }, true);
                    var responseMessage3 = this.GetItemValue(requestMessage3);

                    var eVals = new ObservableCollection<ENUM_VALUE>();
                    ENUM_VALUE eVal;
                    foreach (ENUM_VALUE ev in variable.enums)
                    {
                        eVal = new ENUM_VALUE();
                        eVal.desc = ev.desc;
                        eVal.help = ev.help;
                        eVal.value = ev.value;
                        eVals.Add(eVal);
                    }

                    foreach (var ss in responseMessage3.Results)
                    {
                        string key = ss.Key;
                        if (dataset.OfflineVariables.ContainsKey(key))
                        {
                            dataset.OfflineVariables[key].Byte = ss.Value;
                            dataset.OfflineVariables[key].Label = variable.label;
                            dataset.OfflineVariables[key].Unit = variable.misc.unit;
                            dataset.OfflineVariables[key].TypeSize = variable.type_size.size;
                            dataset.OfflineVariables[key].Type = variable.type_size.type;
                            dataset.OfflineVariables[key].Scale = variable.misc.scale;
                            dataset.OfflineVariables[key].Display = variable.display;
                            dataset.OfflineVariables[key].EnumValues = eVals;

                            // Setting EditByte to the value just read makes the edited and
                            // reference values equal, so nothing counts as pending after a fresh
                            // read.
                            dataset.OfflineVariables[key].EditByte = ss.Value;
                        }
                        else
                        {
                            dataset.OfflineVariables[key] = new ItemValueDataSet(ss.Value, variable.label, variable.misc.unit, variable.type_size.size, variable.type_size.type,
                                                                                 variable.misc.scale, variable.display, eVals, null, "",
                                                                                 0, 0, "", null);

                            dataset.OfflineVariables[key].EditByte = ss.Value;
                        }
                    }

                    // Progress is 100 divided by the item count times the zero-based index: with
                    // four items it reports 0, 25, 50 and 75, then 100 after the loop.
                    progress.Invoke(new ProgressInfo((int)((float)100 / menu.items.Count() * w.index)), asyncState);
                }
            }
            progress.Invoke(new ProgressInfo(100), asyncState);

            ApplyActionRequestMessage applyRequestMsg = new ApplyActionRequestMessage(functionId);

            InstanceDataDummy instanceData = this.InstanceData as InstanceDataDummy;
            instanceData.SetModifiedInDtm(ModificationInDtm.DeviceType);
            dataset.ModifiedInDtm = instanceData.ModifiedInDtm;

            // Marks the device type as changed and persists the dataset under the shared key.
            this.SavePersistentData("Welbetor_Devce_Dataset", dataset);

            return result;
        }

        /// <summary>
        /// Starts a download by sending a request event to the UI functions and showing progress;
        /// it refuses with a warning when OfflineParameters is not running.
        /// </summary>
        public bool DownloadToDevice(Fdt.ProgressCallback progress, AsyncCallback callback, object asyncState, DtmOperationCancellationToken cancellationToken)
        {
            bool result = true;

            this.DownloadIsCancelled = false;

            SSOPauseResuming pauseResuming = SSOPauseResuming.GetInstance();

            // The pause flag is set before the running check, so it stays set when the method
            // refuses.
            pauseResuming.EvDownPause = true;

            // Uses IsFunctionRunning, where UploadFromDevice checks the running invoke ids
            // instead.
            if (!this.IsFunctionRunning(KnownFunctions.OfflineParameters.Id))
            {
                this.DtmComponent.FrameApplication.FrameUi.ShowMessageBox(DeviceDtm.Dtm.Properties.Resources.WARNING_ABORT_DOWNLOAD);

                return false;
            }

            this.DtmComponent.Functions.SendUiFunctionEvent(new DownloadToDeviceRequestMessage());

            this.progressInfoViewer = new ProgressInfoViewer(progress, callback, asyncState);

            this.progressInfoViewer.StartProgress("DOWNLOAD");

            this.progressInfoViewer.ViewProgress("DOWNLOAD", cancellationToken);

            return result;
        }

        /// <summary>
        /// Writes every offline value that has a non-empty edited value, one item per SetItemValue
        /// call under OfflineParameters, and reports progress.
        /// </summary>
        public bool WriteDataToDevice(Fdt.ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            bool result = true;

            YDeviceDataset dataset = this.Dataset as YDeviceDataset;

            var od = dataset.OfflineVariables;

            var editedData = new Dictionary<string, ItemValueDataSet>();

            // Entries whose EditByte is null or empty are never written.
            foreach (var item in od)
            {
                if (item.Value.EditByte != null && item.Value.EditByte.Length > 0)
                {
                    editedData.Add(item.Key, item.Value);
                }
            }

            if (editedData == null)
            {
                return false;
            }

            foreach (var dd in editedData.Select((value, index) => new { value, index }))
            {
                var readMessage = new ReadEddlItemInformationRequestMessage(KnownFunctions.OfflineParameters.Id, 0, dd.value.Key);
                var res = this.ProcessReadEddlItem(readMessage);
                var variable = res.BaseItem as IVariable;
                // Only variables with bit 0x02 set in handling are written; others are skipped,
                // and no progress is reported for them.
                if (variable != null && ((int)variable.handling & 0x02) != 0)
                {
                    var editDataSet = new Dictionary<string, byte[]>();
                    editDataSet.Add(dd.value.Key, dd.value.Value.EditByte);

                    // One request per item means each write gets its own read-back, audit entries
                    // and possible mismatch message.
                    var writeMessage = new SetItemValueRequestMessage(KnownFunctions.OfflineParameters.Id, editDataSet);
                    var ress = this.SetItemValue(writeMessage);
                    bool error = ress.CommunicationError.IsCommunicationError;

                    // Progress uses index + 1, so with four edited items it reports 25, 50, 75 and
                    // 100 when every item is written.
                    progress.Invoke(new ProgressInfo((int)((float)100 / editedData.Count * (dd.index + 1))), asyncState);
                }
            }

            progress.Invoke(new ProgressInfo(100), asyncState);

            return result;
        }

        /// <summary>
        /// Prepares device access for a function: online, it creates the DDS driver once and
        /// switches the functions to the device's revision; otherwise it creates the function's
        /// DragonX and, for OfflineParameters, preloads stored offline values.
        /// </summary>
        internal CreateDeviceResponseMessage ProcessCreateDevice(CreateDeviceRequestMessage requestMessage)
        {
            GenericDeviceCommunicationController cmnInstance = this.CommunicationController as GenericDeviceCommunicationController;
            YCommunicationController ycmnInstance = this.CommunicationController as YCommunicationController;

            // Without a controller that is both generic and Y-specific, nothing is created and
            // success is reported.
            if (cmnInstance == null || ycmnInstance == null)
            {
                return new CreateDeviceResponseMessage(true);
            }

            if (requestMessage.FunctionId == KnownFunctions.OnlineParameters.Id)
            {
                bool lockTaken = false;
                try
                {
                    // Locking on the controller makes concurrent callers wait, so only one of them
                    // creates the driver.
                    Monitor.Enter(cmnInstance, ref lockTaken);
                    // The creation flag is checked inside the lock, so a caller that waited finds
                    // the driver already created and skips initialization.
                    if (cmnInstance.IsDdsCreated == false)
                    {
                        ycmnInstance.InitializeDDSDrv();

                        ycmnInstance.SetCommunication();

                        // A failed driver creation returns false; the finally block still releases
                        // the lock.
                        if (!cmnInstance.CreateDDSDrv())
                        {
                            return new CreateDeviceResponseMessage(false);
                        }

                        // The revision is formatted as two lowercase hex digits, so 3 becomes "03"
                        // and 10 becomes "0a", matching the form used to find the condensed-status
                        // assembly.
                        this.ResetFunctions(string.Format("{0:x2}", cmnInstance.DdsDrv.DeviceInfo.devRev));
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(cmnInstance);
                    }
                }
            }
            else
            {
                // The DragonX instance for the requested function is created before anything is
                // preloaded into it.
                cmnInstance.CreateDragonX(requestMessage.FunctionId);

                if (requestMessage.FunctionId == KnownFunctions.OfflineParameters.Id)
                {
                    // OfflineParameters also needs the reference function's DragonX, which holds
                    // the reference values written below.
                    cmnInstance.CreateDragonX(OfflineParameterRefFunctionId);
                    YDeviceDataset dataset = this.Dataset as YDeviceDataset;
                    var od = dataset.OfflineVariables;
                    try
                    {
                        // Edited bytes go to the requested function and reference bytes to the
                        // reference function; the first exception ends the loop, so later values
                        // are not preloaded.
                        foreach (var var in od)
                        {
                            // The loop variable is named var; it holds one key-value pair of
                            // OfflineVariables, not a type.
                            ycmnInstance.PreSetItemValueDragonX(requestMessage.FunctionId, var.Key, var.Value.EditByte);
                            ycmnInstance.PreSetItemValueDragonX(OfflineParameterRefFunctionId, var.Key, var.Value.Byte);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return new CreateDeviceResponseMessage(true);
        }
    }
}
