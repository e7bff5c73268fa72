/*
 * Adapts the loop test communication to the second analog output. The read test mode command
 * stores a four-byte word from its response and keeps the first word read as the previous state.
 * The write test mode command changes one bit of the stored word and sends it back, so a read must
 * come before a write. Test values are read and written through two further commands. Validity
 * depends on the variable code in the pre-read responses.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Welbetor.Dtm.QualeNor.LoopTestGeneric;

namespace Welbetor.Dtm.QualeNor._371c02
{
    public class LoopTest2CommunicationDataModel371c02 : LoopTestCommunicationDataModel371c02
    {
        public LoopTest2CommunicationDataModel371c02(LoopTestDataModel dataModel) : base(dataModel)
        {
            // This is the only bit cmd178 sets or clears; every other bit of the stored word is
            // written back unchanged.
            _targetTestModeBit = 0x0800;
         }
        /*-----------------------------------------------------------
         * 有効条件
         -----------------------------------------------------------*/
        public override bool IsValidCondition(Dictionary<string, byte[]> responseData)
        {
            // The variable_code key maps to AO2_select in LoopTest2DataModel; a code of 0 is
            // invalid and any other value is valid.
            int function = ParseVariableCode(responseData);
            if (function == 0)
            {
                return false;
            }

            return true;
        }

        public override float InitValue
        {
            get { return 4f; }
        }

        public override bool IsPreviousTestModeState()
        {
            // Both stored words stay null until cmd136 has handled a non-null response, so before
            // that both state checks report false.
            if (PreviousTestMode == null)
            {
                return false;
            }

            return CheckTestModeBit(PreviousTestMode);
        }

        public override bool IsCurrentTestModeState()
        {
            if (CurrentTestMode == null)
            {
                return false;
            }

            return CheckTestModeBit(CurrentTestMode);
        }

        protected override void CreateCommunicationDataDict()
        {

            LoopTestCommunicationData cmd136 = new LoopTestCommunicationData("", 0x88, 0, 2);
            cmd136.Data = new byte[] { 0x33, 0x2F };
            // The handler keeps bytes 4 to 7 of the response as the current word. A response
            // shorter than 8 bytes leaves fewer than the four bytes that BitConverter.ToInt32
            // needs in cmd178.
            cmd136.CheckResponseData = delegate(byte[] resp)
            {
                if (resp == null)
                {
                    return false;
                }
                //レスポンスデータに対する対応が可変なデバイスのため、
                //bufferから動的に取り出して、コンバートするように記述した。

                CurrentTestMode = resp.Skip(4).Take(4).ToArray<byte>();
                // Only the first response sets PreviousTestMode; later reads update
                // CurrentTestMode alone.
                if (PreviousTestMode == null)
                {
                    PreviousTestMode = CurrentTestMode;
                }

                return true;
            };

            LoopTestCommunicationData cmd178 = new LoopTestCommunicationData("", 0xB2, 0, 6);
            cmd178.CreateRequestData = delegate(byte[] data)
            {
                // This needs CurrentTestMode from an earlier cmd136 response, because ToInt32
                // throws on null. Example on a little-endian machine: stored bytes 00 00 00 00
                // give 0, setting the bit gives 0x0800, and the request becomes 33 2F 00 08 00 00.
                int resp = BitConverter.ToInt32(CurrentTestMode, 0);
                // Resetting to the prefix on each build stops repeated calls from stacking bytes;
                // the prefix plus four word bytes gives the 6 passed to the constructor.
                cmd178.Data = new byte[] { 0x33, 0x2F };
                if (CheckTestMode(data))
                {
                    resp |= _targetTestModeBit;
                }
                else
                {
                    resp &= ~_targetTestModeBit;
                }

                CurrentTestMode = BitConverter.GetBytes(resp);
                cmd178.Data = cmd178.Data.Concat(CurrentTestMode).ToArray<byte>();
            };

            LoopTestCommunicationData cmd140 = new LoopTestCommunicationData("", 0x8C, 0, 2);
            cmd140.CreateRequestData = delegate(byte[] data)
            {
                cmd140.Data = new byte[] { 0x33, 0x97 };
            };

            LoopTestCommunicationData cmd182 = new LoopTestCommunicationData("", 0xB6, 0, 6);
            // The request is the prefix followed by the given data, so its length matches the 6
            // passed to the constructor only when data holds four bytes.
            cmd182.CreateRequestData = delegate(byte[] data)
            {
                cmd182.Data = new byte[] { 0x33, 0x97 };
                cmd182.Data = cmd182.Data.Concat(data).ToArray<byte>();
            };

            _communicationDataDict.Add(LoopTestCommunicationDataModel.KeyReadTestValue, cmd140);
            _communicationDataDict.Add(LoopTestCommunicationDataModel.KeyWriteTestValue, cmd182);
            _communicationDataDict.Add(LoopTestCommunicationDataModel.KeyReadTestMode, cmd136);
            _communicationDataDict.Add(LoopTestCommunicationDataModel.KeyWriteTestMode, cmd178);

        }

        protected bool VALID_AI_ENUM(Dictionary<string, byte[]> responseData)
        {
            // Any nonzero result from ParseEnumValue counts as valid.
            int resp = ParseEnumValue("io_type_ai", _loopTestDataModel.PreReadVariable, responseData);
            return resp != 0 ;
        }

        protected bool VALID_AO2_ENUM(Dictionary<string, byte[]> responseData)
        {
            int resp = ParseEnumValue("io_type_ao2", _loopTestDataModel.PreReadVariable, responseData);
            return resp != 0 ;
        }
    }
}
