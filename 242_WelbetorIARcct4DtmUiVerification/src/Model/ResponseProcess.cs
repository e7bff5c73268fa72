/*
 * Turns device response messages into entries of a VFResult or into plain out values. Each Parse
 * method takes a DtmResponseMessage and checks that it is non-null and of the one concrete
 * response type it handles. It acts only when that message reports IsSuccessed: it copies alarm
 * status words, converts the device ResultStatus through coverterResult or coverterTuHCResult, and
 * returns true. In every other case it returns false and writes nothing into vfResult, so the bool
 * tells the caller whether the VFResult now reflects the message. The class has no fields, so one
 * instance can parse any sequence of responses.
 */
using Fdt.Dtm;
using System;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Model;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Model
{
    public class ResponseProcess
    {
        /// <summary>
        /// Parse Device Failure
        /// </summary>
        /// <param name="vfResult">The result to be filled</param>
        /// <param name="responseMessage">The message  to be parsed</param>
        /// <returns>true:success;false:fail</returns>
        public bool ParseDeviceFailureResonse(VFResult vfResult, DtmResponseMessage responseMessage)
        {
            // Starts as false and becomes true only at the end of the fully successful path. A
            // null message, another response type or an unsuccessful response all return false.
            bool processResult = false;
            if (responseMessage != null)
            {
                if (responseMessage is CheckDeviceFailureResponseMessage)
                {
                    // The is check above guarantees that this as cast yields a non-null reference.
                    CheckDeviceFailureResponseMessage tempResponseMessage = responseMessage as CheckDeviceFailureResponseMessage;
                    // On an unsuccessful response, vfResult keeps whatever it held before; nothing
                    // is cleared or reset.
                    if (tempResponseMessage.IsSuccessed)
                    {
                        // vfResult must be non-null here, and so must
                        // vfResult.DeviceFailureResult, because FillVFResult assigns to its
                        // members and a null reference would throw.
                        vfResult.SystemAlmSts2 = tempResponseMessage.SystemAlmSts2;
                        vfResult.SystemAlmSts3 = tempResponseMessage.SystemAlmSts3;

                        // Stamps LastTime with DateTime.Now, the local time of parsing, not a time
                        // reported by the device.
                        FillVFResult(vfResult.DeviceFailureResult, tempResponseMessage.Result);

                        // true is returned only after both alarm words and the converted result
                        // are written. A caller that sees true can read all three together.
                        processResult = true;
                    }
                }
            }
            return processResult;
        }

        /// <summary>
        /// Parse Hardware Failure
        /// </summary>
        /// <param name="vfResult">The result to be filled</param>
        /// <param name="responseMessage">The message  to be parsed</param>
        /// <returns>true:success;false:fail</returns>
        public bool ParseHardwareFailureResponse(VFResult vfResult, DtmResponseMessage responseMessage)
        {
            bool processResult = false;
            if (responseMessage != null)
            {
                if (responseMessage is CheckHardwareFailureResponseMessage)
                {
                    CheckHardwareFailureResponseMessage tempResponseMessage = responseMessage as CheckHardwareFailureResponseMessage;
                    if (tempResponseMessage.IsSuccessed)
                    {
                        // This parser copies only SystemAlmSts0, while the device-failure parser
                        // copies SystemAlmSts2 and SystemAlmSts3. Running both fills all three
                        // system alarm words.
                        vfResult.SystemAlmSts0 = tempResponseMessage.SystemAlmSts0;

                        FillVFResult(vfResult.HardwareFailureResult, tempResponseMessage.Result);

                        processResult = true;

                    }
                }
            }
            return processResult;
        }

        /// <summary>
        /// Parse Sensor Range
        /// </summary>
        /// <param name="vfResult">The result to be filled</param>
        /// <param name="responseMessage">The message  to be parsed</param>
        /// <returns>true:success;false:fail</returns>
        public bool ParseSensorRangeResponse(VFResult vfResult, DtmResponseMessage responseMessage)
        {
            bool processResult = false;
            if (responseMessage != null)
            {
                if (responseMessage is CheckSensorRangeResponseMessage)
                {
                    CheckSensorRangeResponseMessage tempResponseMessage = responseMessage as CheckSensorRangeResponseMessage;
                    if (tempResponseMessage.IsSuccessed)
                    {
                        // The three process alarm words are written before the result. On success
                        // they change together, and on failure none of them changes.
                        vfResult.ProcessAlmSts2 = tempResponseMessage.ProcessAlmSts2;
                        vfResult.ProcessAlmSts3 = tempResponseMessage.ProcessAlmSts3;
                        vfResult.ProcessAlmSts4 = tempResponseMessage.ProcessAlmSts4;

                        FillVFResult(vfResult.SensorFailureResult, tempResponseMessage.Result);

                        processResult = true;
                    }
                }

            }
            return processResult;
        }

        /// <summary>
        /// Parse Configuration
        /// </summary>
        /// <param name="vfResult">The result to be filled</param>
        /// <param name="responseMessage">The message  to be parsed</param>
        /// <returns>true:success;false:fail</returns>
        public bool ParseConfigurationResponse(VFResult vfResult, DtmResponseMessage responseMessage)
        {
            bool processResult = false;
            if (responseMessage != null)
            {
                if (responseMessage is CheckConfigurationResponseMessage)
                {
                    CheckConfigurationResponseMessage tempResponseMessage = responseMessage as CheckConfigurationResponseMessage;
                    if (tempResponseMessage.IsSuccessed)
                    {
                        // All seven setting alarm words are copied as a group. A failed response
                        // leaves every one unchanged, so within this method the set never mixes
                        // values from two responses.
                        vfResult.SettingAlmSts0 = tempResponseMessage.SettingAlmSts0;
                        vfResult.SettingAlmSts1 = tempResponseMessage.SettingAlmSts1;
                        vfResult.SettingAlmSts2 = tempResponseMessage.SettingAlmSts2;
                        vfResult.SettingAlmSts3 = tempResponseMessage.SettingAlmSts3;
                        vfResult.SettingAlmSts4 = tempResponseMessage.SettingAlmSts4;
                        vfResult.SettingAlmSts5 = tempResponseMessage.SettingAlmSts5;
                        vfResult.SettingAlmSts6 = tempResponseMessage.SettingAlmSts6;

                        FillVFResult(vfResult.ConfigurationResult, tempResponseMessage.Result);
                        processResult = true;

                    }
                }
            }
            return processResult;
        }

        /// <summary>
        /// Parse Enhanced Tube Health Check
        /// </summary>
        /// <param name="vfResult">The result to be filled</param>
        /// <param name="responseMessage">The message  to be parsed</param>
        /// <returns>true:success;false:fail</returns>
        public bool ParseTuHCResultResponse(VFResult vfResult, DtmResponseMessage responseMessage)
        {
            bool processResult = false;
            // Same null check as the other parsers, written with the constant first; the behaviour
            // is identical.
            if (null != responseMessage)
            {
                if (responseMessage is CheckTuhcHealthResultResponseMessage)
                {
                    CheckTuhcHealthResultResponseMessage tempResponseMessage = responseMessage as CheckTuhcHealthResultResponseMessage;
                    if (tempResponseMessage.IsSuccessed)
                    {
                        // Unlike the other parsers, this one also requires a non-null Result. A
                        // successful message without one returns false and leaves
                        // TubeHealthCheckResult untouched.
                        if (null != tempResponseMessage.Result)
                        {
                            // Uses the overload that copies the operation times and stiffness
                            // changes reported by the device, and stamps no local time.
                            FillTuhcVFResult(vfResult.TubeHealthCheckResult, tempResponseMessage.Result);

                            processResult = true;

                        }
                    }
                }
            }
            return processResult;
        }

        /// <summary>
        /// Fill result in the TTF result.
        /// </summary>
        /// <param name="tubeHealthCheckResult">Result data</param>
        /// <param name="tuHCResult">Result returned from the device</param>
        private void FillTuhcVFResult(TubeHealthCheckResult tubeHealthCheckResult, TuHCResult tuHCResult)
        {
            // coverterTuHCResult maps Unknown to Blank rather than Unknown, so an unknown device
            // state shows as an empty result in this entry.
            tubeHealthCheckResult.Result = coverterTuHCResult(tuHCResult.Result);

            // Both arguments must be non-null. The only caller checks tuHCResult but not
            // vfResult.TubeHealthCheckResult.
            tubeHealthCheckResult.OperationTimeAtStart = tuHCResult.OperationTimeAtStart;
            tubeHealthCheckResult.OperationTimeOfResult = tuHCResult.OperationTimeOfResult;
            tubeHealthCheckResult.InletStiffnessChangeOfResult = tuHCResult.InletStiffnessChangeOfResult;
            tubeHealthCheckResult.OutletStiffnessChangeOfResult = tuHCResult.OutletStiffnessChangeOfResult;

        }

        /// <summary>
        /// Parse TU status alarm
        /// </summary>
        /// <param name="vfResult">The result to be filled</param>
        /// <param name="responseMessage">The message  to be parsed</param>
        /// <returns>true:success;false:fail</returns>
        public bool ParseCheckTuhcAlarmResponse(VFResult vfResult, DtmResponseMessage responseMessage)
        {
            bool processResult = false;
            if (responseMessage != null)
            {
                if (responseMessage is CheckTuHCAlarmResponseMessage)
                {
                    CheckTuHCAlarmResponseMessage tempResponseMessage = responseMessage as CheckTuHCAlarmResponseMessage;
                    if (tempResponseMessage.IsSuccessed)
                    {
                        // The value is stored without conversion in vfResult.TuchAlarm; note that
                        // the target name differs from the message's TuHCAlarm.
                        vfResult.TuchAlarm = tempResponseMessage.TuHCAlarm;
                        processResult = true;
                    }
                }
            }
            return processResult;
        }

        /// <summary>
        /// Parse TU status warning.
        /// </summary>
        /// <param name="vfResult">The result to be filled</param>
        /// <param name="responseMessage">The message  to be parsed</param>
        /// <returns>true:success;false:fail</returns>
        public bool ParseCheckTuhcWarningResponse(VFResult vfResult, DtmResponseMessage responseMessage)
        {
            bool processResult = false;
            if (responseMessage != null)
            {
                if (responseMessage is CheckTuHCWarningResponseMessage)
                {
                    CheckTuHCWarningResponseMessage tempResponseMessage = responseMessage as CheckTuHCWarningResponseMessage;
                    if (tempResponseMessage.IsSuccessed)
                    {
                        // Warning and alarm arrive in separate responses and go to separate
                        // VFResult properties, so each parser updates only its own.
                        vfResult.TuHCWarning = tempResponseMessage.TuHCWarning;
                        processResult = true;
                    }
                }

            }
            return processResult;
        }

        /// <summary>
        /// Parse Take Reference
        /// </summary>
        /// <param name="vfResult">The result to be filled</param>
        /// <param name="responseMessage">The message  to be parsed</param>
        /// <returns>true:success;false:fail</returns>
        public bool ParseTakeReferenceResponse(VFResult vfResult, DtmResponseMessage responseMessage)
        {
            bool processResult = false;
            if (responseMessage != null)
            {
                if (responseMessage is CheckTakeReferenceResultResponseMessage)
                {
                    CheckTakeReferenceResultResponseMessage tempResponseMessage = responseMessage as CheckTakeReferenceResultResponseMessage;
                    if (tempResponseMessage.IsSuccessed)
                    {
                        // Stores the raw TakeReferenceResult value and, separately, a converted
                        // result stamped with the message's LastTime. The entry's time therefore
                        // comes from the device, not the local clock.
                        vfResult.TakeReferenceResultValue = tempResponseMessage.TakeReferenceResult;
                        FillTuhcVFResult(vfResult.TakeReferenceResult, tempResponseMessage.Result, tempResponseMessage.LastTime);
                        processResult = true;
                    }
                }

            }
            return processResult;
        }

        /// <summary>
        /// Fill result in the TTF result.
        /// </summary>
        /// <param name="result">Result to be filled</param>
        /// <param name="responseResult">Result returned from the device</param>
        /// <param name="lastTime">Time of the measurement.</param>
        private void FillTuhcVFResult(VerificationResult result, ResultStatus responseResult, DateTime lastTime)
        {
            // Example: Executing becomes Failed, and Unknown becomes Blank, because this path uses
            // coverterTuHCResult.
            result.Result = coverterTuHCResult(responseResult);
            result.LastTime = lastTime;
        }

        /// <summary>
        /// Fill result in the TTF result.
        /// </summary>
        /// <param name="result">Result to be filled</param>
        /// <param name="responseResult">Result returned from the device</param>
        public void FillVFResult(VerificationResult result, ResultStatus responseResult)
        {
            // Public and used by the four failure and configuration parsers. It converts with
            // coverterResult, so Unknown stays Unknown, and overwrites LastTime with the current
            // local time on every call.
            result.Result = coverterResult(responseResult);
            result.LastTime = DateTime.Now;
        }

        public VerificationResults coverterResult(ResultStatus resultsts)
        {
            // Starts as Blank, so any ResultStatus not listed below also yields Blank. Trace:
            // Passed gives Passed, Failed or Executing gives Failed, and Unknown gives Unknown.
            VerificationResults resultInModal = VerificationResults.Blank;
            switch (resultsts)
            {
                case ResultStatus.Passed:
                    resultInModal = VerificationResults.Passed;
                    break;
                case ResultStatus.Failed:
                // Executing falls through to Failed, so a check still running when read is
                // reported as failed.
                case ResultStatus.Executing:
                    resultInModal = VerificationResults.Failed;
                    break;
                // Unknown keeps its own value here, which is the one case where this table differs
                // from coverterTuHCResult.
                case ResultStatus.Unknown:
                    resultInModal = VerificationResults.Unknown;
                    break;
            }
            return resultInModal;
        }

        public VerificationResults coverterTuHCResult(ResultStatus resultsts)
        {
            // Same table as coverterResult except that Unknown maps to Blank. Passed gives Passed,
            // Failed and Executing give Failed, and anything else stays Blank.
            VerificationResults resultInModal = VerificationResults.Blank;
            switch (resultsts)
            {
                case ResultStatus.Passed:
                    resultInModal = VerificationResults.Passed;
                    break;
                case ResultStatus.Failed:
                case ResultStatus.Executing:
                    resultInModal = VerificationResults.Failed;
                    break;
                case ResultStatus.Unknown:
                    resultInModal = VerificationResults.Blank;
                    break;
            }
            return resultInModal;
        }

        /// <summary>
        /// Parse Current Result No
        /// </summary>
        /// <param name="vfResult">The result to be filled</param>
        /// <param name="responseMessage">The message  to be parsed</param>
        /// <param name="tuHCCurrentResultNumber">Enhanced TubeHealthCheck current result No</param>
        /// <returns>true:success;false:fail</returns>
        public bool ParseCurrentResultNoResponse(VFResult vfResult, DtmResponseMessage responseMessage, out int tuHCCurrentResultNumber)
        {
            bool processResult = false;
            // Out values are set before any check, so they are defined on every return. On false
            // the caller gets 0, which cannot be told apart from a real 0 without the returned
            // bool.
            tuHCCurrentResultNumber = 0;
            if (responseMessage != null)
            {
                if (responseMessage is ReadCurrentResultNoResponseMessage)
                {
                    ReadCurrentResultNoResponseMessage tempResponseMessage = responseMessage as ReadCurrentResultNoResponseMessage;
                    if (tempResponseMessage.IsSuccessed)
                    {
                        // This parser writes only the out value; vfResult is accepted but not
                        // touched.
                        tuHCCurrentResultNumber = tempResponseMessage.TuHCCurrentResultNumber;
                        processResult = true;

                    }
                }

            }
            return processResult;
        }

        /// <summary>
        /// Parse Read TuHCEanbled Sts
        /// </summary>
        /// <param name="vfResult">The result to be filled</param>
        /// <param name="responseMessage">The message  to be parsed</param>
        /// <param name="tuHCEnableSts">TuHCEnable status</param>
        /// <returns>true:success;false:fail</returns>
        public bool ParseReadTuHCEanbledStsResponse(VFResult vfResult, DtmResponseMessage responseMessage, out int tuHCEnableSts)
        {
            bool processResult = false;
            // Defaults to 0 on every failure path, so check the returned bool before trusting the
            // value.
            tuHCEnableSts = 0;
            if (responseMessage != null)
            {
                if (responseMessage is ReadTuHCEnabledResponseMessage)
                {
                    ReadTuHCEnabledResponseMessage tempResponseMessage = responseMessage as ReadTuHCEnabledResponseMessage;
                    if (tempResponseMessage.IsSuccessed)
                    {
                        // Copied as the plain int the message holds; no range check is applied
                        // here.
                        tuHCEnableSts = tempResponseMessage.TuHCEnableSts;
                        processResult = true;
                    }
                }
            }
            return processResult;
        }

        /// <summary>
        /// Parse Read TuHCProPercentage Sts
        /// </summary>
        /// <param name="vfResult">The result to be filled</param>
        /// <param name="responseMessage">The message  to be parsed</param>
        /// <param name="tuHCProgressPercentage">TuHCProgressPercentage status</param>
        /// <returns>true:success;false:fail</returns>
        public bool ParseReadTuHCProgressPercentageResponse(VFResult vfResult, DtmResponseMessage responseMessage, out int tuHCProgressPercentage)
        {
            bool processResult = false;
            // Same contract: the value stays 0 unless a successful progress response arrives. If
            // the bool is ignored, a failed read looks like 0 percent.
            tuHCProgressPercentage = 0;
            if (responseMessage != null)
            {
                if (responseMessage is ReadTuHCProPerResponseMessage)
                {
                    ReadTuHCProPerResponseMessage tempResponseMessage = responseMessage as ReadTuHCProPerResponseMessage;
                    if (tempResponseMessage.IsSuccessed)
                    {
                        tuHCProgressPercentage = tempResponseMessage.TuHCProgressPercentage;
                        processResult = true;
                    }
                }
            }
            return processResult;
        }

        /// <summary>
        /// Parse Write TuHCEanbled Sts
        /// </summary>
        /// <param name="vfResult">The result to be filled</param>
        /// <param name="responseMessage">The message  to be parsed</param>
        /// <returns>true:success;false:fail</returns>
        public bool ParseWriteTuHCEanbledStsResponse(VFResult vfResult, DtmResponseMessage responseMessage)
        {
            bool processResult = false;
            if (responseMessage != null)
            {
                if (responseMessage is WriteTuHCEnabledResponsetMessage)
                {
                    WriteTuHCEnabledResponsetMessage tempResponseMessage = responseMessage as WriteTuHCEnabledResponsetMessage;
                    if (tempResponseMessage.IsSuccessed)
                    {
                        // A write response carries no data to copy, so true reflects only the
                        // message's IsSuccessed flag.
                        processResult = true;
                    }
                }
            }
            return processResult;
        }

        /// <summary>
        /// Parse Read TuHCRetryNumber
        /// </summary>
        /// <param name="vfResult">The result to be filled</param>
        /// <param name="responseMessage">The message  to be parsed</param>
        /// <param name="tuHCRetryNumber">TuHCRetryNumber </param>
        /// <returns>true:success;false:fail</returns>
        public bool ParseReadTuHCRetryNumberResponse(VFResult vfResult, DtmResponseMessage responseMessage, out uint? tuHCRetryNumber)
        {
            bool processResult = false;
            // Here the out value is a nullable uint that starts as null, so a failed read yields
            // null instead of a number like 0.
            tuHCRetryNumber = null;
            if (responseMessage != null)
            {
                if (responseMessage is ReadTuHCRetryNumberResponseMessage)
                {
                    ReadTuHCRetryNumberResponseMessage tempResponseMessage = responseMessage as ReadTuHCRetryNumberResponseMessage;
                    if (tempResponseMessage.IsSuccessed)
                    {
                        // The device value is copied as is on success. Nothing is stored in
                        // vfResult, so the caller must keep the out value itself.
                        tuHCRetryNumber = tempResponseMessage.TuHCRetryNumber;
                        processResult = true;
                    }
                }
            }
            return processResult;
        }

        /// <summary>
        /// Parse Write TuHCRetryNumber
        /// </summary>
        /// <param name="vfResult">The result to be filled</param>
        /// <param name="responseMessage">The message  to be parsed</param>
        /// <returns>true:success;false:fail</returns>
        public bool ParseWriteTuHCRetryNumberResponse(VFResult vfResult, DtmResponseMessage responseMessage)
        {
            bool processResult = false;
            if (responseMessage != null)
            {
                if (responseMessage is WriteTuHCRetryNumberResponseMessage)
                {
                    WriteTuHCRetryNumberResponseMessage tempResponseMessage = responseMessage as WriteTuHCRetryNumberResponseMessage;
                    if (tempResponseMessage.IsSuccessed)
                    {
                        // Like the other write parser, nothing is stored. true means only that the
                        // response was a successful WriteTuHCRetryNumberResponseMessage.
                        processResult = true;
                    }
                }
            }
            return processResult;
        }
    }
}
