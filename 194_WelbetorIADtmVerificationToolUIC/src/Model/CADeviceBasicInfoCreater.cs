/*
 * Builds the basic device information shown in reports for this device family, on top of the
 * shared DeviceBasicInfoCreater and the variable manager passed to its constructor.
 * CreateCADeviceBasicInfos runs the inherited collection and copies the resulting base model into
 * a CADeviceBasicInformationModel. It then adds a measure-mode row read from the same variables.
 * GetMF overrides the inherited method that takes a low/high flag and reads the STD MF or FNR MF
 * float variable.
 */
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.Report;
using Welbetor.IA.WPF.Toolkit.MVVM.Extensions;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Model
{
    public class CADeviceBasicInfoCreater : DeviceBasicInfoCreater
    {
        public CADeviceBasicInfoCreater(IDeviceVariableManager variables):base(variables){
        }
        /// <summary>
        /// Returns one name/value row. With togetLow set, it uses the STD MF label and variable.
        /// Otherwise it uses the FNR MF label and variable.
        /// </summary>
        protected override  Welbetor.IA.VerificationTool.Datatypes. DeviceInfoModel GetMF(bool togetLow, bool isEDF)
        {
            DeviceInfoModel model = new DeviceInfoModel();
            if (togetLow)
            {
                model.Name = Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_STDMF;
                // The as-cast yields null when the variable is absent or of another type, so the
                // next line falls back to 0 instead of throwing.
                var lvar = (DeviceVariables.GetVariableValue("STD MF") as  Welbetor.IA.Dtm.AdvanceFunction.DataTypes.FloatValue);
                // F4 rounds to four decimals in the current culture. For example, 1.23456 gives
                // "1.2346" and the fallback gives "0.0000".
                model.Value = string.Format("{0:F4}", lvar != null ? lvar.Value : 0);

            }
            else
            {
                model.Name = Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_FNRMF;
                 var hvar = DeviceVariables.GetVariableValue("FNR MF") as  Welbetor.IA.Dtm.AdvanceFunction.DataTypes.FloatValue;
                 model.Value = string.Format("{0:F4}", hvar != null ? hvar.Value : 0);
            }
            return model;
        }

        /// <summary>
        /// Returns the inherited creator's flag unchanged, and the caller stores it as
        /// HasSomeDeviceInfoWrong. The conversion and the measure-mode row run whatever that flag
        /// is, so caDevInfo is filled in either case.
        /// </summary>
        public bool CreateCADeviceBasicInfos(out CADeviceBasicInformationModel caDevInfo, bool isRemote)
        {
            DeviceBasicInformationModel devModel;
            bool b = CreateDeviceBasicInfos(out devModel,isRemote);
            // The base creator fills a plain DeviceBasicInformationModel. Its values are copied
            // into the derived type because only that type can also carry MeasureMode.
            caDevInfo = ConvertCADeviceBasicInformationModel(devModel);
            caDevInfo.MeasureMode = GetMeasureMode();
            return b;
        }
        /// <summary>
        /// Copies each listed property into a new object. A property added to the base model stays
        /// at its default in the CA model unless it is also listed here.
        /// </summary>
        private CADeviceBasicInformationModel ConvertCADeviceBasicInformationModel(DeviceBasicInformationModel model)
        {
            return new CADeviceBasicInformationModel()
                {
                    IsRemote = model.IsRemote,
                    TransmitterType = model.TransmitterType,
                    ModelSuffixCode = model.ModelSuffixCode,
                    IOType = model.IOType,
                    IsEDf = model.IsEDf,
                    LowMF = model.LowMF,
                    HighMF = model.HighMF,
                    NominalSize = model.NominalSize,
                    Zero = model.Zero,
                    MainBoardRevision = model.MainBoardRevision,
                    SensorBoardRevision = model.SensorBoardRevision,
                    IndicatorBoardRevision = model.IndicatorBoardRevision,
                    Tag = model.Tag,
                    SerialNoTransmitter = model.SerialNoTransmitter,
                    SerialNoFlowSensor = model.SerialNoFlowSensor,
                    OperationTime = model.OperationTime,
                    PVSpan = model.PVSpan,
                    PVDamping = model.PVDamping,
                    VelocityCheck = model.VelocityCheck,
                    IsDCNoiseCutOn = model.IsDCNoiseCutOn,
                    SensorIsCapacityType = model.SensorIsCapacityType,
                    IsNominalSizeOver400 = model.IsNominalSizeOver400
                };
        }

        private DeviceInfoModel GetMeasureMode()
        {
            // The device variable is cast to int so it can be range-checked before it is turned
            // into the MeasureMode enum.
            int measureMode = (int)this.DeviceVariables.MeasureMode;
            DeviceInfoModel model = new DeviceInfoModel()
            {
                Name = Welbetor.IA.VerificationTool.Resources.Resources.Report_Label_MeasureMode
            };
            // Only 0 and 1 become a localized MeasureMode description. Any other value, such as 2
            // or -1, leaves the row value empty rather than showing an undefined enum member.
            if (measureMode <= 1 && measureMode >= 0)
            {
                model.Value = ((MeasureMode)measureMode).GetLocalizedDescription();
            }
            else
            {
                model.Value = string.Empty;
            }
            return model;
        }
    }
}
