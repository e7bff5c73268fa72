/*
 * Supplies a fixed catalogue of message classes, as Type objects, through the IKnownTypesProvider
 * interface. The catalogue covers request and response messages for concentration measurement,
 * verification and diagnosis, event management and backup and restore, plus a few event messages
 * that have no reply partner. The class keeps no state, so nothing needs to be set up or called in
 * any order before asking for the list. The types come from the Rcct message namespaces and from
 * the AdvanceFunction data types, and that interface namespace is what the using directive below
 * brings in.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;

namespace Welbetor.IA.Rcct.KnownTypesProvider
{
    /// <summary>
    /// Implements IKnownTypesProvider with a single query method and no fields. Every instance
    /// gives back the same content, so callers can create one wherever they need it or share one.
    /// Supporting a new message class means adding its type to the list built in GetKnownTypes. A
    /// type left out of that list is simply not returned, and nothing here reports the gap.
    /// </summary>
    public class KnownTypesProvider : IKnownTypesProvider
    {
        /// <summary>
        /// The parameterless constructor sets nothing up, because the class has no state to
        /// prepare. It allows the provider to be created with a plain new expression or by any
        /// mechanism that needs a public default constructor.
        /// </summary>
        public KnownTypesProvider()
        {
        }

        /// <summary>
        /// Gets its result by building a new list on each call, so a caller that casts the result
        /// back to List and changes it does not affect what later callers receive. Each entry is a
        /// typeof expression with a fully qualified name, so the types are bound when the code is
        /// compiled. If a listed class is renamed, moved or removed, the build fails here rather
        /// than the list quietly missing an entry. Nothing checks for duplicates, so adding a type
        /// that is already listed returns it twice.
        /// </summary>
        public IEnumerable<Type> GetKnownTypes()
        {
            // The collection initializer adds the entries in source order, and the #region blocks
            // and grouping comments only organise the text without changing the result. Most
            // classes appear as request and response pairs, but the online state, progress update
            // and TuCH enable event messages stand alone. The last group sits outside any region
            // and mixes Verification and Common messages, so a new type can go anywhere in the
            // list without changing what is returned.
            return new List<Type>
                {
                    #region BasicMeasurement Add 20211111

                    typeof(Welbetor.IA.Rcct.Dtm.Message.ConcentrationDtmRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.ConcentrationDtmResponseMessage),
                    // basic measure general tab
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Concentration.Response.ReadConcMeasurementDtmResponseMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Concentration.Request.ReadConcMeasurementDtmRequestMessage),
                    // basic measure coefficients tab
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Concentration.Request.ClearExistingCoefDtmRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Concentration.Response.ClearExistingCoefDtmResponseMessage),
                    // basic measure setInfo tab
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Concentration.Request.ReadSetInfoDtmRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Concentration.Response.ReadSetInfoDtmResponseMessage),
                    // basic measure standard coefficients tab 
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Concentration.Request.ReadCoefficientDtmRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Concentration.Response.ReadCoefficientDtmResponseMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Concentration.Request.ReadDeviceUnitDtmRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Concentration.Response.ReadDeviceUnitDtmResponseMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Concentration.Request.ReadSIOnlyDtmRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Concentration.Response.ReadSIOnlyDtmResponseMessage),
                    // basic measure advanced coefficients tab
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Concentration.Request.WriteAdvancedCoefficientsDtmRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Concentration.Response.WriteAdvancedCoefficientsDtmResponseMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Concentration.Request.WriteDensTempConUnitRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Concentration.Response.WriteDensTempConUnitResponseMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Concentration.Request.WriteDensTempUnitDtmRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Concentration.Response.WriteDensTempUnitDtmResponseMessage),

                    typeof(Welbetor.IA.Rcct.Dtm.Message.Concentration.Request.WriteStandardCoefficientsDtmRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Concentration.Response.WriteStandardCoefficientsDtmResponseMessage),

                    // Add the message type of Advance Function To know types.
                    typeof(Welbetor.IA.Dtm.AdvanceFunction.DataTypes.AdvancedFunctionDtmResponseMessage),
                    typeof(Welbetor.IA.Dtm.AdvanceFunction.DataTypes.AdvancedFunctionDtmRequestMessage),

                    // online state changed event message
                    typeof(Welbetor.IA.Rcct.Dtm.Message.EventMessage.OnlineStateChangedEventMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.EventMessage.ProgressUpdateEventMessage),
                    #endregion

                    #region Verification

                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Request.ActivateDtmRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Response.ActivateDtmResponseMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Request.CheckAlarmStatusRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Response.CheckAlarmStatusResponseMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Request.StartDiagnosisDtmRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Response.StartDiagnosisDtmResponseMessage),

                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Request.CheckTuhcResultDtmRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Response.CheckTuhcResultDtmResponseMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Request.CheckTuhcEnabledDtmRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Response.CheckTuhcEnabledDtmResponseMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.EventMessage.TuCHEnableEventMessage),

                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Request.TrendDataReuqestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Response.TrendDataResponseMessage),

                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Request.TrendDataToDatasetReuqestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Response.TrendDataToDatasetResponseMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Request.TrendDataFromDatasetReuqestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Response.TrendDataFromDatasetResponseMessage),

                    //Add Message for diagnosis
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Request.CheckDeviceFailureReuqestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Response.CheckDeviceFailureResponseMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Request.CheckHardwareFailureReuqestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Response.CheckHardwareFailureResponseMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Request.CheckSensorRangeReuqestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Response.CheckSensorRangeResponseMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Request.CheckConfigurationReuqestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Response.CheckConfigurationResponseMessage),

                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Request.CheckTakeReferenceResultRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Response.CheckTakeReferenceResultResponseMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Request.CheckTuhcHealthResultRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Response.CheckTuhcHealthResultResponseMessage),

                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Request.LoadVFResultFromDatasetRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Response.LoadVFResultFromDatasetResponseMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Request.SaveVFResultToDatasetRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Response.SaveVFResultToDatasetResponseMessage),

                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Request.LoadReportDataRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Response.LoadReportDataResponseMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Request.ReadCurrentResultNoRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Response.ReadCurrentResultNoResponseMessage),

                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Request.ReadTuHCProPerRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Response.ReadTuHCProPerResponseMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Request.ReadTuHCEnabledRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Response.ReadTuHCEnabledResponseMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Request.WriteTuHCEnabledRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Response.WriteTuHCEnabledResponsetMessage),

                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Request.ReadDeviceInfoRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Response.ReadDeviceInfoResponseMessage),
                    #endregion

                    #region EventManagement
                    // read event status
                    typeof(Welbetor.IA.Rcct.Dtm.Message.EventManagement.Request.EventStatusRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.EventManagement.Response.EventStatusResponseMessage),

                    //get event parameters
                    typeof(Welbetor.IA.Rcct.Dtm.Message.EventManagement.Request.EventParameterListRequest),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.EventManagement.Response.EventParameterListResponse),

                    //write event paarameters
                    typeof(Welbetor.IA.Rcct.Dtm.Message.EventManagement.Request.EventParametersWriteRequest),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.EventManagement.Response.EventParametersWriteResponse),
                    #endregion

                    #region BackupRestore
                    typeof(Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request.SensorSerialNumberRequest),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response.SensorSerialNumberResponse),

                    typeof(Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request.BackupParametersRequest),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response.BackupParametersResponse),

                    typeof(Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request.RestoreParametersRequest),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response.RestoreParametersResponse),

                    typeof(Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request.ConfirmedDownloadRequest),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response.ConfirmedDownloadResponse),

                    typeof(Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request.DeviceConfigurationDataRequest),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response.DeviceConfigurationDataResponse),

                    typeof(Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request.SensorTypeRequest),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response.SensorTypeResponse),

                    typeof(Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request.BackupToFileRequest),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response.BackupToFileResponse),
                    #endregion

                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Request.CheckOptFunctionCodeRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Response.CheckOptFunctionCodeResponseMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Common.GetDtmOnlineStateRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Common.GetDtmOnlineStateResponseMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Request.CheckTuHCAlarmRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Response.CheckTuHCAlarmResponseMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Request.CheckTuHCWarningRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Response.CheckTuHCWarningResponseMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Request.ReadTuHCRetryNumberRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Response.ReadTuHCRetryNumberResponseMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Request.WriteTuHCRetryNumberRequestMessage),
                    typeof(Welbetor.IA.Rcct.Dtm.Message.Verification.Response.WriteTuHCRetryNumberResponseMessage),
                };
        }
    }
}
