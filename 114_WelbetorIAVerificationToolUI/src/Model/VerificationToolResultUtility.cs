/*
 * Decides whether two VerificationToolResult objects hold equal content, walking the nested device
 * information and verification result models member by member. IsSameResult is the only public
 * entry; every other method is a private comparer for one model type. Each comparer passes a
 * field-by-field lambda to IsSameObject, which settles reference and null cases first. Lists go
 * through IsSameList, which matches elements by position. The class keeps no state, so calls need
 * no order and share nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    public static class VerificationToolResultUtility
    {
        /// <summary>
        /// Compares DeviceInfoModel lists pairwise by index, so order matters: lists holding A,B
        /// and B,A are reported as different even though they contain the same items.
        /// </summary>
        private static bool IsSameDeviceInfoModelList(List<Datatypes.DeviceInfoModel> list1, List<Datatypes.DeviceInfoModel> list2)
        {
            return IsSameList<Datatypes.DeviceInfoModel>(list1, list2, IsSameDeviceInfoModel);
        }

        /// <summary>
        /// Rules: two null lists are equal; one null and one non-null are not; lists of different
        /// length are not. Otherwise element i of one list is compared only with element i of the
        /// other. For example, two empty lists give true, and a one-element list against null gives
        /// false.
        /// </summary>
        private static bool IsSameList<T>(List<T> list1, List<T> list2, Func<T, T, bool> elementCompare)
        {
            // Starts at false so that a one-null pair or a length mismatch, which fit neither
            // branch, returns false without further work.
            bool isSame = false;
            if ((list1 != null) && (list2 != null) && (list1.Count == list2.Count))
            {
                isSame = true;
                int count = list1.Count;
                // For two empty lists the loop is skipped and isSame stays true, so empty lists
                // count as equal.
                if (count != 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        // Stops at the first differing pair; later elements are not visited.
                        if (false == elementCompare.Invoke(list1[i], list2[i]))
                        {
                            isSame = false;
                            break;
                        }
                    }
                }
            }
            else if ((list1 == null) && (list2 == null))
            {
                isSame = true;
            }

            return isSame;
        }

        /// <summary>
        /// Shared null and identity handling for every comparer. The same instance, or two nulls,
        /// gives true; exactly one null gives false. The elementCompare lambda runs only when both
        /// arguments are non-null, so the lambdas in this class dereference m1 and m2 without
        /// checks.
        /// </summary>
        private static bool IsSameObject<T>(T model1, T model2, Func<T, T, bool> elementCompare) where T: class
        {
            // With T constrained to class, == inside this generic method is a reference
            // comparison, not any operator overload the model type may declare. It is true for the
            // same object and for two nulls.
            if (model1 == model2)
            {
                return true;
            }
            else if ((model1 != null) && (model2 != null))
            {
                return elementCompare.Invoke(model1, model2);
            }
            else if ((model1 == null) && (model2 == null))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Two DeviceInfoModel entries match when both Name and Value are equal; no other member is
        /// considered.
        /// </summary>
        private static bool IsSameDeviceInfoModel(Datatypes.DeviceInfoModel model1, Datatypes.DeviceInfoModel model2)
        {
            return IsSameObject(model1, model2,
                (Datatypes.DeviceInfoModel m1, Datatypes.DeviceInfoModel m2) =>
                {
                    return ((m1.Name == m2.Name) && (m1.Value == m2.Value));
                });
        }

        /// <summary>
        /// A SensorConstantMode also compares Unit, so equal names and values with different units
        /// count as different.
        /// </summary>
        private static bool IsSameSensorConstantMode(Datatypes.SensorConstantMode mode1, Datatypes.SensorConstantMode mode2)
        {
            return IsSameObject(mode1, mode2,
                (Datatypes.SensorConstantMode m1, Datatypes.SensorConstantMode m2) =>
                {
                    return ((m1.Name == m2.Name) && (m1.Value == m2.Value) && (m1.Unit == m2.Unit));
                });
        }

        /// <summary>
        /// Overload of IsSameDeviceInfoModel for the whole DeviceBasicInformationModel. The
        /// compiler picks between the overloads by the declared type of the argument, so each
        /// nested call below goes to the overload that matches that property's type.
        /// </summary>
        private static bool IsSameDeviceInfoModel(Datatypes.DeviceBasicInformationModel model1, Datatypes.DeviceBasicInformationModel model2)
        {
            return IsSameObject(model1, model2,
                (Datatypes.DeviceBasicInformationModel m1, Datatypes.DeviceBasicInformationModel m2) =>
                {
                    // The && chain stops at the first differing member. ModelSuffixCode is a list
                    // compared by position; the other model members go through the null-aware
                    // comparers, and the flags and TransmitterType are compared directly.
                    return ((m1.IsRemote == m2.IsRemote)
                            && (m1.TransmitterType == m2.TransmitterType)
                            && IsSameDeviceInfoModelList(m1.ModelSuffixCode, m2.ModelSuffixCode)
                            && IsSameDeviceInfoModel(m1.IOType, m2.IOType)
                            && IsSameDeviceInfoModel(m1.LowMF, m2.LowMF)
                            && IsSameDeviceInfoModel(m1.HighMF, m2.HighMF)
                            && IsSameSensorConstantMode(m1.NominalSize, m2.NominalSize)
                            && IsSameSensorConstantMode(m1.Zero, m2.Zero)
                            && IsSameDeviceInfoModel(m1.MainBoardRevision, m2.MainBoardRevision)
                            && IsSameDeviceInfoModel(m1.SensorBoardRevision, m2.SensorBoardRevision)
                            && IsSameDeviceInfoModel(m1.IndicatorBoardRevision, m2.IndicatorBoardRevision)
                            && IsSameDeviceInfoModel(m1.Tag, m2.Tag)
                            && IsSameDeviceInfoModel(m1.SerialNoTransmitter, m2.SerialNoTransmitter)
                            && IsSameDeviceInfoModel(m1.SerialNoFlowSensor, m2.SerialNoFlowSensor)
                            && IsSameDeviceInfoModel(m1.OperationTime, m2.OperationTime)
                            && IsSameSensorConstantMode(m1.PVSpan, m2.PVSpan)
                            && IsSameSensorConstantMode(m1.PVDamping, m2.PVDamping)
                            && IsSameSensorConstantMode(m1.VelocityCheck, m2.VelocityCheck)
                            && (m1.IsDCNoiseCutOn == m2.IsDCNoiseCutOn)
                            && (m1.SensorIsCapacityType == m2.SensorIsCapacityType)
                            && (m1.IsNominalSizeOver400 == m2.IsNominalSizeOver400)
                            && (m1.IsEDf == m2.IsEDf));
                }
            );
        }

        /// <summary>
        /// Compares VerificationResult lists by position, using the same null and length rules as
        /// IsSameList.
        /// </summary>
        private static bool IsSameVerificationResultList(List<Datatypes.VerificationResult> list1, List<Datatypes.VerificationResult> list2)
        {
            return IsSameList(list1, list2, IsSameVerificationResult);
        }

        /// <summary>
        /// A single verification item matches on Id, Name, Result, LastTime and VerificationModel;
        /// any other member does not affect the outcome.
        /// </summary>
        private static bool IsSameVerificationResult(Datatypes.VerificationResult result1, Datatypes.VerificationResult result2)
        {
            return IsSameObject(result1, result2,
                (Datatypes.VerificationResult m1, Datatypes.VerificationResult m2) =>
                {
                    return ((m1.Id == m2.Id)
                            && (m1.Name == m2.Name)
                            && (m1.Result == m2.Result)
                            && (m1.LastTime == m2.LastTime)
                            && (m1.VerificationModel == m2.VerificationModel));
                }
            );
        }

        /// <summary>
        /// An analog output matches when the IsNA flags agree and the item lists match element by
        /// element, in order.
        /// </summary>
        private static bool IsSameAnalogOutputOverallResult(Datatypes.AnalogOutputOverallResult result1, Datatypes.AnalogOutputOverallResult result2)
        {
            return IsSameObject(result1, result2,
                (Datatypes.AnalogOutputOverallResult m1, Datatypes.AnalogOutputOverallResult m2) =>
                {
                    return ((m1.IsNA == m2.IsNA) && IsSameAnalogOutputItemResultList(m1.Results, m2.Results));
                }
            );
        }

        private static bool IsSameAnalogOutputItemResultList(List<Datatypes.AnalogOutputItemResult> list1, List<Datatypes.AnalogOutputItemResult> list2)
        {
            return IsSameList(list1, list2, IsSameAnalogOutputItemResult);
        }

        /// <summary>
        /// Item-level comparison shared by the analog output lists, the pulse outputs and the
        /// transmitter result. A change in SettingValue, MeasuredValue, ErrorValue, Result or
        /// LastTime makes the items differ.
        /// </summary>
        private static bool IsSameAnalogOutputItemResult(Datatypes.AnalogOutputItemResult result1, Datatypes.AnalogOutputItemResult result2)
        {
            return IsSameObject(result1, result2,
                (Datatypes.AnalogOutputItemResult m1, Datatypes.AnalogOutputItemResult m2) =>
                {
                    return ((m1.Name == m2.Name)
                            && (m1.SettingValue == m2.SettingValue)
                            && (m1.MeasuredValue == m2.MeasuredValue)
                            && (m1.ErrorValue == m2.ErrorValue)
                            && (m1.Result == m2.Result)
                            && (m1.LastTime == m2.LastTime));
                }
            );
        }

        /// <summary>
        /// Unlike the analog output, the analog input holds a single item result, not a list, so
        /// only that one item is compared after the flag.
        /// </summary>
        private static bool IsSameAnalogInputOverallResult(Datatypes.AnalogInputOverallResult result1, Datatypes.AnalogInputOverallResult result2)
        {
            return IsSameObject(result1, result2,
                (Datatypes.AnalogInputOverallResult m1, Datatypes.AnalogInputOverallResult m2) =>
                {
                    return ((m1.IsNA == m2.IsNA) && IsSameAnalogInputItemResult(m1.Result, m2.Result));
                }
            );
        }

        /// <summary>
        /// The input item also carries its own IsNA flag, checked separately from the flag on the
        /// overall result.
        /// </summary>
        private static bool IsSameAnalogInputItemResult(Datatypes.AnalogInputItemResult result1, Datatypes.AnalogInputItemResult result2)
        {
            return IsSameObject(result1, result2,
                (Datatypes.AnalogInputItemResult m1, Datatypes.AnalogInputItemResult m2) =>
                {
                    return ((m1.IsNA == m2.IsNA)
                            && (m1.Name == m2.Name)
                            && (m1.SettingValue == m2.SettingValue)
                            && (m1.MeasuredValue == m2.MeasuredValue)
                            && (m1.ErrorValue == m2.ErrorValue)
                            && (m1.Result == m2.Result)
                            && (m1.LastTime == m2.LastTime));
                }
            );
        }

        /// <summary>
        /// The pulse output holds one Result, which is passed to the analog output item comparer,
        /// so the same six fields decide whether pulse results match.
        /// </summary>
        private static bool IsSamePulseOutputOverallResult(Datatypes.PulseOutputOverallResult result1, Datatypes.PulseOutputOverallResult result2)
        {
            return IsSameObject(result1, result2,
                (Datatypes.PulseOutputOverallResult m1, Datatypes.PulseOutputOverallResult m2) =>
                {
                    return ((m1.IsNA == m2.IsNA) && IsSameAnalogOutputItemResult(m1.Result, m2.Result));
                }
            );
        }

        /// <summary>
        /// Insulation resistance items compare Type and IsOpenLoop, plus the measured value and
        /// result fields. They have no setting or error value to compare.
        /// </summary>
        private static bool IsSameInsResistanceItemResult(Datatypes.InsResistanceItemResult result1, Datatypes.InsResistanceItemResult result2)
        {
            return IsSameObject(result1, result2,
                (Datatypes.InsResistanceItemResult m1, Datatypes.InsResistanceItemResult m2) =>
                {
                    return ((m1.Type == m2.Type) 
                            && (m1.IsOpenLoop == m2.IsOpenLoop) 
                            && (m1.IsNA == m2.IsNA)
                            && (m1.Name == m2.Name)
                            && (m1.MeasuredValue == m2.MeasuredValue)
                            && (m1.Result == m2.Result)
                            && (m1.LastTime == m2.LastTime));
                }
            );
        }

        /// <summary>
        /// The transmitter result matches when SpanValue, the IsNA flag and the ordered item list
        /// all agree.
        /// </summary>
        private static bool IsSameTransmitterVerificationResult(Datatypes.TransmitterVerificationResult result1, Datatypes.TransmitterVerificationResult result2)
        {
            return IsSameObject(result1, result2,
                (Datatypes.TransmitterVerificationResult m1, Datatypes.TransmitterVerificationResult m2) =>
                {
                    return ((m1.SpanValue == m2.SpanValue) && IsSameAnalogOutputItemResultList(m1.Results, m2.Results) && (m1.IsNA == m2.IsNA));
                }
            );
        }
        /// <summary>
        /// Public entry point. It returns true for the same instance or for two nulls, and false
        /// when only one argument is null. Otherwise every member named in the lambda must match. A
        /// member of VerificationToolResult that is not named below never affects the result, so a
        /// new member needs its own line here to be compared. For example, two results that differ
        /// only in ReportComments give false.
        /// </summary>
        public static bool IsSameResult(VerificationToolResult result1, VerificationToolResult result2)
        {
            return IsSameObject(result1, result2,
                (VerificationToolResult m1, VerificationToolResult m2) =>
                {
                    // The header scalars are compared first, then device info, then the
                    // Flow/NoFlow/Last results. Because && stops at the first mismatch, a
                    // difference in an early member skips every nested comparison after it.
                    return ((m1.FlowSensorType == m2.FlowSensorType)
                            && (m1.DataLoadOption == m2.DataLoadOption)
                            && (m1.ReportDrawer == m2.ReportDrawer)
                            && (m1.ReportComments == m2.ReportComments)
                            && IsSameDeviceInfoModel(m1.DeviceInfoModel, m2.DeviceInfoModel)
                            && (m1.HasSomeDeviceInfoWrong == m2.HasSomeDeviceInfoWrong)
                            && IsSameVerificationResultList(m1.FlowCircuitVerificationResults, m2.FlowCircuitVerificationResults)
                            && IsSameVerificationResultList(m1.NoFlowCircuitVerificationResults, m2.NoFlowCircuitVerificationResults)
                            && IsSameVerificationResult(m1.FlowMagneticCircuitVerificationResult, m2.FlowMagneticCircuitVerificationResult)
                            && IsSameVerificationResult(m1.NoFlowMagneticCircuitVerificationResult, m2.NoFlowMagneticCircuitVerificationResult)
                            && IsSameVerificationResult(m1.FlowExcitationCircuitVerificationResult, m2.FlowExcitationCircuitVerificationResult)
                            && IsSameVerificationResult(m1.NoFlowExcitationCircuitVerificationResult, m2.NoFlowExcitationCircuitVerificationResult)
                            && IsSameVerificationResult(m1.FlowCalculationCircuitVerificationResult, m2.FlowCalculationCircuitVerificationResult)
                            && IsSameVerificationResult(m1.NoFlowCalculationCircuitVerificationResult, m2.NoFlowCalculationCircuitVerificationResult)
                            && IsSameVerificationResultList(m1.FlowDeviceStatusResults, m2.FlowDeviceStatusResults)
                            && IsSameVerificationResultList(m1.NoFlowDeviceStatusResults, m2.NoFlowDeviceStatusResults)
                            && IsSameVerificationResult(m1.FlowAlarmCheckResult, m2.FlowAlarmCheckResult)
                            && IsSameVerificationResult(m1.NoFlowAlarmCheckResult, m2.NoFlowAlarmCheckResult)
                            && IsSameVerificationResult(m1.LastAlarmCheckResult, m2.LastAlarmCheckResult)
                            && IsSameVerificationResult(m1.LastDeviceStatusResult, m2.LastDeviceStatusResult)
                            && IsSameVerificationResult(m1.FlowAlarmHistoryResult, m2.FlowAlarmHistoryResult)
                            && IsSameVerificationResult(m1.NoFlowAlarmHistoryResult, m2.NoFlowAlarmHistoryResult)
                            && IsSameVerificationResult(m1.LastAlarmHistoryResult, m2.LastAlarmHistoryResult)
                            && IsSameVerificationResult(m1.FlowCableConnectStatusResult, m2.FlowCableConnectStatusResult)
                            && IsSameVerificationResult(m1.NoFlowCableConnectStatusResult, m2.NoFlowCableConnectStatusResult)
                            && IsSameVerificationResult(m1.LastCableConnectStatusResult, m2.LastCableConnectStatusResult)
                            && IsSameVerificationResult(m1.LastConnectStatusResult, m2.LastConnectStatusResult)
                            && IsSameVerificationResult(m1.FlowIndicatorStatusResult, m2.FlowIndicatorStatusResult)
                            && IsSameVerificationResult(m1.NoFlowIndicatorStatusResult, m2.NoFlowIndicatorStatusResult)
                            && IsSameVerificationResult(m1.LastIndicatorStatusResult, m2.LastIndicatorStatusResult)
                            && IsSameVerificationResult(m1.PhysicalAppearenceFlowSensorResult, m2.PhysicalAppearenceFlowSensorResult)
                            && IsSameVerificationResult(m1.PhysicalAppearenceTransmitterResult, m2.PhysicalAppearenceTransmitterResult)
                            && IsSameVerificationResult(m1.LcdDisplayResult, m2.LcdDisplayResult)
                            && IsSameAnalogOutputOverallResult(m1.AnalogOutput1VerificationResult, m2.AnalogOutput1VerificationResult)
                            && IsSameAnalogOutputOverallResult(m1.AnalogOutput2VerificationResult, m2.AnalogOutput2VerificationResult)
                            && IsSameAnalogInputOverallResult(m1.AnalogInputVerificationResult, m2.AnalogInputVerificationResult)
                            && IsSamePulseOutputOverallResult(m1.PulseOutput1VerificationResult, m2.PulseOutput1VerificationResult)
                            && IsSamePulseOutputOverallResult(m1.PulseOutput2VerificationResult, m2.PulseOutput2VerificationResult)
                            && IsSameInsResistanceItemResult(m1.InsResistanceEXCVerificationResult, m2.InsResistanceEXCVerificationResult)
                            && IsSameInsResistanceItemResult(m1.InsResistanceACVerificationResult, m2.InsResistanceACVerificationResult)
                            && IsSameInsResistanceItemResult(m1.InsResistanceBCVerificationResult, m2.InsResistanceBCVerificationResult)
                            && IsSameTransmitterVerificationResult(m1.Transmitter1VerificationResult, m2.Transmitter1VerificationResult)
                            && (m1.IsDisplayIntalled == m2.IsDisplayIntalled)
                            && (m1.IsIOTypeAOValid == m2.IsIOTypeAOValid)
                            && (m1.IsIOTypeAIValid == m2.IsIOTypeAIValid)
                            && (m1.IsIOTypePlsValid == m2.IsIOTypePlsValid)
                            && (m1.IsIOTypeAO1Valid == m2.IsIOTypeAO1Valid)
                            && (m1.IsIOTypeAO2Valid == m2.IsIOTypeAO2Valid)
                            && (m1.AnalogInputType == m2.AnalogInputType)
                            && (m1.AnalogOutput1Type == m2.AnalogOutput1Type)
                            && (m1.AnalogOutput2Type == m2.AnalogOutput2Type)
                            && (m1.PulseOutput1Type == m2.PulseOutput1Type)
                            && (m1.PulseOutput2Type == m2.PulseOutput2Type)
                            && (m1.PulseOutput1Valid == m2.PulseOutput1Valid)
                            && (m1.PulseOutput2Valid == m2.PulseOutput2Valid)
                            && (m1.TransmitterType == m2.TransmitterType)
                            && (m1.InputOutputTerminalMessage == m2.InputOutputTerminalMessage)
                            && (m1.IsDataTamperProof == m2.IsDataTamperProof));
                }
            );
        }
    }
}
