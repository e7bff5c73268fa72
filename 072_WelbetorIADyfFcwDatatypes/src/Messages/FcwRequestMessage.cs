namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    using System.Runtime.Serialization;

    /// <summary>
    /// 要求メッセージ基底クラス。
    /// </summary>
    [DataContract]
    [KnownType(typeof(CalcUIPhysicalRequestMessage))]
    [KnownType(typeof(FillCustomGasRequestMessage))]
    [KnownType(typeof(FillCustomLiquidRequestMessage))]
    [KnownType(typeof(FillGlobalVariableForGasRequestMessage))]
    [KnownType(typeof(FillGlobalVariableForLiquidRequestMessage))]
    [KnownType(typeof(FillXAgaArrayGross1RequestMessage))]
    [KnownType(typeof(FillXAgaArrayGross2RequestMessage))]
    [KnownType(typeof(FillXAgaArrayIsoRequestMessage))]
    [KnownType(typeof(GasTempRangeCheckRequestMessage))]
    [KnownType(typeof(GetDataFromDatasetRequestMessage))]
    [KnownType(typeof(GetDipprChemPositionRequestMessage))]
    [KnownType(typeof(GetFluidPhysicalPropertyInitInfoRequestMessage))]
    [KnownType(typeof(GetFluidSetupInfoRequestMessage))]
    [KnownType(typeof(GetManualFileRequestMessage))]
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
    [KnownType(typeof(LiquidTempRangeCheckRequestMessage))]
    [KnownType(typeof(LoadParametersRequestMessage))]
    [KnownType(typeof(OpenBinaryFileRequestMessage))]
    [KnownType(typeof(SaveAndDownloadRequestMessage))]
    [KnownType(typeof(SaveDataToDatasetRequestMessage))]
    [KnownType(typeof(SaveReportRequestMessage))]
    [KnownType(typeof(SetFluidNameMethodCodeRequestMessage))]
    [KnownType(typeof(SetFluidSetupInfoRequestMessage))]
    [KnownType(typeof(SetModeSelectionInfoRequestMessage))]
    [KnownType(typeof(SetNaturalGasSetupAgaInfoRequestMessage))]
    [KnownType(typeof(SetNaturalGasSetupInfoRequestMessage))]
    [KnownType(typeof(SetOperatingRangeInfoRequestMessage))]
    [KnownType(typeof(SetPhysicalPropertySetupInfoRequestMessage))]
    [KnownType(typeof(SetPrimaryElementInfoRequestMessage))]
    [KnownType(typeof(SetSetupModeInfoRequestMessage))]
    [KnownType(typeof(WriteBinaryFileRequestMessage))]
    public class FcwRequestMessage
    {
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public FcwRequestMessage()
        {
        }
    }
}
