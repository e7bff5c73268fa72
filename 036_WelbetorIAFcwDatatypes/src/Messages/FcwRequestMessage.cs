/*
 * Common base for every request contract and the registry of its subclasses. Each KnownType
 * attribute lets DataContractSerializer read a request whose declared type is FcwRequestMessage
 * and rebuild the concrete subclass named in the payload. A subclass left off this list cannot be
 * read that way and fails with a SerializationException. The base has no data members, so each
 * request's payload is only what its own subclass declares.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    // Add an entry here for every new request subclass; the order of these attributes has no
    // effect on serialization.
    [DataContract]
    [KnownType(typeof(OpenBinaryFileRequestMessage))]
    [KnownType(typeof(LiquidTempRangeCheckRequestMessage))]
    [KnownType(typeof(SetSetupModeInfoRequestMessage))]
    [KnownType(typeof(WriteBinaryFileRequestMessage))]
    [KnownType(typeof(SaveAndDownloadRequestMessage))]
    [KnownType(typeof(CalcUIPhysicalRequestMessage))]
    [KnownType(typeof(ExportCalcRequestMessage))]
    [KnownType(typeof(ExportUIRequestMessage))]
    [KnownType(typeof(ExportXmtrRequestMessage))]
    [KnownType(typeof(FillCustomGasRequestMessage))]
    [KnownType(typeof(FillCustomLiquidRequestMessage))]
    [KnownType(typeof(FillGlobalVariableForGasRequestMessage))]
    [KnownType(typeof(FillGlobalVariableForLiquidRequestMessage))]
    [KnownType(typeof(FillXAgaArrayGross1RequestMessage))]
    [KnownType(typeof(FillXAgaArrayGross2RequestMessage))]
    [KnownType(typeof(FillXAgaArrayIsoRequestMessage))]
    [KnownType(typeof(GasTempRangeCheckRequestMessage))]
    [KnownType(typeof(GetDipprChemPositionRequestMessage))]
    [KnownType(typeof(GetFluidPhysicalPropertyInitInfoRequestMessage))]
    [KnownType(typeof(GetFluidSetupInfoRequestMessage))]
    [KnownType(typeof(GetModeSelectionInfoRequestMessage))]
    [KnownType(typeof(GetNaturalGasSetupAgaInfoRequestMessage))]
    [KnownType(typeof(GetNaturalGasSetupInfoRequestMessage))]
    [KnownType(typeof(GetOperatingRangeSetupInfoRequestMessage))]
    [KnownType(typeof(GetPrimaryDeviceCodeRequestMessage))]
    [KnownType(typeof(GetPrimaryElementSetupInfoRequestMessage))]
    [KnownType(typeof(GetSetupModeInfoRequestMessage))]
    [KnownType(typeof(GetUnitsRequestMessage))]
    [KnownType(typeof(GetXmtrParamRequestMessage))]
    [KnownType(typeof(InitializeDensityandViscosityForCustomRequestMessage))]
    [KnownType(typeof(InitializeFcwCalculationsRequestMessage))]
    [KnownType(typeof(InitializeGasCustomRequestMessage))]
    [KnownType(typeof(InitializeIsentropicValAndRefDensValueRequestMessage))]
    [KnownType(typeof(InitializeLiquidCustomRequestMessage))]
    [KnownType(typeof(InitializeRequestMessage))]
    [KnownType(typeof(InitializeUnitsRequestMessage))]
    [KnownType(typeof(LoadParametersRequestMessage))]
    [KnownType(typeof(SaveReportRequestMessage))]
    [KnownType(typeof(SetFluidNameMethodCodeRequestMessage))]
    [KnownType(typeof(SetFluidSetupInfoRequestMessage))]
    [KnownType(typeof(SetModeSelectionInfoRequestMessage))]
    [KnownType(typeof(SetNaturalGasSetupAgaInfoRequestMessage))]
    [KnownType(typeof(SetNaturalGasSetupInfoRequestMessage))]
    [KnownType(typeof(SetOperatingRangeInfoRequestMessage))]
    [KnownType(typeof(SetPhysicalPropertySetupInfoRequestMessage))]
    [KnownType(typeof(SetPrimaryElementInfoRequestMessage))]
    [KnownType(typeof(SaveDataToDatasetRequestMessage))]
    [KnownType(typeof(GetDataFromDatasetRequestMessage))]
    public class FcwRequestMessage
    {
    }
    /// <summary>
    /// Request for the calculation export; it has no members, so the type alone identifies the
    /// request, and it is registered in the list above like the others.
    /// </summary>
    [DataContract]
    public class ExportCalcRequestMessage : FcwRequestMessage
    {
    }
}
