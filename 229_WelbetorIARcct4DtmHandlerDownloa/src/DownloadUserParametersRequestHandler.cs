/*
 * Handles a request to restore user parameters from a backup file by reporting how the backup fits
 * the connected device; any other request type is passed to the next handler in the chain.
 * ProcessDtmMessage loads the backup and rejects it when the data, the restore scope or the
 * user-parameter list is missing or wrong. It can also enter service and/or factory mode through
 * the shared Adaptor before the checks and leave those modes afterwards.
 * DoCheckSensorTypeAndIOType reads the sensor type, IO type and SI unit from the device, with help
 * from GetIOTypeInfo and GetSIUnitInfo, and compares them with the backup. It writes mismatch and
 * compatibility flags onto the response, and SetRestorationSchemaInformation then copies revision
 * and IO details from the backup onto that same response. NeedSerivceMode and NeedFactoryMode must
 * be set before ProcessDtmMessage runs, because they decide which modes are entered and whether
 * the modes are disabled again.
 */
using Fdt.Datatypes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response;
using Welbetor.IA.Rcct4.Dtm.Handler;
using Welbetor.IA.Rcct4.Dtm.Parameters;

namespace Welbetor.IA.Rcct4.Dtm.Handler.DownloadParameters
{
    /// <summary>
    /// Acts as one link in a chain of handlers: requests it does not recognise go to Successor, and
    /// the inherited Adaptor is used for every device read and every mode change.
    /// </summary>
    public class DownloadUserParametersRequestHandler : DtmRequestHandler
    {
        #region Class Variables

        private Dictionary<Guid, RcctConfigParametersInfo> RequestsMapping;

        #endregion

        /// <summary>
        /// Gets the value of NeedFactoryMode flag.
        /// </summary>
        /// <value>
        /// The value of NeedFactoryMode flag.
        /// </value>
        public bool NeedFactoryMode
        { get; set; }

        /// <summary>
        /// Gets the value of NeedSerivceMode flag.
        /// </summary>
        /// <value>
        /// The value of NeedSerivceMode flag.
        /// </value>
        public bool NeedSerivceMode
        { get; set; }

        /// <summary>
        /// Process the request for backup restore
        /// </summary>
        /// <param name="requestMessage">The request message</param>
        /// <returns>The response message to request.</returns>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            // Stays null when the request is not a restore request and no Successor is set, so the
            // caller then receives null.
            AdvancedFunctionDtmResponseMessage responseMessage = null;

            var restoreUserParametersReq = requestMessage as RestoreParametersRequest;
            if (restoreUserParametersReq == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
            }
            else if (requestMessage is RestoreParametersRequest)
            {
                bool modesEntered = false;
                try
                {
                    // Starts as a success response so that DoCheckSensorTypeAndIOType can set its
                    // flags on it; each failure path below swaps in a fresh failure response
                    // instead.
                    responseMessage = new RestoreParametersResponse(true);
                    // The whole backup is deserialized from TargetFilePath; a null result is
                    // reported as a failure with no Details text.
                    var restoredData = SerializationHelper.DeserializeBackupData<BackupParametersData>(((RestoreParametersRequest)requestMessage).TargetFilePath);

                    if (restoredData == null)
                    {
                        responseMessage = new RestoreParametersResponse(false);
                        return responseMessage;
                    }

                    // Only the UserParameters restore scope is accepted; any other scope fails
                    // with Details set, unlike the other early failures, which set no Details.
                    if (((RestoreParametersRequest)requestMessage).RestoreTarget != BackupScope.UserParameters)
                    {
                        responseMessage = new RestoreParametersResponse(false);
                        ((RestoreParametersResponse)responseMessage).Details = "Incompatible data";
                        return responseMessage;
                    }
                    // The checks below search this list by ItemId, so a backup without it is
                    // rejected before any mode is entered.
                    if (restoredData.UserParameters == null)
                    {
                        responseMessage = new RestoreParametersResponse(false);
                        return responseMessage;
                    }

                    // Set before any mode is entered, so an exception thrown while entering a mode
                    // still makes the catch block run DisableServiceFactoryFunctionsAfterFailure.
                    modesEntered = true;
                    bool IsSuccessToEnter = true;
                    if (NeedSerivceMode)
                    {
                        IsSuccessToEnter = ServiceFactoryModeUtility.EnterServiceMode(Adaptor);
                    }
                    if (NeedFactoryMode)
                    {
                        // Because of the && short-circuit, factory mode is not attempted once
                        // service mode has failed. For example, with both flags true and
                        // EnterServiceMode returning false, neither EnterFactoryMode nor the
                        // device check is called, and a failure response is returned after the
                        // modes are disabled.
                        IsSuccessToEnter = IsSuccessToEnter && ServiceFactoryModeUtility.EnterFactoryMode(Adaptor);
                    }
                    // The device check runs while the requested modes are still active, before
                    // they are disabled; it returns false only when the sensor-type read reports
                    // an error.
                    IsSuccessToEnter = IsSuccessToEnter && DoCheckSensorTypeAndIOType(requestMessage.InvokeId, responseMessage, restoredData);
                    // Runs whenever either mode was requested, even if entering it failed or the
                    // check returned false. This way the device is not left in a special mode
                    // after a normal return; after an exception the catch block leaves them.
                    if (NeedSerivceMode || NeedFactoryMode)
                    {
                        ServiceFactoryModeUtility.DisableServiceFactoryFunctions(Adaptor);
                    }

                    // Replacing the response here discards the mismatch flags and schema details
                    // the check already filled in, so the caller gets a bare failure.
                    if (!IsSuccessToEnter)
                    {
                        responseMessage = new RestoreParametersResponse(false);
                        return responseMessage;
                    }
                }
                catch (Exception exception)
                {
                    // Any exception from deserializing, changing modes or reading the device ends
                    // here. This includes a NullReferenceException when the backup has no
                    // SENSORTYPE or SIUNIT entry, or when the device returns no response.
                    LoggerUtility.Log(exception.Message, exception.StackTrace);
                    // The after-failure variant of disabling runs only if the code got as far as
                    // entering modes; it also runs if DisableServiceFactoryFunctions itself threw.
                    if (modesEntered && (NeedSerivceMode || NeedFactoryMode))
                    {
                        ServiceFactoryModeUtility.DisableServiceFactoryFunctionsAfterFailure(Adaptor);
                    }
                    // The exception message becomes Details on a new failure response.
                    responseMessage = new RestoreParametersResponse(false);
                    ((RestoreParametersResponse)responseMessage).Details = exception.Message;
                }
            }

            return responseMessage;
        }

        /// <summary>
        /// This method check the sensor type information and IO type information .
        /// </summary>
        /// <param name="invokeId">The guid information</param>
        /// <param name="response">The response</param>
        /// <param name="restoredData">The restore parameter data</param>
        /// <returns>return true/false</returns>
        private bool DoCheckSensorTypeAndIOType(Guid invokeId, AdvancedFunctionDtmResponseMessage response, BackupParametersData restoredData)
        {
            // Ends up false only when a sensor-type response carries ErrorInfo; the comparisons
            // that follow only set flags and never change it.
            bool result = true;

            // Prepare the request
            ReadRequestInfo request = new ReadRequestInfo(invokeId,
                                        new Parameter(ConfigParameter.GetSpecificSensorParameter(RcctConstantValues.SENSORTYPE).DDVariableName, string.Empty),
                                        RcctConstantValues.DEFAULT_SELECTOR, DataAttributeType.Value);
            List<ReadRequestInfo> sensorTypeRequest = new List<ReadRequestInfo>() {request};
            string sensorType = string.Empty;
            bool IsSensorTypeChanged = false;
            // Reuses the request's InvokeId, whereas GetSIUnitInfo and GetIOTypeInfo each create a
            // new Guid. EndRead is called straight after BeginRead without a callback, so the
            // result is collected within this method.
            IAsyncResult readResult = Adaptor.DeviceDataAccess.BeginRead(sensorTypeRequest, null, null, null);
            List<TransactionResponseInfo> responseSensorType = Adaptor.DeviceDataAccess.EndRead(readResult).ToList<TransactionResponseInfo>();
            // Cast throws InvalidCastException if any returned element is not a ReadResponseInfo.
            List<ReadResponseInfo> response1 = responseSensorType.Cast<ReadResponseInfo>().ToList<ReadResponseInfo>();

            result = !response1.Exists((ReadResponseInfo resp) => resp.ErrorInfo != null);

            // With no response, or a response without a value, sensorType stays an empty string
            // and goes through the comparison below as that.
            if (response1.Count > 0)
            {
                if (response1[0].DataValue != null)
                {
                    sensorType = response1[0].DataValue.Value.ToString();
                }
            }
            // Find returns null when no entry has this ItemId, and the as-cast gives null when the
            // Value is not an EnumEntryStub; either case throws on .Index and is handled by the
            // caller's catch.
            RcctConfigParametersInfo sensorTypeInfo = restoredData.UserParameters.Find(a => a.ItemId == RcctConstantValues.SENSORTYPE);
            uint sensorTypeFromBackupData = (sensorTypeInfo.Value as EnumEntryStub).Index;

            // GetIOTypeInfo returns null when the device gives no value, and that also throws
            // here.
            uint ioTypeFromDevice = GetIOTypeInfo().Index;

            ((RestoreParametersResponse)response).IsIOTypeMismatch = false;

            // Compares the backup's sensor-type index with the device's IO-type index; for
            // example, backup index 2 against device index 3 sets IsIOTypeMismatch to true.
            if (sensorTypeFromBackupData != ioTypeFromDevice)
            {
                ((RestoreParametersResponse)response).IsIOTypeMismatch = true;
            }

            // A device still holding either DEFAULT_SENSOR_TYPE resource string is never reported
            // as a sensor-type mismatch.
            if (string.Equals(sensorType, Welbetor.IA.Rcct.ResourceLibrary.Properties.Resources.DEFAULT_SENSOR_TYPE_ASTERISKS) ||
                string.Equals(sensorType, Welbetor.IA.Rcct.ResourceLibrary.Properties.Resources.DEFAULT_SENSOR_TYPE_SPACES))
            {
                IsSensorTypeChanged = false;
            }
            else
            {
                string sensorTypeMsCodeFromBackupData = restoredData.SensorTypeMsCode;
                // string.Equals is ordinal and case-sensitive here, so a device value "AB" against
                // a backup code "ab" counts as changed.
                IsSensorTypeChanged = !string.Equals(sensorTypeMsCodeFromBackupData,sensorType);
            }
            
            ((RestoreParametersResponse)response).IsSensorTypeMismatch = IsSensorTypeChanged;

            // Uses the same lookup pattern as the sensor type, so a missing SIUNIT entry or a
            // non-EnumEntryStub value throws as well.
            RcctConfigParametersInfo siOptionInfo = restoredData.UserParameters.Find(a => a.ItemId == RcctConstantValues.SIUNIT);
           
            uint siOptionFromBackup = (siOptionInfo.Value as EnumEntryStub).Index;

            uint siUnitfromDevice = GetSIUnitInfo().Index;

            ((RestoreParametersResponse)response).IsUnitsCompatible = IsUnitsCompatible(siUnitfromDevice, siOptionFromBackup);

            // Backup details are copied onto the response whatever the outcome of the read or the
            // mismatch checks.
            SetRestorationSchemaInformation(response, restoredData);

            return result;
        }

        private static void SetAOSelectType(AdvancedFunctionDtmResponseMessage response, BackupParametersData restoredData)
        {
            uint block1 = (restoredData.UserParameters.Find(a => a.ItemId == RcctConstantValues.BLOCK1TYPE).Value as EnumEntryStub).Index;
            uint block2 = (restoredData.UserParameters.Find(a => a.ItemId == RcctConstantValues.BLOCK2TYPE).Value as EnumEntryStub).Index;
            BitArray functionBlockVisibility1 = restoredData.UserParameters.Find(a => a.ItemId == RcctConstantValues.FUNCBLOCKVISIBILITY1).Value as BitArray;

            var outputSelectTypes = new List<OutputSelectTypes>();

            outputSelectTypes.Add(OutputSelectTypes.None);

            if (block1 == (uint)AnalogFunctionTypes.AverageTemperature)
            {
                outputSelectTypes.Add(OutputSelectTypes.AvgTemp);
            }
            bool isHiddenX = (block2 == (uint)AnalogFunctionTypes.MinTemperature && block1 == (uint)AnalogFunctionTypes.MaxTemperature);

            if (block2 == (uint)AnalogFunctionTypes.MaxTemperature || isHiddenX)
            {
                outputSelectTypes.Add(OutputSelectTypes.MaxTemp);
            }

            if (functionBlockVisibility1 != null && functionBlockVisibility1.Count > 0)
            {
                byte[] byteData = new byte[functionBlockVisibility1.Length / 8];
                functionBlockVisibility1.CopyTo(byteData, 0);

                Int32 byte_updateVariable = BitConverter.ToInt32(byteData, 0);

                if ((byte_updateVariable & 2) > 0)
                {
                    outputSelectTypes.Add(OutputSelectTypes.MaxMinAvgTemp);
                }
            }

            uint output1 = (restoredData.UserParameters.Find(a => a.ItemId == RcctConstantValues.BLOCK1OUTPUT).Value as EnumEntryStub).Index;
            string output1Value = Enum.GetName(typeof(AnalogOutputSelectTypes), output1);
            AnalogOutputSelectTypes selectedOutput1 = (AnalogOutputSelectTypes)Enum.Parse(typeof(AnalogOutputSelectTypes), output1Value);

            uint output2 = (restoredData.UserParameters.Find(a => a.ItemId == RcctConstantValues.BLOCK2OUTPUT).Value as EnumEntryStub).Index;
            string output2Value = Enum.GetName(typeof(AnalogOutputSelectTypes), output2);
            AnalogOutputSelectTypes selectedOutput2 = (AnalogOutputSelectTypes)Enum.Parse(typeof(AnalogOutputSelectTypes), output2Value);

            ((RestoreParametersResponse)response).SelectedOutput1 = selectedOutput1;
            ((RestoreParametersResponse)response).SelectedOutput2 = selectedOutput2;

            ((RestoreParametersResponse)response).OutputSelectTypes = outputSelectTypes;
        }

        /// <summary>
        /// This method set Restoration_Schema in RestoreParametersResponse class .
        /// </summary>
        /// <param name="response">The response</param>
        /// <param name="restoredData">The restore parameter data</param>     
        private static void SetRestorationSchemaInformation(AdvancedFunctionDtmResponseMessage response, BackupParametersData restoredData)
        {
            // Firmware Revision
            RcctConfigParametersInfo firmwareRevision = restoredData.UserParameters.Find(a => a.ItemId == RcctConstantValues.FIRMWAREREVISION);

            // Hardware Revision
            RcctConfigParametersInfo hardwareRevision = restoredData.UserParameters.Find(a => a.ItemId == RcctConstantValues.HARDWAREREVISION);

            // IO Configuration
            RcctConfigParametersInfo ioConfiguration = restoredData.UserParameters.Find(a => a.ItemId == RcctConstantValues.SENSORTYPE);

            // Block 1 Output
            RcctConfigParametersInfo block1Output = restoredData.UserParameters.Find(a => a.ItemId == RcctConstantValues.BLOCK1OUTPUT);

            // The entries below are looked up by numeric ItemId; an id not present in the backup
            // yields null, and that null is kept in the list.
            RcctConfigParametersInfo pulse1OutputType = restoredData.UserParameters.Find(a => a.ItemId == 536);
            RcctConfigParametersInfo pulse2OutputType = restoredData.UserParameters.Find(a => a.ItemId == 534);

            RcctConfigParametersInfo pulse1Duration = restoredData.UserParameters.Find(a => a.ItemId == 542);
            // pulse2Duration refers to the same entry as pulse1Duration, so that object appears
            // twice in the list.
            RcctConfigParametersInfo pulse2Duration = pulse1Duration;

            RcctConfigParametersInfo pulse1Contact = restoredData.UserParameters.Find(a => a.ItemId == 544);
            RcctConfigParametersInfo pulse2Contact = restoredData.UserParameters.Find(a => a.ItemId == 551);

            RcctConfigParametersInfo pulse1DensityInterval = restoredData.UserParameters.Find(a => a.ItemId == 559);
            RcctConfigParametersInfo pulse2DensityInterval = restoredData.UserParameters.Find(a => a.ItemId == 561);

            RcctConfigParametersInfo alarmOutputContact = restoredData.UserParameters.Find(a => a.ItemId == 566);
            RcctConfigParametersInfo additionalIOInformation = restoredData.UserParameters.Find(a => a.ItemId == 519);
            RcctConfigParametersInfo batteryRemindingMinute = restoredData.UserParameters.Find(a => a.ItemId == 577);

            // The list always has these twelve slots in this fixed order, with nulls left in place
            // for any missing entry.
            List<RcctConfigParametersInfo> io_InformationList = new List<RcctConfigParametersInfo>()
            {block1Output, pulse1OutputType, pulse2OutputType, pulse1Duration, pulse2Duration, pulse1Contact, pulse2Contact, pulse1DensityInterval, pulse2DensityInterval, alarmOutputContact, additionalIOInformation, batteryRemindingMinute};

            // Revisions are copied with Value.ToString() only when found; if an entry is missing,
            // the response property is left untouched.
            if (firmwareRevision != null)
            {
                ((RestoreParametersResponse)response).FirmwareRevision = firmwareRevision.Value.ToString();
            }

            if (hardwareRevision != null)
            {
                ((RestoreParametersResponse)response).HardwareRevision = hardwareRevision.Value.ToString();
            }

            if (ioConfiguration != null)
            {
                // The label of the backup's SENSORTYPE enum entry becomes IOConfiguration; a Value
                // that is not an EnumEntryStub would throw on .Label.
                EnumEntryStub ioConfigValue = ioConfiguration.Value as EnumEntryStub;

                ((RestoreParametersResponse)response).IOConfiguration = ioConfigValue.Label.ToString();
            }

            ((RestoreParametersResponse)response).IO_InformationList = io_InformationList;
        }

        /// <summary>
        /// Determines whether the SI unit from device and SI unit from backup restore are compatible.
        /// </summary>
        /// <returns> True if the SI unit from device and SI unit from backup restore are compatible; otherwise, false</returns>
        private bool IsUnitsCompatible(uint siOptionFromDevice, uint siOptionFromBackup)
        {
            // The units are compatible when the two values are equal, or when the device is SI and
            // the backup is NONSI. Because && binds tighter than ||, that second pair is tested as
            // one condition. For example, device SI with backup NONSI gives true, while device
            // NONSI with backup SI gives false.
            bool isUnitsCompatible = false;
           // SI Unit from device is stored in 650 and hard coded to SI System of Unitit in DD. But still DD doesn't return anything for processing. Hence made a common variable 653 to implement DD level processing.
            if (siOptionFromDevice == siOptionFromBackup ||
                siOptionFromDevice == (uint)SICodeType.SI && siOptionFromBackup == (uint)SICodeType.NONSI)
            {
                isUnitsCompatible = true;
            }
            return isUnitsCompatible;
        }

        /// <summary>
        /// Gets the SI unit information.
        /// </summary>
        /// <returns>The SI unit information</returns>
        private EnumEntry GetSIUnitInfo()
        {
            // Returns null when the device answers without a value; the caller reads .Index from
            // the result without checking it.
            EnumEntry siUnit = null;
            var sensorTypeRequest = new List<ReadRequestInfo>();
            // The DD variable name comes from the user-parameter configuration entry
            // SIUNIT_DDVARIABLE, not from the sensor-parameter lookup used for the sensor type.
            string siUnitDDVariable = ConfigParameter.GetSpecificUserParameter(RcctConstantValues.SIUNIT_DDVARIABLE).DDVariableName.ToString();
            ReadRequestInfo request = new ReadRequestInfo(Guid.NewGuid(),
                                        new Parameter(siUnitDDVariable, string.Empty),
                                        RcctConstantValues.DEFAULT_SELECTOR, DataAttributeType.Value);
            sensorTypeRequest.Add(request);
            IAsyncResult readResult = Adaptor.DeviceDataAccess.BeginRead(sensorTypeRequest, null, null, null);
            List<TransactionResponseInfo> responseSensorType = Adaptor.DeviceDataAccess.EndRead(readResult).ToList<TransactionResponseInfo>();
            List<ReadResponseInfo> response1 = responseSensorType.Cast<ReadResponseInfo>().ToList<ReadResponseInfo>();

            // On an empty response list FirstOrDefault returns null, so an empty read ends in a
            // NullReferenceException rather than a null return.
            if (response1.FirstOrDefault().DataValue != null)
            {
                EnumEntry siUnitValue = response1.FirstOrDefault().DataValue.Value as EnumEntry;
                // Returns a new EnumEntry built from Index and Label; if the value is not an
                // EnumEntry, the as-cast gives null and this line throws.
                siUnit = new EnumEntry(siUnitValue.Index, siUnitValue.Label);
            }


            return siUnit;
        }

        /// <summary>
        /// Gets the IO type information.
        /// </summary>
        /// <returns>The IO type information</returns>
        private EnumEntry GetIOTypeInfo()
        {
            // Follows the same read pattern as GetSIUnitInfo for the IOTYPE_DDVARIABLE entry: it
            // returns null when there is no value and throws when there is no response at all.
            EnumEntry ioTypeValue = null;
            var ioTypeRequest = new List<ReadRequestInfo>();
            string ioTypeDDVariable = ConfigParameter.GetSpecificUserParameter(RcctConstantValues.IOTYPE_DDVARIABLE).DDVariableName.ToString();
            ReadRequestInfo request = new ReadRequestInfo(Guid.NewGuid(),
                                        new Parameter(ioTypeDDVariable, string.Empty),
                                        RcctConstantValues.DEFAULT_SELECTOR, DataAttributeType.Value);
            ioTypeRequest.Add(request);
            IAsyncResult readResult = Adaptor.DeviceDataAccess.BeginRead(ioTypeRequest, null, null, null);
            List<TransactionResponseInfo> responseIOType = Adaptor.DeviceDataAccess.EndRead(readResult).ToList<TransactionResponseInfo>();

            List<ReadResponseInfo> responses = responseIOType.Cast<ReadResponseInfo>().ToList<ReadResponseInfo>();

            if (responses.FirstOrDefault().DataValue != null)
            {
                // A value that is not an EnumEntry gives null here, and the next line then throws
                // instead of returning null.
                EnumEntry ioValue = responses.FirstOrDefault().DataValue.Value as EnumEntry;
                ioTypeValue = new EnumEntry(ioValue.Index, ioValue.Label);
            }

            return ioTypeValue;
        }

    }
}
