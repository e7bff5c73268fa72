/*
 * Drives the loop test for the second analog output through four device commands. It reads and
 * writes the test value, and it reads and writes a four-byte test mode word whose bit 0x00000800
 * is the one toggled. A test mode read stores the word in CurrentTestMode and, on the first read
 * only, also in PreviousTestMode. A test mode write sets or clears the target bit in that stored
 * word before sending it.
 */
using System;
using System.Collections.Generic;
using Welbetor.Dtm.QualeNor.LoopTestGeneric;
using Welbetor.Dtm.QualeNor._371b03;
using System.Linq;

namespace Welbetor.Dtm.QualeNor._371b03
{
    public class LoopTest2CommunicationDataModel371b03 : LoopTestCommunicationDataModel371b03
    {
        public LoopTest2CommunicationDataModel371b03(LoopTestDataModel dataModel)
            :base(dataModel)
        {
            // 0x00000800 is bit 11, the bit that the write test mode request sets or clears.
            _targetTestModeBit = 0x00000800;
        }

        /// <summary>
        /// A parsed code of 0 gives false, and any other code, such as 3, gives true.
        /// </summary>
        public override bool IsValidCondition(Dictionary<string, byte[]> responseData)
        {
            int variableCode = ParseVariableCode(responseData);
            if (variableCode == 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Overrides the base model's 0f, so the second output starts at 4.
        /// </summary>
        public override float InitValue
        {
            get { return 4f; }
        }

        /// <summary>
        /// PreviousTestMode stays null until the first test mode response arrives, so the result is
        /// false before then.
        /// </summary>
        public override bool IsPreviousTestModeState()
        {
            if (PreviousTestMode == null)
                return false;
            else
                return CheckTestModeBit(PreviousTestMode);
        }

        public override bool IsCurrentTestModeState()
        {
            if (CurrentTestMode == null)
                return false;
            else
                return CheckTestModeBit(CurrentTestMode);
        }

        protected override void CreateCommunicationDataDict()
        {
            // 0x0088 is 136. The request body is two fixed bytes set once here, since this command
            // has no CreateRequestData.
            LoopTestCommunicationData cmd136 = new LoopTestCommunicationData("", 0x0088, 0, 2);
            cmd136.Data = new byte[2];
            cmd136.Data[0] = 0x33;
            cmd136.Data[1] = 0x2F;
            cmd136.CheckResponseData = (byte[] resp) =>
            {
                if (resp == null)
                    return false;
                // Takes the four bytes at offsets 4 to 7 of the response. PreviousTestMode is set
                // only on the first read, so it keeps the state from before any write.
                CurrentTestMode = resp.Skip(4).Take(4).ToArray();
                if (PreviousTestMode == null)
                    PreviousTestMode = CurrentTestMode;
                return true;
            };

            LoopTestCommunicationData cmd178 = new LoopTestCommunicationData("", 0x00B2, 0, 6);
            cmd178.CreateRequestData = (byte[] data) =>
            {
                // Relies on CurrentTestMode having been filled by an earlier test mode read, and
                // decodes it in the platform's byte order.
                Int32 value = BitConverter.ToInt32(CurrentTestMode, 0);
                cmd178.Data = new byte[2]; cmd178.Data[0] = 0x33; cmd178.Data[1] = 0x2F;
                // For example, a current word of 0x00000001 becomes 0x00000801 when CheckTestMode
                // is true, and stays 0x00000001 when it is false.
                if (CheckTestMode(data))
                    value |= _targetTestModeBit;
                else
                    value &= ~_targetTestModeBit;
                // Storing the new word here makes IsCurrentTestModeState report the requested bit.
                // The body is the 2 fixed bytes plus 4 word bytes, which matches the 6 passed to
                // the constructor.
                CurrentTestMode = BitConverter.GetBytes(value);
                cmd178.Data = cmd178.Data.Concat(CurrentTestMode).ToArray();
            };

            LoopTestCommunicationData cmd140 = new LoopTestCommunicationData("", 0x008C, 0, 2);
            cmd140.CreateRequestData = (byte[] data) =>
            {
                // Data is rebuilt on every call, so repeated requests never accumulate bytes.
                cmd140.Data = new byte[2]; cmd140.Data[0] = 0x33; cmd140.Data[1] = 0x97;
            };

            LoopTestCommunicationData cmd182 = new LoopTestCommunicationData("", 0x00B6, 0, 6);
            cmd182.CreateRequestData = (byte[] data) =>
            {
                cmd182.Data = new byte[2]; cmd182.Data[0] = 0x33; cmd182.Data[1] = 0x97;
                // The body is the two fixed bytes followed by whatever bytes the caller passes in.
                cmd182.Data = cmd182.Data.Concat(data).ToArray();
            };

            _communicationDataDict.Add(LoopTestCommunicationDataModel.KeyReadTestValue, cmd140);
            _communicationDataDict.Add(LoopTestCommunicationDataModel.KeyWriteTestValue, cmd182);
            _communicationDataDict.Add(LoopTestCommunicationDataModel.KeyReadTestMode, cmd136);
            _communicationDataDict.Add(LoopTestCommunicationDataModel.KeyWriteTestMode, cmd178);
        }

        protected bool VALID_AI_ENUM(Dictionary<string, byte[]> responseData)
        {
            // True for any non-zero parsed enum; this follows the same pattern as the
            // VALID_AO1_ENUM check in the base class.
            return ParseEnumValue("io_type_ai", _loopTestDataModel.PreReadVariable, responseData) != 0;
        }

        protected bool VALID_AO2_ENUM(Dictionary<string, byte[]> responseData)
        {
            return ParseEnumValue("io_type_ao2", _loopTestDataModel.PreReadVariable, responseData) != 0;
        }
    }
}
