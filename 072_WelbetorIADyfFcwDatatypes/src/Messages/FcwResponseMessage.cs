namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    using System.Runtime.Serialization;

    /// <summary>
    /// 応答メッセージ基底クラス。
    /// </summary>
    [DataContract]
    [KnownType(typeof(CalcUIPhysicalResponseMessage))]
    [KnownType(typeof(ErrorResponseMessage))]
    [KnownType(typeof(FillCustomGasResponseMessage))]
    [KnownType(typeof(FillCustomLiquidResponseMessage))]
    [KnownType(typeof(FillGlobalVariableForGasResponseMessage))]
    [KnownType(typeof(FillGlobalVariableForLiquidResponseMessage))]
    [KnownType(typeof(FillXAgaArrayGross1ResponseMessage))]
    [KnownType(typeof(FillXAgaArrayGross2ResponseMessage))]
    [KnownType(typeof(FillXAgaArrayIsoResponseMessage))]
    [KnownType(typeof(GasTempRangeCheckResponseMessage))]
    [KnownType(typeof(GetDataFromDatasetResponseMessage))]
    [KnownType(typeof(GetDipprChemPositionResponseMessage))]
    [KnownType(typeof(GetFluidPhysicalPropertyInitInfoResponseMessage))]
    [KnownType(typeof(GetFluidSetupInfoResponseMessage))]
    [KnownType(typeof(GetManualFileResponseMessage))]
    [KnownType(typeof(GetModeSelectionInfoResponseMessage))]
    [KnownType(typeof(GetNaturalGasSetupAgaInfoResponseMessage))]
    [KnownType(typeof(GetNaturalGasSetupInfoResponseMessage))]
    [KnownType(typeof(GetOperatingRangeSetupInfoResponseMessage))]
    [KnownType(typeof(GetPrimaryDeviceCodeResponseMessage))]
    [KnownType(typeof(GetPrimaryElementSetupInfoResponseMessage))]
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
    [KnownType(typeof(OpenBinaryFileResponseMessage))]
    [KnownType(typeof(SaveAndDownloadResponseMessage))]
    [KnownType(typeof(SaveDataToDatasetResponseMessage))]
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
    public class FcwResponseMessage
    {
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public FcwResponseMessage()
        {
        }
    }
}
