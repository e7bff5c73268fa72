using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Fdt;
using ApplicationId = Fdt.ApplicationId;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.CommonComponent.Contract.Topology;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.DataAccess;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Network;
using Fdt.Dtm.Network.Hart;
using Fdt.Frame;
using Fdt.Hart;
using Fdt.Dtm.Infrastructure.DataTypes;
using System.Diagnostics;
using System.IO;
using DeviceDtm.Dtm.Messages;
using System.Reflection;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using DeviceDtm.Dtm.Configuration;
using Fdt.Communication.Hart;
using Welbetor.Dds.Hart;

namespace DeviceDtm.Dtm
{
    /// <summary>
    /// Represents the part of the device data object model, which gets created when operating offline.
    /// </summary>
    public class GenericDeviceModel : Fdt.Dtm.Infrastructure.DeviceModel
    {
        #region Nested classes

        /// <summary>
        /// Constants for functions.
        /// </summary>

        #region Constants

        public static readonly int OfflineParameterRefFunctionId = 3002;

        public const string ParametersNotAvailableWrongDevice = "The connected device is invalid (not supported by this Dtm).";
        public const string ParametersNotAvailableConnectionAborted = "The connection to device was aborted.";
        public const string ParametersNotAvailableCommunicationError = "The connected device not found because of communication errors.";
        /// <summary>
        /// This marker is written into every new dataset and checked on load to recognise data of
        /// this device type.
        /// </summary>
        const int ConstVariableValue = 0x159;
        #endregion
        #endregion
        #region Event handler
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="GenericDeviceModel" /> class.
        /// The constructor as it is needed if being registered to FDT through "RegisterClassObject" interface.
        /// </summary>
        public GenericDeviceModel()
            : base()
        {
            // Both constructors register the same message types, so either creation path can
            // handle the same UI and DTM messages.
            SetCommonKnownMessage();
        }

        public GenericDeviceModel(Guid activeDeviceType)
        {
            DtmConfigurationList dtmConfigurationList = new DtmConfigurationList();
            DtmConfigurationItem dtmConfigurationItem;

            // If no item matches the device type, the assignments below depend on GetItem's out
            // value.
            dtmConfigurationList.GetItem(activeDeviceType, out dtmConfigurationItem);

            this.DeviceType         = dtmConfigurationItem.DeviceType;
            this.DeviceTypeId       = dtmConfigurationItem.DeviceId;
            this.Model              = dtmConfigurationItem.Model;
            // The revision starts empty and is resolved later from a loaded dataset.
            this.DeviceRevision     = string.Empty;
            this.Vendor             = dtmConfigurationItem.Vendor;
            this.VendorId           = dtmConfigurationItem.VendorId;

            _ReportingDummy = new YReporting(this);

            this.DtmConfigurationItemData = dtmConfigurationItem;

            SetCommonKnownMessage();
        }

        public void SetCommonKnownMessage()
        {
            this.AddKnownUiMessageType(typeof(Fdt.Dtm.CommonComponent.Contract.UserInterface.Messages.GuiFunctionIdentificationRequestMessage));
            this.AddKnownUiMessageType(typeof(Fdt.Dtm.CommonComponent.Contract.UserInterface.Messages.GuiFunctionIdentificationResponseMessage));

            this.AddKnownUiMessageType(typeof(ReadDynamicVariablesEventMessage));
            this.AddKnownUiMessageType(typeof(ReadEddlItemInformationRequestMessage));
            this.AddKnownUiMessageType(typeof(ReadEddlItemInformationResponseMessage));
            this.AddKnownUiMessageType(typeof(GetItemValueRequestMessage));
            this.AddKnownUiMessageType(typeof(GetItemValueResponseMessage));
            this.AddKnownUiMessageType(typeof(SetItemValueRequestMessage));
            this.AddKnownUiMessageType(typeof(SetItemValueResponseMessage));
            this.AddKnownUiMessageType(typeof(PreSetItemValueRequestMessage));
            this.AddKnownUiMessageType(typeof(PreSetItemValueResponseMessage));
            this.AddKnownUiMessageType(typeof(ReadDeviceInformationRequestMessage));
            this.AddKnownUiMessageType(typeof(ReadDeviceInformationResponseMessage));
            this.AddKnownUiMessageType(typeof(ReadDeviceConfigFolderRequestMessage));
            this.AddKnownUiMessageType(typeof(ReadDeviceConfigFolderResponseMessage));
            this.AddKnownUiMessageType(typeof(ReadConfigFolderRequestMessage));
            this.AddKnownUiMessageType(typeof(ReadConfigFolderResponseMessage));
            this.AddKnownUiMessageType(typeof(ClearStoredListRequestMessage));
            this.AddKnownUiMessageType(typeof(ClearStoredListResponseMessage));
            this.AddKnownUiMessageType(typeof(CreateDeviceRequestMessage));
            this.AddKnownUiMessageType(typeof(CreateDeviceResponseMessage));
            this.AddKnownUiMessageType(typeof(CreateDragonXRequestMessage));
            this.AddKnownUiMessageType(typeof(CreateDragonXResponseMessage));
            this.AddKnownUiMessageType(typeof(StartMethodRequestMessage));
            this.AddKnownUiMessageType(typeof(StartMethodResponseMessage));
            this.AddKnownUiMessageType(typeof(EnableStartMethodRequestMessage));
            this.AddKnownUiMessageType(typeof(EnableStartMethodResponseMessage));
            this.AddKnownUiMessageType(typeof(GetItemValueRequestConcatenateMessage));
            this.AddKnownUiMessageType(typeof(GetItemValueResponseConcatenateMessage));
            this.AddKnownUiMessageType(typeof(GetItemValueRequestCommandMessage));
            this.AddKnownUiMessageType(typeof(GetItemValueResponseCommandMessage));
            this.AddKnownUiMessageType(typeof(GetItemValueRequestCommandConcatenateMessage));
            this.AddKnownUiMessageType(typeof(GetItemValueResponseCommandConcatenateMessage));
            this.AddKnownUiMessageType(typeof(GetSymbolIdRequestMessage));
            this.AddKnownUiMessageType(typeof(GetSymbolIdResponseMessage));
            this.AddKnownUiMessageType(typeof(GetDatasetValueRequestMessage));
            this.AddKnownUiMessageType(typeof(GetDatasetValueResponseMessage));
            this.AddKnownUiMessageType(typeof(SetDatasetValueRequestMessage));
            this.AddKnownUiMessageType(typeof(SetDatasetValueResponseMessage));
            this.AddKnownUiMessageType(typeof(SetDatasetRefValueRequestMessage));
            this.AddKnownUiMessageType(typeof(SetDatasetRefValueResponseMessage));
            this.AddKnownUiMessageType(typeof(OpenUiFunctionRequestMessage));
            this.AddKnownUiMessageType(typeof(OpenUiFunctionResponsetMessage));
            this.AddKnownUiMessageType(typeof(CloseUiFunctionRequestMessage));
            this.AddKnownUiMessageType(typeof(CloseUiFunctionResponsetMessage));
            this.AddKnownUiMessageType(typeof(TriggerMethodInfoRequestMessage));
            this.AddKnownUiMessageType(typeof(TriggerMethodInfoResponceMessage));
            this.AddKnownUiMessageType(typeof(MethodContentsUpdateMessage));
            this.AddKnownUiMessageType(typeof(MethodResultsUpdateRequestMessage));
            this.AddKnownUiMessageType(typeof(MethodResultsUpdateResponceMessage));
            this.AddKnownUiMessageType(typeof(ShowMessageBoxRequestMessage));
            this.AddKnownUiMessageType(typeof(ShowMessageBoxResponseMessage));
            this.AddKnownUiMessageType(typeof(ReadEddlItemInformationEventRequestMessage));
            this.AddKnownUiMessageType(typeof(ReadEddlItemInformationEventResponseMessage));
            this.AddKnownUiMessageType(typeof(ReadEddlItemInformationEventMessage));
            this.AddKnownUiMessageType(typeof(Copy2DdsDataRequestMessage));
            this.AddKnownUiMessageType(typeof(Copy2DdsDataResponseMessage));
            this.AddKnownUiMessageType(typeof(ReadEddlItemInformationOfflineRequestMessage));
            this.AddKnownUiMessageType(typeof(ReadEddlItemInformationOfflineResponseMessage));
            this.AddKnownUiMessageType(typeof(ApplyActionRequestMessage));
            this.AddKnownUiMessageType(typeof(ApplyActionResponseMessage));
            this.AddKnownUiMessageType(typeof(SetUIGeoIdRequestMessage));
            this.AddKnownUiMessageType(typeof(SetUIGeoIdResponseMessage));
            this.AddKnownUiMessageType(typeof(GetWriteProtectValueRequestMessage));
            this.AddKnownUiMessageType(typeof(GetWriteProtectValueResponseMessage));
            this.AddKnownUiMessageType(typeof(RefreshUnitRelationRequestMessage));
            this.AddKnownUiMessageType(typeof(RefreshUnitRelationResponseMessage));
            this.AddKnownUiMessageType(typeof(GetCondensedStatusConfigDataRequestMessage));
            this.AddKnownUiMessageType(typeof(GetCondensedStatusConfigDataResponseMessage));
            this.AddKnownUiMessageType(typeof(ReadCondensedStatusProcessVariablesRequestMessage));
            this.AddKnownUiMessageType(typeof(ReadCondensedStatusProcessVariablesResponseMessage));
            this.AddKnownUiMessageType(typeof(GetCustomInfoRequestMessage));
            this.AddKnownUiMessageType(typeof(GetCustomInfoResponseMessage));
            this.AddKnownUiMessageType(typeof(SetCustomInfoRequestMessage));
            this.AddKnownUiMessageType(typeof(SetCustomInfoResponseMessage));

            // Messages of ProDtmTool
            this.AddKnownDtmMessageType(typeof(Fdt.Dtm.Infrastructure.DtmMessages.GoOnlineRequestMessage));
            this.AddKnownDtmMessageType(typeof(Fdt.Dtm.Infrastructure.DtmMessages.GoOnlineResponseMessage));
            // Upload and download are registered as UI messages, not DTM messages.
            this.AddKnownUiMessageType(typeof(UploadFromDeviceRequestMessage));
            this.AddKnownUiMessageType(typeof(DownloadToDeviceRequestMessage));
        }

        /// <summary><b>[FDT]</b>Creates a folder path to the common device config data.</summary>
        /// <returns>Path to the common config folder</returns>
        /// <remarks>FDT Method Defintion : FDT Devices shall store configuration data like any Config, Data or State in a folder which 
        /// is common to all FDT Hosts. The FDT Host shall read the Folder Path from 
        /// the Device. The Application Data Folder shall be configurable during the 
        /// DTM Installation.</remarks>
        public string CreateConfigFolderPath()
        {

            // The folder is resolved relative to the executing assembly's location, not to the
            // host's working directory.
            Assembly assembly = Assembly.GetExecutingAssembly();
            string location = assembly.Location;
            string name     = assembly.ManifestModule.Name;

            // Replace removes every occurrence of the module file name, not only the trailing one.
            // For "C:\Dtm\Dev.dll" with name "Dev.dll" the result is "C:\Dtm\", which keeps the
            // trailing separator that the following concatenation relies on.
            string rootFilePath     = location.Replace(  name, ""  );

            // Because the literal is verbatim, each "\\" stays two characters, so the returned
            // path ends in doubled separators (e.g. "C:\Dtm\Config\\HART\\"). Windows path
            // resolution treats a doubled separator as one.
            return rootFilePath + @"Config\\HART\\";

        }


        /// <summary><b>[FDT]</b>Creates a folder path to the device config data.</summary>
        /// <returns>Path to the device config folder</returns>
        public string CreateDeviceConfigFolderPath()
        {
            // VendorId
            int iVendorID = Convert.ToInt32(this.VendorId, 16);

            // DeviceTypeId
            int iDeviceID = Convert.ToInt32(this.DeviceTypeId, 16);

            // The revision subfolder is added only when this type is the revision-switched type
            // and a revision is known. Otherwise all revisions share the type folder.
            if ( IsSwitchedDeviceType && DeviceRevisionResolved )
            {
                // DeviceRevision
                int iDeviceRevision  = Convert.ToInt32(this.DeviceRevision, 16);


                // Worked example: VendorId "3A", DeviceTypeId "1F", DeviceRevision "5" give
                // "...00003A\\001F\\05". X6, X4 and X2 pad to at least that many digits and never
                // truncate longer values.
                return     CreateConfigFolderPath()
                        +  iVendorID.ToString("X6")    + @"\\"
                        +  iDeviceID.ToString("X4")    + @"\\"
                        +  iDeviceRevision.ToString("X2");
            }

            // With no switched type or no resolved revision, the path stops at the device type
            // folder, e.g. "...00003A\\001F".
            return     CreateConfigFolderPath()
                    +  iVendorID.ToString("X6")    + @"\\"
                    +  iDeviceID.ToString("X4");
        }


        /// <summary> Get IsCommunicationAllowed </summary>
        public bool GetIsCommunicationAllowed() { return IsCommunicationAllowed; }


        /// <summary>
        /// Returns variable name list for each function
        /// </summary>
        public virtual bool GetVariableList(int functionId, out List<string> variableList)
        {
            // The default returns an empty list and reports success for every function ID.
            variableList = new List<string>();
            return true;
        }

        public bool DeviceRevisionResolved
        {
            get
            {
                // A null or empty revision counts as unresolved. The second constructor sets it to
                // empty, so it stays unresolved until a loaded dataset supplies one.
                if (  string.IsNullOrEmpty( this.DeviceRevision )  ) return false;
                else                                                 return true;
            }
        }

        /// <summary>
        /// The comparison is an exact, case-sensitive string compare. "1F" and "001F" do not match.
        /// </summary>
        public bool IsSwitchedDeviceType { get { return _customInfo.DevRevSwitch.DevType == DeviceTypeId; } }



        /// <summary>
        /// Process the given dataset.
        /// On DatasetCreate state, all registered GUI's are informed to update the content of the GUI.
        /// On DatasetLoad/DatasetRestore state, all registered GUI's are informed to update the content of the GUI.
        /// </summary>
        /// <param name="datasetState">State of the dataset.</param>
        protected override void ProcessDataset(DatasetState datasetState)
        {
            switch (datasetState)
            {
                case DatasetState.DatasetCreate:

                    // The dataset must be locked before FormatId is written. A failed lock aborts
                    // creation with an exception, before any dataset exists.
                    LockResult transactionState;
                    transactionState = DtmComponent.Dataset.StartTransaction();
                    if (!transactionState.IsLocked)
                    {
                        throw new FdtOperationFailedException(String.Format("Locking of StartTransaction failed. Error Message : {0}", transactionState.Message));
                    }

                    ITypeConfiguration configuration = GetActiveTypeConfiguration();

                    DtmComponent.Dataset.FormatId = configuration.DatasetFormatId.Value;

                    // close transaction
                    DtmComponent.Dataset.CloseTransaction(true);


                    // The format ID is committed and the transaction closed before the dataset
                    // object is built and saved.
                    CreateDataset();
                    Dataset.ModifiedInDtm = ModificationInDtm.NotModified;

                    // The key must stay identical to the one used in the DatasetLoad branch, or
                    // previously saved data can no longer be found.
                    SavePersistentData("Welbetor_Devce_Dataset", Dataset);

                    break;

                case DatasetState.DatasetLoad:

                    // The same storage key as in DatasetCreate is used here.
                    Dataset = (YDeviceDataset)LoadPersistentData("Welbetor_Devce_Dataset", typeof(YDeviceDataset));

                    // A marker mismatch is only logged. Loading continues with the foreign data.
                    if (Dataset.ConstVariable != ConstVariableValue)
                    {
                        Logger.LogError(this, "Failed to load Data. It's different device type of data.");
                    }

                    // InstanceData must be an InstanceDataDummy. Otherwise the "as" cast yields
                    // null and the next call throws NullReferenceException.
                    InstanceDataDummy instanceDataLoad = InstanceData as InstanceDataDummy;
                    instanceDataLoad.SetModifiedInDtm(Dataset.ModifiedInDtm);

                    YDeviceDataset ydeviceDataset = Dataset as YDeviceDataset;
                    // The revision is taken only from datasets of version 2 or later that carry
                    // configuration data. Older data leaves DeviceRevision as it was.
                    if (ydeviceDataset.DtmConfigurationItemData != null && ydeviceDataset.Version >= 2)
                    {
                        this.DeviceRevision = ydeviceDataset.DtmConfigurationItemData.DevRev;
                    }
                    // The selected revision always mirrors the current DeviceRevision, which may
                    // be empty.
                    this._customInfo.DevRevSwitch.SelectedDevRev = this.DeviceRevision;

                    break;

                case DatasetState.DatasetRestore:
                    // A fresh dataset is needed first because Migration fills its
                    // OfflineVariables.
                    CreateDataset();

                    IDataSubset migratedData;
                    // If the migration key is absent, the fresh empty dataset is kept.
                    if (!DtmComponent.Dataset.InstanceData.TryGetValue(DataMigrationUtility.Fdt12DataKey, out migratedData) || migratedData == null)
                    {
                        break;
                    }


                    var dtmConfigurationItem = new DtmConfiguration();
                    bool match = false;
                    foreach (var format in dtmConfigurationItem.CompatibleDatasetFormats)
                    {
                        // data-loadable version
                        if (format.ProgId == migratedData.Descriptor)
                        {
                            match = true;
                            break;
                        }
                    }

                    // With no compatible format, the fresh empty dataset is kept and the
                    // old-format subset is left in place.
                    if (!match)
                    {
                        break;
                    }

                    // Migration old data
                    byte[] data = migratedData.ReadData();

                    YDeviceDataset migratedDataset = Migration(data);
                    if (migratedDataset == null)
                    {
                        break;
                    }
                    Dataset = migratedDataset;

                    instanceDataLoad = InstanceData as InstanceDataDummy;
                    instanceDataLoad.SetModifiedInDtm(Dataset.ModifiedInDtm);

                    // The old-format subset is removed under its own transaction, so a later
                    // restore does not migrate it again.
                    LockResult transactionResult = DtmComponent.Dataset.StartTransaction();
                    if (!transactionResult.IsLocked)
                    {
                        throw new FdtOperationFailedException(String.Format("Locking of StartTransaction failed. Error Message : {0}", transactionResult.Message));
                    }
                    DtmComponent.Dataset.InstanceData.Remove(DataMigrationUtility.Fdt12DataKey);
                    DtmComponent.Dataset.CloseTransaction(true);
                    break;

                case DatasetState.NoDataset:
                    break;

                default:
                    throw new ArgumentOutOfRangeException("Unknown datasetState");
            }
        }


        /// <summary>
        /// Converts data saved in the older format into this dataset. It returns null when the
        /// header check fails or no entries could be read.
        /// </summary>
        private YDeviceDataset Migration(byte[] bs)
        {
            YCommunicationController communicationController
                           = CommunicationControllerInternal as YCommunicationController;

            // Prepare Dragonx instance
            communicationController.CreateDragonX(KnownFunctions.OfflineParameters.Id);
            // Both instances must exist before values are pre-set into them below.
            communicationController.CreateDragonX(GenericDeviceModel.OfflineParameterRefFunctionId);


            // convert json string
            string[] data = DataMigrationUtility.ExtractDtmData(bs);

            if (!DataMigrationUtility.CheckFileHeader(data))
            {
                return null;
            }

            Dictionary<string, ItemValueDataSet> itemDataset = ReadPersistentData(data);
            // The communication error flag is cleared regardless of whether parsing produced data.
            IsCommunicationError = false;
            if (itemDataset == null)
            {
                return null;
            }

            // Set data to the envoy
            foreach (var item in itemDataset)
            {
                // The reference function receives the stored byte value and the offline function
                // receives the edited value, so the two can differ after migration.
                communicationController.PreSetItemValueDragonX(OfflineParameterRefFunctionId, item.Key, item.Value.Byte); // REV immediate value
                communicationController.PreSetItemValueDragonX(KnownFunctions.OfflineParameters.Id, item.Key, item.Value.EditByte); // EDIT immediate value
            }

            // item values = EDIT immediate value == Display Value
            YDeviceDataset tmpDataset = Dataset as YDeviceDataset;

            // Dictionary.Add throws on an existing key. It relies on OfflineVariables being
            // freshly created and the parsed keys being unique.
            foreach (var itemDataSet in itemDataset)
            {
                tmpDataset.OfflineVariables.Add(itemDataSet.Key, itemDataSet.Value);
            }

            return tmpDataset;
        }


        /// <summary>
        /// Each accepted line starts with a quote and splits into exactly 8 fields: tag, item tag,
        /// entry ID, hierarchy, value, reference value, unit and original value. Lines with any
        /// other field count, and empty lines, are skipped. A null input returns null.
        /// </summary>
        private Dictionary<string, ItemValueDataSet> ReadPersistentData(string[] filedata)
        {
            if (filedata == null)
            {
                return null;
            }

            int MaxDataNumber = 8;

            Dictionary<string, ItemValueDataSet> itemDataset = new Dictionary<string, ItemValueDataSet>();

            YCommunicationController communicationController
                = CommunicationControllerInternal as YCommunicationController;

            foreach (var element in filedata)
            {
                if (element.Length > 0 && element.First() == '\"')
                {
                    string[] entries = element.Split(new string[] { ",", "\",\"" }, StringSplitOptions.None);
                    if (entries.Length == MaxDataNumber)
                    {
                        // This strips the opening quote of the first field.
                        string tagname      = entries[0].Remove(0, 1);
                        string itemTagName  = entries[1];                       // Item Tag Name
                        string entryID      = entries[2];                       // Entry ID
                        string heirarchy    = entries[3];                       // Heirarchy
                        string value        = entries[4];                       // Value
                        string refval       = entries[5];
                        string engunits     = entries[6];                       // Eng Units
                        string origVal      = "";
                        // This strips the last character, the closing quote, of the final field.
                        // An empty field leaves origVal empty.
                        if (entries[7].Length > 0) { origVal = entries[7].Remove(entries[7].Length - 1, 1); }
                        // "-/-" marks a missing reference value and is converted as empty.
                        if (refval.Equals("-/-")) { refval = ""; }

                        uint TypeCode = 0;                                      // TypeCode
                        uint TypeSize = 0;                                      // TypeSize
                        double Scaling = 0.0;                                   // Scaling
                        string DisplayFormat = "";                              // Display Format
                        ObservableCollection<ENUM_VALUE> EnumerationList = new ObservableCollection<ENUM_VALUE>(); // Enumeration List
                        byte[] ConvertedByteData = null;
                        byte[] originalBitValue = null;

                        // Only items that resolve to IVariable get type information. Others are
                        // stored with null byte data, zero type and size, and an empty enumeration
                        // list.
                        IItemBaseInformation itemInfo = communicationController.ReadEddlItem(KnownFunctions.OfflineParameters.Id, entryID);

                        IVariable itemInfoVariable = itemInfo as IVariable;
                        if (itemInfoVariable != null)
                        {
                            TypeSize = itemInfoVariable.type_size.size;
                            TypeCode = itemInfoVariable.type_size.type;
                            DisplayFormat = itemInfoVariable.display;
                            Scaling = itemInfoVariable.misc.scale;

                            EnumerationList = new ObservableCollection<ENUM_VALUE>();
                            foreach (Welbetor.Dds.Hart.ENUM_VALUE item in itemInfoVariable.enums)
                            {
                                ENUM_VALUE enumValue = new ENUM_VALUE();
                                enumValue.desc = item.desc;
                                enumValue.help = item.help;
                                enumValue.value = item.value;

                                EnumerationList.Add(enumValue);
                            }

                            VAR_MISC varMisc = itemInfoVariable.misc;
                            ConvertedByteData = DataMigrationUtility.StringConverterToByteDataOffline(refval
                                                                                                 , TypeSize
                                                                                                 , TypeCode
                                                                                                 , varMisc.scale
                                                                                                 , EnumerationList);

                            originalBitValue = DataMigrationUtility.StringConverterToByteDataOffline(origVal
                                                                                                , TypeSize
                                                                                                , TypeCode
                                                                                                , varMisc.scale
                                                                                                , EnumerationList);
                        }

                        // The entry ID is the key. A duplicate entry ID throws ArgumentException
                        // and aborts the whole read.
                        itemDataset.Add(entryID, new ItemValueDataSet(ConvertedByteData, value, engunits, TypeSize, TypeCode, Scaling, DisplayFormat, EnumerationList, originalBitValue, string.Empty, 0, 0.0, string.Empty, null));
                    }
                }
            }

            return itemDataset;
        }

        /// <summary>
        /// Creates a new DeviceDataset and initializes the instance specific beginning with user specific definitions.
        /// </summary>
        protected override void CreateDataset()
        {
            Guid hartProtocolID = HartBasicInfo.ProtocolId;

            AddressInfo tempAddInfo = new AddressInfo(hartProtocolID)
            {

            };

            // Only the first network data item of the HART protocol is used. An empty list throws.
            var addressData = (NetworkData)NetworkData.GetNetworkDataInfo(HartBasicInfo.ProtocolId).NetworkDataItems[0];
            // The default address is polling address 1 in short-frame mode, with placeholder tags
            // and an empty long address.
            DeviceAddress<HartDeviceAddress> deviceAddress = new DeviceAddress<HartDeviceAddress>(
                addressData.Id,
                new HartDeviceAddress(
                    1,
                    "shortTag", "longTag",
                    HartDeviceAddress.AddressingModeSelection.ShortFrame,
                    new HartLongAddress()
                    ));

            tempAddInfo.DeviceAddresses = new FdtList<DeviceAddress>(deviceAddress);

            Dataset = new YDeviceDataset
            {
                ConstVariable = ConstVariableValue,
                OnlineVariables = new Dictionary<string, ItemValueDataSet>(),
                OfflineVariables = new Dictionary<string, ItemValueDataSet>(),
                UploadVariables = new Dictionary<string, ItemValueDataSet>(),
                OnlinePrintVariables = new Dictionary<string, ItemValueDataSet>(),
                AFPVariables = new Dictionary<string, ItemValueDataSet>(),
                DtmConfigurationItemData = new DtmConfigurationItem(),

                // Set communication address according to FDT Review. Different from Application manual.
                DeviceAddresses = tempAddInfo,

                UseIncomingSequentialCommunication = false,
                UseOutgoingSequentialCommunication = true,
                
                };
            // This is raised after Dataset is assigned, so listeners see the new address info.
            Guid tag = this.DtmComponent.RuntimeInformation.DtmSystemTag;
            this._NetworkDataContainer.RaiseAddressInfoChangedEvent(tag,
                hartProtocolID, (FdtList<IdReference>)null);
        }

        /// <summary>
        /// <b>[FDT]</b>Gets the object for the online specific extensions of a device dtm.
        /// </summary>
        public override IOnlineOperation OnlineOperations
        {
            get { return null; }
        }

        /// <summary><b>[FDT]</b>Gets Child Communication channel
        /// </summary>
        /// <value>Child Communication channel</value>
        public override ChildCommunicationChannel ChildCommunicationChannel
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the list of functions which show a graphical user interface on activation and need communication to a device.
        /// </summary>
        protected override IEnumerable<Int32> OnlineFunctions
        {
            get
            {
                return new Int32[]
                {
                    KnownFunctions.OnlineParameters.Id,
                    KnownFunctions.WpfDeviceStatusFunction.Id,
                    KnownFunctions.WpfLoopTestFunction.Id,
                    KnownFunctions.WpfWriteProtectFunction.Id,
                    KnownFunctions.WpfService1Function.Id,
                    KnownFunctions.WpfService2Function.Id,
                    KnownFunctions.WpfTORSADEXFunction.Id,
                    KnownFunctions.WpfSignalCharacterizerFunction.Id,
                    KnownFunctions.CondensedStatusConfigurationFunction.Id,
                };
            }
        }

        /// <summary>
        /// Creates an application protocol specific instance of an implementation of ICommunicationController interface
        /// which is used for communication.
        /// </summary>
        protected override ICommunicationController CreateCommunicationController() 
        {
            return new GenericDeviceCommunicationController(DtmComponent, this);
        }

        /// <summary>
        /// Is called if device dtm shall instantiate the online device. This method is actually doing nothing
        /// to keep the device dtm in offline mode.
        /// </summary>
        protected override void OnInitialize(DatasetState datasetState, FdtList<ChangedTopologyNodes> newChildTopology)
        {
            // do nothing to keep device dtm devices offline
        }

        /// <summary>
        /// Creates all Function.
        /// </summary>
        protected override FunctionInfo CreateFunctions()
        {
            return new FunctionInfo
            {
                FunctionItems = new FdtList<FunctionItem>()
                {
                    KnownFunctions.OnlineParameters.CreateNewUiFunction(
                        ApplicationId.OnlineParameterization,
                        true/*SupportsParallelConnectionUserInterface*/, 
                        true/*IsConnectionRequired*/),

                    KnownFunctions.OfflineParameters.CreateNewUiFunction(
                        ApplicationId.OfflineParameterization,
                        true/*SupportsParallelConnectionUserInterface*/,
                        true/*IsConnectionRequired*/),
                },
                
                // Offline-Parameter
                DefaultFunctionId = KnownFunctions.OfflineParameters.Id,
            };
        }

        /// <summary>
        /// This method is overridden cause of a common behavior of OnlineParameters and OfflineParameters. 
        /// If device is connectable to the server we want to be online if any of those functions is opened.
        /// And we will be offline if any of those functions is closed. <see cref="UnregisterUserInterface"/>
        /// </summary>
        /// <param name="functionId">
        ///   A function identifier.
        /// </param>
        /// <param name="invokeId">
        ///   A function invoke identifier.
        /// </param>
        public override void RegisterUserInterface(int functionId, Guid invokeId) 
        {
            base.RegisterUserInterface(functionId, invokeId);

            // The connection is attempted only when possible. Registration itself always happens
            // first.
            if (CommunicationControllerInternal.CanConnect) 
            {
                CommunicationControllerInternal.Connect(false);
            }
        }

        /// <summary>
        /// This method is overridden cause of a common behavior of <see cref="RegisterUserInterface"/>.
        /// </summary>
        /// <param name="invokeId">A function invoke identifier.</param>
        public override void UnregisterUserInterface(Guid invokeId) 
        {
            base.UnregisterUserInterface(invokeId); 
        }


        /// <summary>
        /// Processes an UI-message sent to the device dtm. 
        /// </summary>
        /// <param name="requestMessage">A well-known message that can be understood by this Dtm.</param>
        /// <param name="progressCallback">A callback, which reports progress of the function.</param>
        /// <param name="asyncOperationContext">A <see cref="DtmOperationContext"/>.</param>
        /// <param name="cancellationToken">A cancellation token, which allows to cancel the request message.</param>
        /// <returns>The response message if the message was processed by this device dtm otherwise null.</returns>
        protected override DtmResponseMessage ProcessUiMessage(
            DtmRequestMessage requestMessage,
            ProgressCallback<FdtList<DtmResponseMessage>> progressCallback,
            DtmOperationContext asyncOperationContext, DtmOperationCancellationToken cancellationToken) 
        {
            DtmResponseMessage responseMessage = null;

            // Execute common known messages
            responseMessage = base.ProcessUiMessage(requestMessage, progressCallback, asyncOperationContext, cancellationToken);

            return responseMessage;
        }
        
        /// <summary>
        /// This method is called when asynchronous communication for dtms is supported (<see cref="IDeviceModel.IsCommunicationAsyncSupported"/>) and the dtm device shall
        /// process a dtm message asynchronously. That makes it possible to cancel such operation or track its progress.
        /// </summary>
        /// <remarks>
        /// If you also want to provide an asynchronous UI communication you may override the method <see cref="ProcessUiMessage"/>.
        /// </remarks>
        /// <param name="requestMessage">A well-known message that can be understood by this Dtm.</param>
        /// <param name="progressCallback">A callback, which reports progress of the function.</param>
        /// <param name="asyncOperationContext">A <see cref="DtmOperationContext"/>.</param>
        /// <param name="cancellationToken">A cancellation token, which allows to cancel the request message.</param>
        /// <returns>The response message if the message was processed by this device dtm otherwise null.</returns>
        protected override DtmResponseMessage ProcessDtmMessage(
            DtmRequestMessage requestMessage,
            ProgressCallback<FdtList<DtmResponseMessage>> progressCallback,
            DtmOperationContext asyncOperationContext, DtmOperationCancellationToken cancellationToken)
        {
            if (requestMessage is Fdt.Dtm.Infrastructure.DtmMessages.GoOnlineRequestMessage)
            {
                bool communCationIsOk = false;
                // Connection failures are swallowed, and the response then reports false instead
                // of propagating an exception.
                if (CommunicationControllerInternal.CanConnect)
                {
                    try
                    {
                        CommunicationControllerInternal.Connect(true);
                        communCationIsOk = true;
                    }
                    catch
                    {
                    }
                }

                return new Fdt.Dtm.Infrastructure.DtmMessages.GoOnlineResponseMessage(communCationIsOk);
            }

            // null tells the base class that this model did not handle the message.
            return null;
        }


        /// <summary>
        /// Executes a command (write instruction) function of this device.
        /// </summary>
        /// <remarks>
        /// Please consult the fdt documentation to find information about long running functions and their support by fdtContainer.
        /// </remarks>
        /// <param name="functionId">A function id provided by this dtm.</param>
        /// <param name="parameters">A list of function parameter values, the dtm device instance should use.</param>
        /// <param name="progress">A function which reports any progress and status information.</param>
        /// <param name="context">Asynchronous execution context. If the device is executing a long run.</param>
        /// <param name="cancellationToken">A token identifying this function. This shall be used to cancel long running functions.</param>
        /// <returns>Result of the function execution. May be null if the function has no result value.</returns>
        protected override FunctionResult ExecuteCommandFunction(int functionId, IEnumerable<FunctionArgument> parameters, Action<String, Int32> progress, DtmOperationContext context, DtmOperationCancellationToken cancellationToken)
        {
            return null;
        }


        /// <summary>
        /// Executes a static function of this device.
        /// </summary>
        /// <remarks>
        /// Please consult the fdt documentation to find information about long running functions and their support by fdtContainer.
        /// </remarks>
        /// <param name="functionId">A function id provided by this dtm.</param>
        /// <param name="parameters">A list of function parameter values, the dtm device instance should use.</param>
        /// <param name="progress">A function which reports any progress and status information.</param>
        /// <param name="context">Asynchronous execution context. If the device is executing a long run.</param>
        /// <param name="cancellationToken">A token identifying this function. This shall be used to cancel long running functions.</param>
        /// <returns>Result of the function execution. May be null if the function has no result value.</returns>
        protected override FunctionResult ExecuteStaticFunction(int functionId, IEnumerable<FunctionArgument> parameters, Action<String, Int32> progress, DtmOperationContext context, DtmOperationCancellationToken cancellationToken)
        {
            return null;
        }

        /// <summary>
        /// Alters how native resources and managed resources are handled when the app is being terminated. 
        /// Must be overridden to dispose additional resources if they were created by an application runtime.
        /// This method gets automatically called by DtmModelBase.Dispose.
        /// </summary>
        /// <param name="deleteInstance">A value indicating if instance specific resources should be released.</param>
        protected override void Release(bool deleteInstance)
        {
            // The driver is finalised before the base release, while the communication controller
            // is still available.
            CommunicationControllerInternal.FinalizeDDSDrv();

            base.Release(deleteInstance);
        }


        #endregion

        #region Private methods

        /// <summary>
        /// Gets the device model specific implementation of a <see cref="YCommunicationController"/>.
        /// </summary>
        private GenericDeviceCommunicationController CommunicationControllerInternal
        {
            get
            {
                // The cast throws InvalidCastException if the controller was created as any other
                // type.
                return (GenericDeviceCommunicationController)CommunicationController;
            }
        }

        private void OnProduceCommunicationRequestCallback(CommunicationRequestStatistic request) { }

        /// <summary>
        /// A running operation is cancelled and then awaited unless already cancelled, and
        /// exceptions from waiting are ignored. It is always disposed and cleared, so a second call
        /// does nothing.
        /// </summary>
        private void StopProduceCommunication()
        {
            if (_ProduceCommunicationOperation != null)
            {
                if (!_ProduceCommunicationOperation.IsCompleted)
                {
                    _ProduceCommunicationOperation.Cancel();

                    try
                    {
                        if (!_ProduceCommunicationOperation.IsCancelled)
                        {
                            _ProduceCommunicationOperation.Wait();
                        }
                    }
                    catch { }
                }
                _ProduceCommunicationOperation.Dispose();
                _ProduceCommunicationOperation = null;
            }
        }

        #region Private fields

        private DtmOperation _ProduceCommunicationOperation = null;

        #endregion

        #endregion

        #region Protected

        /// <summary>
        /// A structure holding device dtm specific data.
        /// </summary>
        protected CustomInfo _customInfo = new CustomInfo(new List<CustomItem>());
        #endregion

        #region GenericDeviceModel Property
        /// <summary>
        /// Gets a device Model, i.e. communication name tag.
        /// </summary>
        public string Model { get; protected set; }
        /// <summary>
        /// Gets a device type.
        /// </summary>
        public string DeviceType { get; protected set; }
        /// <summary>
        /// Gets a device type ID.
        /// </summary>
        public string DeviceTypeId { get; protected set; }
        /// <summary>
        /// Gets/Sets a device revision.
        /// </summary>
        public string DeviceRevision { get; set; }
        /// <summary>
        /// Gets a vendor.
        /// </summary>
        public string Vendor { get; protected set; }
        /// <summary>
        /// Gets a vendor ID.
        /// </summary>
        public string VendorId { get; protected set; }
        /// <summary>
        /// Gets/Sets MethodType.
        /// </summary>
        public MethodType MethodContentsType { get; set; }
        /// <summary>
        /// Gets/Sets MethodTitle.
        /// </summary>
        public string MethodTitle { get; set; }
        /// <summary>
        /// Gets/Sets MethodText.
        /// </summary>
        public string MethodText { get; set; }
        /// <summary>
        /// Gets/Sets No Acknowledgement.
        /// </summary>
        public int NoAck { get; set; }
        /// <summary>
        /// Gets/Sets Return Value.
        /// </summary>
        public int RetVal { get; set; }
        /// <summary>
        /// Gets/Sets a variable name that monitors the PV value.
        /// </summary>
        public string Vari { get; set; }
        /// <summary>
        /// Gets/Sets PV value converted to String.
        /// </summary>
        public string Val { get; set; }
        /// <summary>
        /// Gets/Sets a engineering unit converted to String.
        /// </summary>
        public string Unit { get; set; }
        /// <summary>
        /// Gets/Sets Type.
        /// </summary>
        public ushort Type { get; set; }
        /// <summary>
        /// Gets/Sets DD manual select list.
        /// </summary>
        public String[] SelectList { get; set; }
        /// <summary>
        /// Gets/Sets selected manual select value.
        /// </summary>
        public uint Answer { get; set; }
        /// <summary>
        ///  Gets/Sets BIT_ENUM values.
        /// </summary>
        public uint[] BitValue { get; set; }
        /// <summary>
        /// Gets/Sets a value indicating whether a communication error has occurred.
        /// </summary>
        public bool IsCommunicationError { get; set; }
        /// <summary>
        /// Gets equipment configuration items.
        /// </summary>
        public DtmConfigurationItem DtmConfigurationItemData { get; private set; }
        /// <summary>
        /// Gets/Sets the dialog box for the progress of the GetData/SetData.
        /// </summary>
        public ProgressInfoViewer progressInfoViewer { get; set; }
        /// <summary>
        /// FDT DTM Specification Ver.1.2 supports Mode and Option Items and Cancel Button while 
        /// receiving the data. Therefore, UploadIsCancelled has changed from the timing of 
        /// its passing judgment.
        /// </summary>
        public bool UploadIsCancelled { get; set; }
        /// <summary>
        /// FDT DTM Specification Ver.1.2 supports Mode and Option Items and Cancel Button while 
        /// receiving the data. Because sending data can be canceled at any time 
        /// by OSU, DownloadIsCancelled has changed from the timing of its passing judgment.
        /// </summary>
        public bool DownloadIsCancelled { get; set; }

        /// <summary>
        /// Gets customer information to be read from EEPROM.
        /// </summary>
        public CustomInfo CustomInfo { get { return _customInfo; } }

        internal class CommunicationRequestStatistic
        {
            public int PacketNumber;
            public int RequestNumber;
            public Stopwatch Stopwatch;
            public bool IsCompleted;
            public string ErrorMessage;
            public ManualResetEvent CompletedEvent;

            public CommunicationRequestStatistic(int packetNumber, int requestNumber)
            {
                this.PacketNumber = packetNumber;
                this.RequestNumber = requestNumber;
                this.Stopwatch = new Stopwatch();
                this.IsCompleted = false;
                this.ErrorMessage = null;
                this.CompletedEvent = null;
            }

            public int ProcessTime
            {
                get
                {
                    // Elapsed milliseconds are truncated to int.
                    return (int)Stopwatch.ElapsedMilliseconds;
                }
            }

            public bool IsErrorOccured
            {
                get
                {
                    return (ErrorMessage != null);
                }
            }

            /// <summary>
            /// This returns immediately when no completion event was set, which is the constructor
            /// default.
            /// </summary>
            public void Wait()
            {
                ManualResetEvent mEvent = CompletedEvent;
                if (mEvent != null)
                {
                    mEvent.WaitOne();
                }
            }
        }


        #endregion

        #region Common Service

        #region OfflineParameterMode
        public int OfflineParamRefFuncId { get { return OfflineParameterRefFunctionId; } }


        #endregion

        #endregion

    }
}
