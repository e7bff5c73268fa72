/*
 * Copies enumerated parameter values read from the device into typed fields of a
 * ReadVFParameterResponseMessage. EnmuConvert is called with one parameter id, its read value and
 * the response being filled. It takes the value's enum index, picks a field and an
 * EnmuParameterConvertor method by the exact id string, and writes the converted enum into that
 * field. Each call changes at most one field of the response.
 */
namespace Welbetor.IA.Dtm.SELVATRA.Verification.BL.HART.MessageHandlers
{
    using System;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage;

    /// <summary>
    /// Enum half of the read VF parameter message handler.
    /// </summary>
    public partial class HartReadVFParameterRequestHandler
    {
        /// <summary>
        /// Puts the index of an enumerated value, turned into its verification enum by
        /// EnmuParameterConvertor, into the typed field of the response that belongs to the
        /// parameter. Ids without a typed field, and values that are not enumerated, are left as
        /// they are.
        /// </summary>
        private void EnmuConvert(string id, DataValue value, ReadVFParameterResponseMessage response)
        {
            // The `as` cast gives null for a null value and for any DataValue that is not an
            // EnumValue, so both cases return here instead of throwing.
            var enumValue = value as EnumValue;
            if (enumValue == null || enumValue.Value == null)
            {
                return;
            }

            // Convert.ToUInt32 checks the range, so a negative numeric index throws an
            // OverflowException out of this method instead of wrapping to a large uint.
            uint index = Convert.ToUInt32(enumValue.Value.Index);
            // The ids must match exactly, including case and punctuation such as "Pulse/Status
            // output mode". An id with any other spelling falls through with no default, and the
            // response stays unchanged. A new enumerated parameter needs its own case here.
            switch (id)
            {
                case "Option built-in verification":
                    response.VerifcationOptType = EnmuParameterConvertor.VerifcationOptConvertor(index);
                    break;
                case "Option display":
                    response.DisplayInstallation = EnmuParameterConvertor.DisplayInstallationConvertor(index);
                    break;
                case "Communication type":
                    response.OutAndCommType = EnmuParameterConvertor.OutAndCommTypeConvertor(index);
                    break;
                case "Option analog input":
                    response.AnalogInputOpt = EnmuParameterConvertor.AnalogInputOptConvertor(index);
                    break;
                case "Model type":
                    response.IntegralRemoteType = EnmuParameterConvertor.IntegralRemoteTypeConvertor(index);
                    break;
                case "Pulse/Status output mode":
                    response.PulseStatusSelect = EnmuParameterConvertor.PulseStatusSelectConvertor(index);
                    break;
                case "Built-in verification status":
                    response.BuiltInVFProgress = EnmuParameterConvertor.BuiltInVFProgressConvertor(index);
                    break;
                // This case and the five result cases below all use BuiltInVFResultConvertor, so
                // they share one index-to-enum mapping. Changing that converter changes all six
                // fields.
                case "Built-in verification result":
                    response.BuiltInVFRslt = EnmuParameterConvertor.BuiltInVFResultConvertor(index);
                    break;
                case "Sensor circuit result":
                    response.SensorCircuitRslt = EnmuParameterConvertor.BuiltInVFResultConvertor(index);
                    break;
                case "Signal processing circuit result":
                    response.SignalProcessingCircuitRslt = EnmuParameterConvertor.BuiltInVFResultConvertor(index);
                    break;
                case "Calculation circuit result":
                    response.CalculationCircuitRslt = EnmuParameterConvertor.BuiltInVFResultConvertor(index);
                    break;
                case "Alarm check result":
                    response.AlarmCheckRslt = EnmuParameterConvertor.BuiltInVFResultConvertor(index);
                    break;
                case "Alarm history check result":
                    response.AlarmHistoryCheckRslt = EnmuParameterConvertor.BuiltInVFResultConvertor(index);
                    break;
                case "Display test":
                    response.DisplayTest = EnmuParameterConvertor.DisplayTestConvertor(index);
                    break;
                // "Test exe" and "Status output test" both go through ExecuteNotExecuteConvertor
                // but fill different fields, ClearOutputTest and OutputStatus.
                case "Test exe":
                    response.ClearOutputTest = EnmuParameterConvertor.ExecuteNotExecuteConvertor(index);
                    break;
                case "Status output test":
                    response.OutputStatus = EnmuParameterConvertor.ExecuteNotExecuteConvertor(index);
                    break;
                case "Built-in verification exe":
                    response.BuiltInVFExe = EnmuParameterConvertor.BuiltInVFExeConvertor(index);
                    break;
                case "Nominal size":
                    response.NominalSize = EnmuParameterConvertor.NominalSizeConvertor(index);
                    break;
                case "Body type":
                    response.BodyType = EnmuParameterConvertor.BodyTypeConvertor(index);
                    break;
                case "Sensor type":
                    response.SensorType = EnmuParameterConvertor.SensorTypeConvertor(index);
                    break;
                case "K factor unit":
                    response.KFactorUnit = EnmuParameterConvertor.KFactorUnitConvertor(index);
                    break;
                case "Write protect":
                    response.WriteProtectCode = EnmuParameterConvertor.WriteProtectCodeConvertor(index);
                    break;
                case "Current role":
                    response.UserRole = EnmuParameterConvertor.UserRoleConvertor(index);
                    break;
            }
        }
    }
}
