/*
 * Reads device parameters asynchronously through a read/write utility, then turns the cached
 * values into verification settings and terminal text for the UI. Each read reports its outcome
 * once, as a bool, through SequenceCompleted. Callers are expected to run ReadDeviceConfigInfo
 * first: it requests the names in GetOutputStatusParameterRequests, and the getters below look up
 * those same names in ReadWriteUtility.StandardVariables. The getters map small signed-byte codes
 * onto EnhancedVerificationTypeValid, EnumTransmitterType or localized strings. The two pulse
 * "Valid" checks also write the pulse rate into the shared VerificationToolResult.Instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Welbetor.IA.AdvanceFunction.UI;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Datatypes.Messages;
using Welbetor.IA.VerificationTool.Resources;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    public class GeneralEnhancedVerificationSequence : VerificationSequence
    {
        /// <summary>
        /// SequenceCompleted event
        /// </summary>
        public EventHandler<SequenceCompletedEventArgs<bool>> SequenceCompleted;

        /// <summary>
        /// The RaiseSequenceCompleted method
        /// </summary>
        /// <param name="result">whether the sequence succeeded</param>
        private void RaiseSequenceCompleted(bool result)
        {
            // If no handler is attached, the result is dropped. SequenceCompleted is a public
            // delegate field, not an event, so assigning it with "=" replaces any handlers added
            // earlier.
            if (this.SequenceCompleted != null)
            {
                this.SequenceCompleted(this, new SequenceCompletedEventArgs<bool>(result));
            }
        }

        /// <summary>
        /// The wizard context given to the constructor; null for the parameterless one.
        /// </summary>
        private VerificationFunctionContext verificationContext;

        /// <summary>
        /// Leaves verificationContext null, so ReadVFOrderFlag must not be called on an instance
        /// built this way. It would throw at the context access; the other reads use the inherited
        /// ReadWriteUtility instead.
        /// </summary>
        public GeneralEnhancedVerificationSequence()
        {
        }

        /// <summary>
        /// A sequence for one wizard: ReadVFOrderFlag reads through that wizard's read write utility.
        /// </summary>
        public GeneralEnhancedVerificationSequence(VerificationFunctionContext verificationContext)
        {
            this.verificationContext = verificationContext;
        }

        /// <summary>
        /// Reads the VF order flag into the wizard's device variables (DeviceVariables.VFOrderFlag);
        /// SequenceCompleted reports whether the read worked.
        /// </summary>
        public void ReadVFOrderFlag()
        {
            // Requests a single named parameter.
            ReadVFParameterRequestMessage request = new ReadVFParameterRequestMessage() { Parameters = new List<string>() { "VF order flag" } };
            // The error argument is ignored; handlers only learn whether the read returned true.
            this.verificationContext.ReadWriteUtility.ReadVFParameter(new List<ReadVFParameterRequestMessage>() { request }, (ret, error) => RaiseSequenceCompleted(ret));
        }

        /// <summary>
        /// Shared by ReadDeviceTypeID and ReadDeviceConfigInfo: each overwrites it with its own
        /// outcome, so it holds the result of whichever callback ran last. It starts as true before
        /// any read completes.
        /// </summary>
        private bool IsSequenceOK = true;

        /// <summary>
        /// The parameter names ReadDeviceConfigInfo requests. The getters in the region below read
        /// values back under these exact names, so renaming an entry here without changing the
        /// matching getter breaks that lookup. The list is a public mutable field, so entries added
        /// before the read are requested too.
        /// </summary>
        public List<string> GetOutputStatusParameterRequests = new List<string>
        {
           "IO Type",
           "IO8 Switch",
           "IO Type AO1",
           "IO Type AO2",
           "IO Type PLS1",
           "IO Type PLS2",
           "IO Type AI",
           "AO2 select",
           "AI function",
           "Pulse status output 1 mod",
           "Pulse status output 2 mod",
           "Pulse status out 2 active pulse mode",
           "Transmitter type",
           "Velocity Check",
           "Disp install"
        };
        /// <summary>
        /// Read Device Type ID
        /// </summary>
        public void ReadDeviceTypeID()
        {
            // Unlike ReadVFOrderFlag, this goes through the inherited ReadWriteUtility, not the
            // context's utility.
            ReadDeviceTypeIDRequestMessage request = new ReadDeviceTypeIDRequestMessage();

            ReadWriteUtility.ReadDeviceTypeIDParameter(request, (ret, error) =>
            {
                // Stores the outcome before raising, so the flag is already up to date when
                // handlers run.
                IsSequenceOK = ret;
                RaiseSequenceCompleted(IsSequenceOK);
            });
        }
        /// <summary>
        /// Read Device Config Information
        /// </summary>
        public void ReadDeviceConfigInfo()
        {
            // Builds a fresh list and copies the names into it, so the request does not share the
            // public list instance.
            var request = new ReadParameterRequestMessage
            {
                Parameters = new List<string>()
            };
            request.Parameters.AddRange(GetOutputStatusParameterRequests);
            // ReadParameter takes a list of the base request type, so the single request is
            // wrapped.
            var messages = new List<AdvanceFunctionRequestMessage> { request };
            //Read the parameters until success or reach the max retry times.
            ReadWriteUtility.ReadParameter(messages, (ret, error) =>
            {
                IsSequenceOK = ret;
                this.RaiseSequenceCompleted(IsSequenceOK);
            }, 3);

        }

        #region Get Variables


        /// <summary>
        /// Returns the "Velocity Check" value cut down to two decimals with Math.Floor, which
        /// rounds toward negative infinity. For example, 1.237 becomes 123.7, then 123, then 1.23;
        /// and -1.231 becomes -123.1, then -124, then -1.24. If the converter returns null, the
        /// result stays 0.
        /// </summary>
        public float GetVelocityCheckValue()
        {
            float result = 0;
            var VelocityCheck = DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("Velocity Check"), Datatype.Float);
            if (VelocityCheck != null)
            {
                float value = 0;
                // The null check above covers only a null conversion. A non-null value that is not
                // a FloatValue makes the as-cast null, and .Value then throws.
                value = (float)(VelocityCheck as FloatValue).Value;
                result = (float)(Math.Floor(value * 100) / 100d);
            }
            return result;
        }
        public bool IsDisplayIntalled()
        {
            // Like every signed-byte lookup in this class, this casts with "as" and reads .Value
            // directly, so a conversion that is not a SignedByteValue throws
            // NullReferenceException.
            int result= (DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("Disp install"), Datatype.SignedByte) as SignedByteValue).Value;
            // Any nonzero code, including negative ones, counts as installed.
            return result==0?false:true;
        }
       
        /// <summary>
        /// Both getters run before they are combined, so both variables are always read. The result
        /// is true when either analog output is configured, meaning its type code is 1 or 2.
        /// </summary>
        public bool GetIOTypeAnalogOutputValid()
        {
            bool result = false;
            bool ao1 = false;
            bool ao2 = false;

            ao1 = GetIOTypeAO1Valid();
            ao2 = GetIOTypeAO2Valid();
            result = ao1 || ao2;
            return result;
        }

        /// <summary>
        /// Maps "IO Type AO1": 1 gives Invalid_IO1, 2 gives Valid_IO1, and any other code gives
        /// Unspecified_IO1.
        /// </summary>
        public EnhancedVerificationTypeValid GetIOTypAnalogOutput1Type()
        {
            EnhancedVerificationTypeValid result = EnhancedVerificationTypeValid.Unspecified_IO1;
            int ioType = (DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("IO Type AO1"), Datatype.SignedByte) as SignedByteValue).Value;
            if (ioType == 1)
            {
                result = EnhancedVerificationTypeValid.Invalid_IO1;
            }
            else if (ioType == 2)
            {
                result = EnhancedVerificationTypeValid.Valid_IO1;
            }
            else
            {
                result = EnhancedVerificationTypeValid.Unspecified_IO1;
            }
            return result;
        }
        /// <summary>
        /// Same mapping as output 1 but reads "IO Type AO2". It still returns the *_IO1 enum
        /// members.
        /// </summary>
        public EnhancedVerificationTypeValid GetIOTypAnalogOutput2Type()
        {
            EnhancedVerificationTypeValid result = EnhancedVerificationTypeValid.Unspecified_IO1;
            int ioType = (DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("IO Type AO2"), Datatype.SignedByte) as SignedByteValue).Value;
            if (ioType == 1)
            {
                result = EnhancedVerificationTypeValid.Invalid_IO1;
            }
            else if (ioType == 2)
            {
                result = EnhancedVerificationTypeValid.Valid_IO1;
            }
            else
            {
                result = EnhancedVerificationTypeValid.Unspecified_IO1;
            }
            return result;
        }
        /// <summary>
        /// Here "valid" means configured: both Invalid_IO1 and Valid_IO1 return true, and only
        /// Unspecified_IO1 returns false. For example, an "IO Type AO1" code of 1 returns true.
        /// </summary>
        public bool GetIOTypeAO1Valid()
        {
            EnhancedVerificationTypeValid validType= GetIOTypAnalogOutput1Type();
            bool result = false;
            if(validType== EnhancedVerificationTypeValid.Invalid_IO1 || validType == EnhancedVerificationTypeValid.Valid_IO1)
            {
                result = true;
            }
            return result;
        }
        public bool GetIOTypeAO2Valid()
        {
            EnhancedVerificationTypeValid validType = GetIOTypAnalogOutput2Type();
            bool result = false;
            if (validType == EnhancedVerificationTypeValid.Invalid_IO1 || validType == EnhancedVerificationTypeValid.Valid_IO1)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Returns Unspecified_IO1 only when both pulse outputs are unspecified. Otherwise it
        /// returns Valid_IO1, whatever the specific types are. For example, output 1 Invalid_IO1
        /// with output 2 Unspecified_IO1 gives Valid_IO1.
        /// </summary>
        public EnhancedVerificationTypeValid GetIOTypePulseOutputValid()
        {
           
            EnhancedVerificationTypeValid pulseOutput1 = GetIOTypePulseOutput1Type();
            EnhancedVerificationTypeValid pulseOutput2 = GetIOTypePulseOutput2Type();
            EnhancedVerificationTypeValid result = EnhancedVerificationTypeValid.Valid_IO1;

            if (pulseOutput1 == EnhancedVerificationTypeValid.Unspecified_IO1 && pulseOutput2 == EnhancedVerificationTypeValid.Unspecified_IO1)
            {
                result = EnhancedVerificationTypeValid.Unspecified_IO1;
            }

            return result;
        }
        /// <summary>
        /// A "Pulse status output 1 mod" of 0 returns Unspecified_IO1 without reading "IO Type
        /// PLS1". Otherwise PLS1 code 1 gives Invalid_IO1, 2 gives Valid_IO1, 3 gives
        /// InvalidTransmitPassive_IO1, and any other code gives Unspecified_IO1.
        /// </summary>
        public EnhancedVerificationTypeValid GetIOTypePulseOutput1Type()
        {

            EnhancedVerificationTypeValid result = EnhancedVerificationTypeValid.Unspecified_IO1;
            int ioType = (DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("Pulse status output 1 mod"), Datatype.SignedByte) as SignedByteValue).Value;
            if (ioType != 0)
            {
                int pulseType = (DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("IO Type PLS1"), Datatype.SignedByte) as SignedByteValue).Value;
                if (pulseType == 1)
                {
                    result = EnhancedVerificationTypeValid.Invalid_IO1;
                }
                else if (pulseType == 2)
                {
                    result = EnhancedVerificationTypeValid.Valid_IO1;
                }
                else if (pulseType == 3)
                {
                    result = EnhancedVerificationTypeValid.InvalidTransmitPassive_IO1;
                }
                else
                {
                    result = EnhancedVerificationTypeValid.Unspecified_IO1;
                }
            }
            else
            {
                result = EnhancedVerificationTypeValid.Unspecified_IO1;
            }
            return result;
        }
        /// <summary>
        /// A mod of 0 gives Unspecified_IO1. Otherwise "IO Type PLS2" decides: 1 gives Invalid_IO1;
        /// 2 also reads the active pulse mode; 3 gives Valid_IO1; 4 gives InvalidActivePulse_IO1.
        /// Any other code keeps the initial Unspecified_IO1.
        /// </summary>
        public EnhancedVerificationTypeValid GetIOTypePulseOutput2Type()
        {
            EnhancedVerificationTypeValid result = EnhancedVerificationTypeValid.Unspecified_IO1;
            int ioType = (DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("Pulse status output 2 mod"), Datatype.SignedByte) as SignedByteValue).Value;
            if (ioType != 0)
            {
                int pulseType = (DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("IO Type PLS2"), Datatype.SignedByte) as SignedByteValue).Value;
                if (pulseType == 1)
                {
                    result = EnhancedVerificationTypeValid.Invalid_IO1;
                }
                else if (pulseType == 2)
                {
                    // Only PLS2 code 2 depends on this variable. An active pulse mode of 1 gives
                    // InvalidActivePulse_IO1_2, and any other value gives Valid_IO1_2.
                    int activePulse = (DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("Pulse status out 2 active pulse mode"), Datatype.SignedByte) as SignedByteValue).Value;
                    if (activePulse == 1)
                    {
                        result = EnhancedVerificationTypeValid.InvalidActivePulse_IO1_2;
                    }
                    else
                    {
                        result = EnhancedVerificationTypeValid.Valid_IO1_2;
                    }
                }
                else if (pulseType == 3)
                {
                    result = EnhancedVerificationTypeValid.Valid_IO1;
                }
                else if (pulseType == 4)
                {
                    result = EnhancedVerificationTypeValid.InvalidActivePulse_IO1;
                }
            }
            else
            {
                result = EnhancedVerificationTypeValid.Unspecified_IO1;
            }
            return result;
        }
        /// <summary>
        /// Besides returning a bool, this writes into the shared VerificationToolResult.Instance.
        /// Every specified type (Invalid_IO1, Valid_IO1 or InvalidTransmitPassive_IO1) sets the 100
        /// pps name and a SettingValue of 100, then returns true. Unspecified_IO1 returns false and
        /// leaves the stored result untouched.
        /// </summary>
        public bool GetIOTypePulseOutput1Valid()
        {
            EnhancedVerificationTypeValid pulseType = GetIOTypePulseOutput1Type();
            if (pulseType == EnhancedVerificationTypeValid.Invalid_IO1)
            {
                VerificationToolResult.Instance.PulseOutput1VerificationResult.Result.Name = Resources.Resources.PO_Result_Name_100pps;
                VerificationToolResult.Instance.PulseOutput1VerificationResult.Result.SettingValue = 100;
                return true;
            }
            else if (pulseType == EnhancedVerificationTypeValid.Valid_IO1 ||
                     pulseType== EnhancedVerificationTypeValid.InvalidTransmitPassive_IO1)
            {
                VerificationToolResult.Instance.PulseOutput1VerificationResult.Result.Name = Resources.Resources.PO_Result_Name_100pps;
                VerificationToolResult.Instance.PulseOutput1VerificationResult.Result.SettingValue = 100;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes the pulse output 2 result into VerificationToolResult.Instance. The 2 pps setting
        /// is chosen only for InvalidActivePulse_IO1_2, that is, PLS2 code 2 with active pulse mode
        /// 1. Every other specified type gets 100 pps. Unspecified_IO1 returns false without
        /// writing anything.
        /// </summary>
        public bool GetIOTypePulseOutput2Valid()
        {
            EnhancedVerificationTypeValid PulseType = GetIOTypePulseOutput2Type();
            if (PulseType == EnhancedVerificationTypeValid.Invalid_IO1)
            {
                VerificationToolResult.Instance.PulseOutput2VerificationResult.Result.Name = Resources.Resources.PO_Result_Name_100pps;
                VerificationToolResult.Instance.PulseOutput2VerificationResult.Result.SettingValue = 100;
                return true;
            }
            else if (PulseType == EnhancedVerificationTypeValid.Valid_IO1_2)
            {
                VerificationToolResult.Instance.PulseOutput2VerificationResult.Result.Name = Resources.Resources.PO_Result_Name_100pps;
                VerificationToolResult.Instance.PulseOutput2VerificationResult.Result.SettingValue = 100;
                return true;
            }
            else if (PulseType == EnhancedVerificationTypeValid.InvalidActivePulse_IO1_2)
            {
                VerificationToolResult.Instance.PulseOutput2VerificationResult.Result.Name = Resources.Resources.PO_Result_Name_2pps;
                VerificationToolResult.Instance.PulseOutput2VerificationResult.Result.SettingValue = 2;
                return true;
            }
           
            else if (PulseType == EnhancedVerificationTypeValid.Valid_IO1||
                     PulseType== EnhancedVerificationTypeValid.InvalidActivePulse_IO1)
            {
                VerificationToolResult.Instance.PulseOutput2VerificationResult.Result.Name = Resources.Resources.PO_Result_Name_100pps;
                VerificationToolResult.Instance.PulseOutput2VerificationResult.Result.SettingValue = 100;
                return true;
            }
       

            return false;
        }
        /// <summary>
        /// Maps "IO Type AI": 1 gives Invalid_IO1, 2 gives Valid_IO1, and any other code keeps the
        /// initial Unspecified_IO1.
        /// </summary>
        public EnhancedVerificationTypeValid GetIOTypAnalogInputType()
        {
            EnhancedVerificationTypeValid result = EnhancedVerificationTypeValid.Unspecified_IO1;
            int ioType = (DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("IO Type AI"), Datatype.SignedByte) as SignedByteValue).Value;
            if (ioType == 1)
            {
                result = EnhancedVerificationTypeValid.Invalid_IO1;
            }
            else if (ioType == 2)
            {
                result = EnhancedVerificationTypeValid.Valid_IO1;
            }

            return result;
        }
        /// <summary>
        /// Both variables are read before the check, so "AI function" must convert even when the AI
        /// type is not 1 or 2. The result is true only when the type is 1 or 2 and the function
        /// code is nonzero. For example, type 2 with function 0 gives false.
        /// </summary>
        public bool  GetIOTypeAnalogInputValid()
        {
            bool result = false;
            int ioType = (DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("IO Type AI"), Datatype.SignedByte) as SignedByteValue).Value;
            int AIFunction = (DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("AI function"), Datatype.SignedByte) as SignedByteValue).Value;
            if (ioType == 1||ioType==2)
            {
                if (AIFunction==0)
                {
                    result = false;
                }
                else
                {
                    result = true;
                }
            }
            return result;
        }
        /// <summary>
        /// A "Transmitter type" of 1 gives TransmitterTypeTransceiver and 2 gives
        /// TransceiverTypeReceiver. Any other code, including 0, falls back to
        /// TransmitterTypeTransmitter.
        /// </summary>
        public EnumTransmitterType GetTransmitterType()
        {           
            EnumTransmitterType result = EnumTransmitterType.TransmitterTypeTransmitter;
            int trans = (DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("Transmitter type"), Datatype.SignedByte) as SignedByteValue).Value;
            if (trans == 1)
            {
                result = EnumTransmitterType.TransmitterTypeTransceiver;
            }
            else if (trans == 2)
            {
                result = EnumTransmitterType.TransceiverTypeReceiver;
            }

            return result;
        }
        #endregion
        #region UI Message
        /// <summary>
        /// Builds eight CRLF-terminated lines, each a localized label followed by a terminal
        /// description. IO1 and IO2 depend on "IO Type". IO3 to IO7 are fixed texts, because their
        /// helpers ignore the argument. For IO8, "IO8 Switch" picks the table: 1 selects the
        /// switch-1 table, 2 selects the switch-2 table, and any other value shows the not-defined
        /// text.
        /// </summary>
        public string GetAXG1AInputOutputTerminalMessage()
        {
            int ioType = (DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("IO Type"), Datatype.SignedByte) as SignedByteValue).Value;
            int io8Switch = (DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("IO8 Switch"), Datatype.SignedByte) as SignedByteValue).Value;
            string result = string.Empty;
             result = Resources.Resources.Str_IO1 + GetAXG1AIO1TerminalMessage(ioType) + "\r\n";
            result +=Resources.Resources.Str_IO2 + GetAXG1AIO2TerminalMessage(ioType) + "\r\n";
            result +=Resources.Resources.Str_IO3 + GetAXG1AIO3TerminalMessage(ioType) + "\r\n";
            result +=Resources.Resources.Str_IO4 + GetAXG1AIO4TerminalMessage(ioType) + "\r\n";
            result +=Resources.Resources.Str_IO5 + GetAXG1AIO5TerminalMessage(ioType) + "\r\n";
            result +=Resources.Resources.Str_IO6 + GetAXG1AIO6TerminalMessage(ioType) + "\r\n";
            result +=Resources.Resources.Str_IO7 + GetAXG1AIO7TerminalMessage(ioType) + "\r\n";
            if (io8Switch == 1)
            {
                result+=Resources.Resources.Str_IO8 + GetAXG1AIO8Switch1TerminalMessage(ioType) + "\r\n";
            }
            else if (io8Switch== 2)
            {
                result+=Resources.Resources.Str_IO8 + GetAXG1AIO8Switch2TerminalMessage(ioType) + "\r\n";
            }
            else
            {
                result+=Resources.Resources.Str_IO8 + Resources.Resources.Str_IO_Not_Defined + "\r\n";
            }

            return result;
        }
        /// <summary>
        /// Builds four CRLF-terminated lines, IO1 to IO4, all chosen by "IO Type". The tables for
        /// IO3 and IO4 match the AXG1A IO8 switch-1 and switch-2 tables.
        /// </summary>
        public string GetAXG4AInputOutputTerminalMessage()
        {
            int ioType = (DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("IO Type"), Datatype.SignedByte) as SignedByteValue).Value;
            int io8Switch = (DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("IO8 Switch"), Datatype.SignedByte) as SignedByteValue).Value;
            string result = string.Empty;
            result = Resources.Resources.Str_IO1 + GetAXG4AIO1TerminalMessage(ioType) + "\r\n";
            result +=Resources.Resources.Str_IO2 + GetAXG4AIO2TerminalMessage(ioType) + "\r\n";
            result +=Resources.Resources.Str_IO3 + GetAXG4AIO3TerminalMessage(ioType) + "\r\n";
            result +=Resources.Resources.Str_IO4 + GetAXG4AIO4TerminalMessage(ioType) + "\r\n";
            return result;
        }
        /// <summary>
        /// Codes 0 to 13 map to AO1 active, 14 and 15 to N/A, and 16 to 20 to AO1 passive. A code
        /// outside 0 to 20 returns an empty string, so the line shows only its label. The same
        /// table appears in GetAXG1AIO1TerminalMessage.
        /// </summary>
        private string GetAXG4AIO1TerminalMessage(int ioType)
        {
            string result = string.Empty;
            switch (ioType)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                    result = Resources.Resources.Str_IO_AO1_Active;
                    break;
                case 14:
                case 15:
                    result = Resources.Resources.Str_IO_NA;
                    break;
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                    result = Resources.Resources.Str_IO_AO1_Passive;
                    break;
            }
            return result;
        }
        /// <summary>
        /// Codes 14 and 15 map to Modbus, and every other code from 0 to 20 maps to passive
        /// PO1/SO1. Codes outside that range return an empty string.
        /// </summary>
        private string GetAXG4AIO2TerminalMessage(int ioType)
        {
            string result = string.Empty;
            switch (ioType)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                    result = Resources.Resources.Str_IO_PO1_SO1_Passive;
                    break;
                case 14:
                case 15:
                    result = Resources.Resources.Str_IO_Modbus;
                    break;
            }
            return result;
        }
        /// <summary>
        /// Codes are grouped into unknown, passive PO2/SO2, voltage-free SI3, passive SO3, passive
        /// AO2 and Modbus. Every code from 0 to 20 appears in exactly one case. This table is
        /// identical to GetAXG1AIO8Switch1TerminalMessage, so a change to one likely needs checking
        /// against the other.
        /// </summary>
        private string GetAXG4AIO3TerminalMessage(int ioType)
        {
            string result = string.Empty;
            switch (ioType)
            {
                case 0:
                case 1:
                case 20:
                    result = Resources.Resources.Str_IO_UnKonwn;
                    break;
                case 2:
                case 9:
                case 12:
                    result = Resources.Resources.Str_IO_PO2_SO2_Passive;
                    break;
                case 3:
                case 5:
                case 6:
                case 7:
                case 10:
                case 13:
                    result = Resources.Resources.Str_IO_SI3_VFree;
                    break;
                case 4:
                    result = Resources.Resources.Str_IO_SO3_Passive;
                    break;
                case 8:
                case 11:
                case 16:
                case 17:
                case 18:
                case 19:
                    result = Resources.Resources.Str_IO_AO2_Passive;
                    break;
                case 14:
                case 15:
                    result = Resources.Resources.Str_IO_Modbus;
                    break;
            }
            return result;
        }
        /// <summary>
        /// Codes 0 to 20 map to unknown, active AO2, passive or active PO2/SO2, or active or
        /// passive AI. The mapping matches GetAXG1AIO8Switch2TerminalMessage. For example, code 14
        /// gives active AI here, while GetAXG4AIO3TerminalMessage gives Modbus for the same code.
        /// </summary>
        private string GetAXG4AIO4TerminalMessage(int ioType)
        {
            string result = string.Empty;
            switch (ioType)
            {
                case 0:
                case 1:
                case 16:
                case 18:
                case 20:
                    result = Resources.Resources.Str_IO_UnKonwn;
                    break;
                case 2:
                case 3:
                    result = Resources.Resources.Str_IO_AO2_Active;
                    break;
                case 4:
                case 5:
                case 17:
                case 19:
                    result = Resources.Resources.Str_IO_PO2_SO2_Passive;
                    break;
                case 6:
                case 7:
                    result = Resources.Resources.Str_IO_PO2_SO2_Active;
                    break;
                case 8:
                case 9:
                case 10:
                case 14:
                    result = Resources.Resources.Str_IO_AI_Active;
                    break;
                case 11:
                case 12:
                case 13:
                case 15:
                    result = Resources.Resources.Str_IO_AI_Passive;
                    break;
            }
            return result;
        }
        /// <summary>
        /// Same mapping as GetAXG4AIO1TerminalMessage: 0 to 13 give active AO1, 14 and 15 give N/A,
        /// 16 to 20 give passive AO1, and any other code gives an empty string.
        /// </summary>
        private string GetAXG1AIO1TerminalMessage(int ioType)
        {
            string result = string.Empty;
            switch (ioType)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                    result = Resources.Resources.Str_IO_AO1_Active;
                    break;
                case 14:
                case 15:
                    result = Resources.Resources.Str_IO_NA;
                    break;
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                    result = Resources.Resources.Str_IO_AO1_Passive;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Same mapping as GetAXG4AIO2TerminalMessage: 14 and 15 give Modbus, the rest of 0 to 20
        /// give passive PO1/SO1, and codes outside the range give an empty string.
        /// </summary>
        private string GetAXG1AIO2TerminalMessage(int ioType)
        {
            string result = string.Empty;
            switch (ioType)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                    result = Resources.Resources.Str_IO_PO1_SO1_Passive;
                    break;
                case 14:
                case 15:
                    result = Resources.Resources.Str_IO_Modbus;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Ignores ioType and always returns the ALM/GPIO text. The parameter only keeps the
        /// signature in line with the other terminal helpers.
        /// </summary>
        private string GetAXG1AIO3TerminalMessage(int ioType)
        {
            string result = string.Empty;
            result = Resources.Resources.Str_IO_ALM_GPIO ;
            return result;
        }
        /// <summary>
        /// Ignores ioType and always returns the SO11 GPIO text.
        /// </summary>
        private string GetAXG1AIO4TerminalMessage(int ioType)
        {
            string result = string.Empty;

            result = Resources.Resources.Str_IO_SO11_GPIO;
            return result;
        }
        /// <summary>
        /// Ignores ioType and always returns the SO12 GPIO text.
        /// </summary>
        private string GetAXG1AIO5TerminalMessage(int ioType)
        {
            string result = string.Empty;
            result =  Resources.Resources.Str_IO_SO12_GPIO;
            return result;
        }
        /// <summary>
        /// Ignores ioType and always returns the SI11 GPIO text.
        /// </summary>
        private string GetAXG1AIO6TerminalMessage(int ioType)
        {
            string result = string.Empty;
            result = Resources.Resources.Str_IO_SI11_GPIO ;
            return result;
        }

        /// <summary>
        /// Ignores ioType and always returns the SI12 GPIO text.
        /// </summary>
        private string GetAXG1AIO7TerminalMessage(int ioType)
        {
            string result = string.Empty;
            result = Resources.Resources.Str_IO_SI12_GPIO;
            return result;
        }
        /// <summary>
        /// Used for IO8 when "IO8 Switch" is 1. For example, code 9 gives passive PO2/SO2 and code
        /// 14 gives Modbus. Codes outside 0 to 20 return an empty string.
        /// </summary>
        private string GetAXG1AIO8Switch1TerminalMessage(int ioType)
        {
            string result = string.Empty;
            switch (ioType)
            {
                case 0:
                case 1:
                case 20:
                    result = Resources.Resources.Str_IO_UnKonwn;
                    break;
                case 2:
                case 9:
                case 12:
                    result = Resources.Resources.Str_IO_PO2_SO2_Passive;
                    break;
                case 3:
                case 5:
                case 6:
                case 7:
                case 10:
                case 13:
                    result = Resources.Resources.Str_IO_SI3_VFree;
                    break;
                case 4:
                    result = Resources.Resources.Str_IO_SO3_Passive;
                    break;
                case 8:
                case 11:
                case 16:
                case 17:
                case 18:
                case 19:
                    result = Resources.Resources.Str_IO_AO2_Passive;
                    break;
                case 14:
                case 15:
                    result = Resources.Resources.Str_IO_Modbus;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Used for IO8 when "IO8 Switch" is 2. For example, code 3 gives active AO2 and code 15
        /// gives passive AI. Codes outside 0 to 20 return an empty string.
        /// </summary>
        private string GetAXG1AIO8Switch2TerminalMessage(int ioType)
        {
            string result = string.Empty;
            switch (ioType)
            {
                case 0:
                case 1:
                case 16:
                case 18:
                case 20:
                    result = Resources.Resources.Str_IO_UnKonwn;
                    break;
                case 2:
                case 3:
                    result = Resources.Resources.Str_IO_AO2_Active;
                    break;
                case 4:
                case 5:
                case 17:
                case 19:
                    result = Resources.Resources.Str_IO_PO2_SO2_Passive;
                    break;
                case 6:
                case 7:
                    result = Resources.Resources.Str_IO_PO2_SO2_Active;
                    break;
                case 8:
                case 9:
                case 10:
                case 14:
                    result = Resources.Resources.Str_IO_AI_Active;
                    break;
                case 11:
                case 12:
                case 13:
                case 15:
                    result = Resources.Resources.Str_IO_AI_Passive;
                    break;
            }
            return result;
        }
        #endregion

    }
}
