/*
 * Common base for every response contract, mirroring the request base: its KnownType list lets
 * DataContractSerializer return a concrete response, including ErrorResponseMessage, through a
 * value declared as FcwResponseMessage. FcwResultInfo and FcwResult are registered the same way,
 * so they can also be read through this base type. A response type missing from the list fails to
 * deserialize when it arrives through the base.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    // The base declares no members, so a response with none of its own, such as
    // SaveDataToDatasetResponseMessage, serializes as an element without data, and only its type
    // distinguishes it.
    [DataContract]
    [KnownType(typeof(GetNaturalGasSetupAgaInfoResponseMessage))]
    [KnownType(typeof(GetPrimaryDeviceCodeResponseMessage))]
    [KnownType(typeof(GetPrimaryElementSetupInfoResponseMessage))]
    [KnownType(typeof(SaveAndDownloadResponseMessage))]
    [KnownType(typeof(CalcUIPhysicalResponseMessage))]
    [KnownType(typeof(ErrorResponseMessage))]
    [KnownType(typeof(ExportCalcResponseMessage))]
    [KnownType(typeof(ExportUIResponseMessage))]
    [KnownType(typeof(ExportXmtrResponseMessage))]
    [KnownType(typeof(FillCustomGasResponseMessage))]
    [KnownType(typeof(FillCustomLiquidResponseMessage))]
    [KnownType(typeof(FillGlobalVariableForGasResponseMessage))]
    [KnownType(typeof(FillGlobalVariableForLiquidResponseMessage))]
    [KnownType(typeof(FillXAgaArrayGross1ResponseMessage))]
    [KnownType(typeof(FillXAgaArrayGross2ResponseMessage))]
    [KnownType(typeof(FillXAgaArrayIsoResponseMessage))]
    [KnownType(typeof(GasTempRangeCheckResponseMessage))]
    [KnownType(typeof(GetDipprChemPositionResponseMessage))]
    [KnownType(typeof(GetFluidPhysicalPropertyInitInfoResponseMessage))]
    [KnownType(typeof(GetFluidSetupInfoResponseMessage))]
    [KnownType(typeof(GetModeSelectionInfoResponseMessage))]
    [KnownType(typeof(GetNaturalGasSetupInfoResponseMessage))]
    [KnownType(typeof(GetOperatingRangeSetupInfoResponseMessage))]
    [KnownType(typeof(GetSetupModeInfoResponseMessage))]
    [KnownType(typeof(GetUnitsResponseMessage))]
    [KnownType(typeof(GetXmtrParamResponseMessage))]
    [KnownType(typeof(InitializeDensityandViscosityForCustomResponseMessage))]
    [KnownType(typeof(InitializeFcwCalculationsResponseMessage))]
    [KnownType(typeof(InitializeGasCustomResponseMessage))]
    [KnownType(typeof(InitializeIsentropicValAndRefDensValueResponseMessage))]
    [KnownType(typeof(InitializeLiquidCustomResponseMessage))]
    [KnownType(typeof(InitializeResponseMessage))]
    [KnownType(typeof(InitializeUnitsResponseMessage))]
    [KnownType(typeof(LiquidTempRangeCheckResponseMessage))]
    [KnownType(typeof(LoadParametersResponseMessage))]
    [KnownType(typeof(SaveReportResponseMessage))]
    [KnownType(typeof(SetFluidNameMethodCodeResponseMessage))]
    [KnownType(typeof(SetFluidSetupInfoResponseMessage))]
    [KnownType(typeof(SetModeSelectionInfoResponseMessage))]
    [KnownType(typeof(SetNaturalGasSetupAgaInfoResponseMessage))]
    [KnownType(typeof(SetNaturalGasSetupInfoResponseMessage))]
    [KnownType(typeof(SetOperatingRangeInfoResponseMessage))]
    [KnownType(typeof(SetPhysicalPropertySetupInfoResponseMessage))]
    [KnownType(typeof(SetPrimaryElementInfoResponseMessage))]
    [KnownType(typeof(SetSetupModeInfoResponseMessage))]
    [KnownType(typeof(WriteBinaryFileResponseMessage))]
    [KnownType(typeof(OpenBinaryFileResponseMessage))]
    [KnownType(typeof(FcwResultInfo))]
    [KnownType(typeof(FcwResult))]
    [KnownType(typeof(SaveDataToDatasetResponseMessage))]
    [KnownType(typeof(GetDataFromDatasetResponseMessage))]
    public class FcwResponseMessage
    {
    }
    /// <summary>
    /// Paired by name with ExportCalcRequestMessage; it returns the export as one string.
    /// </summary>
    [DataContract]
    public class ExportCalcResponseMessage : FcwResponseMessage
    {
        [DataMember(IsRequired = true)]
        public string Data { get; set; }
        /// <summary>
        /// A null string is stored as is and written as a nil element, which still counts as
        /// present for IsRequired when read.
        /// </summary>
        public ExportCalcResponseMessage(string data)
        {
            this.Data = data;
        }
    }
}
