/*
 * Defines the requests and response handling for the second loop test as four commands, registered
 * under the read and write keys for test value and test mode. Reading the test mode (136) stores
 * four response bytes in CurrentTestMode. Writing it (178) sends that value back with one target
 * bit set or cleared, so a mode read must succeed before a mode write. Value reads and writes use
 * fixed two-byte prefixes, and the validity checks decode codes through the pre-read map of the
 * data model passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welbetor.Dtm.QualeNor.LoopTestGeneric;

namespace Welbetor.Dtm.QualeNor._371a01
{
    /// <summary>
    /// LoopTest2CommunicationDataModel371a01
    /// </summary>
    public class LoopTest2CommunicationDataModel371a01 : LoopTestCommunicationDataModel371a01
    {

        /// <summary>
        /// LoopTest2CommunicationDataModel371a01
        /// </summary>
        public LoopTest2CommunicationDataModel371a01(LoopTestDataModel dataModel) : base(dataModel)
        {
            // 2048 is the single bit 0x800. cmd178 ORs it in or masks it out, so 0x0001 becomes
            // 0x0801 when set, and 0x0801 becomes 0x0001 when cleared.
            this._targetTestModeBit = 2048;
        }

        /// <summary>
        /// IsValidCondition
        /// </summary>
        /// <param name="responseData">responseData</param>
        /// <returns>boolean</returns>
        public override bool IsValidCondition(Dictionary<string, byte[]> responseData)
        {
            // The code comes from the variable_code entry of the pre-read map, which
            // LoopTest2DataModel maps to AO2_select.
            int variableCode = ParseVariableCode(responseData);
            if (variableCode == 0) return false; // None
            return true;
        }
        /// <summary>
        /// InitValue
        /// </summary>
        /// <returns>float</returns>
        public override float InitValue
        {
            // Overrides the 0.0 returned by the base class.
            get
            {
                return 4.0f;
            }
        }

        /// <summary>
        /// IsPreviousTestModeState
        /// </summary>
        /// <returns>boolean</returns>
        public override bool IsPreviousTestModeState()
        {
            // Covers the time before the first cmd136 response, when no mode bytes exist yet.
            if (this.PreviousTestMode == null) return false;
            return this.CheckTestModeBit(this.PreviousTestMode);
        }
        /// <summary>
        /// IsCurrentTestModeState
        /// </summary>
        /// <returns>boolean</returns>
        public override bool IsCurrentTestModeState()
        {
            if (this.CurrentTestMode == null) return false;
            return this.CheckTestModeBit(this.CurrentTestMode);
        }

        /// <summary>
        /// CreateCommunicationDataDict
        /// </summary>
        protected override void CreateCommunicationDataDict()
        {
            #region Read Test Mode
            // The request is just the two fixed bytes. This read must run before cmd178 builds its
            // request, because that request needs CurrentTestMode.
            LoopTestCommunicationData cmd136 = new LoopTestCommunicationData("", 136, 0, 2);
            cmd136.Data = new byte[] { 0x33, 0x2F };
            cmd136.CheckResponseData = (resp) =>
            {
                if (resp == null) return false;
                // Keeps response bytes 4 to 7. cmd178 turns them into an int with
                // BitConverter.ToInt32, which needs four bytes, so the response has to be at least
                // eight bytes long.
                this.CurrentTestMode = resp.Skip(4).Take(4).ToArray();
                // Only the first read sets PreviousTestMode, so it keeps the state from before any
                // write. Both names share one array at first, but cmd178 and later reads assign new
                // arrays and leave PreviousTestMode untouched.
                if (this.PreviousTestMode == null)
                    this.PreviousTestMode = this.CurrentTestMode;
                return true;
            };

            LoopTestCommunicationData cmd178 = new LoopTestCommunicationData("", 178, 0, 6);
            cmd178.CreateRequestData = (data) =>
            {
                // ToInt32 here and GetBytes below both use the platform byte order, so the four
                // bytes come back unchanged except for the target bit.
                int currentTestMode = BitConverter.ToInt32(this.CurrentTestMode, 0);
                // Data is rebuilt on every call, so repeated requests never stack prefixes. With
                // the four mode bytes added it ends up six bytes long, the last constructor
                // argument above.
                cmd178.Data = new byte[] {0x33, 0x2F};
                if (this.CheckTestMode(data))
                    currentTestMode = currentTestMode | _targetTestModeBit;
                else
                    currentTestMode = currentTestMode & ~_targetTestModeBit;

                // Updating CurrentTestMode here makes IsCurrentTestModeState report the written
                // bit without a further read.
                this.CurrentTestMode = BitConverter.GetBytes(currentTestMode);
                cmd178.Data = cmd178.Data.Concat(this.CurrentTestMode).ToArray();
            };

            LoopTestCommunicationData cmd140 = new LoopTestCommunicationData("", 140, 0, 2);
            cmd140.CreateRequestData = (data) =>
            {
                cmd140.Data = new byte[] {0x33, 0x97};
            };

            LoopTestCommunicationData cmd182 = new LoopTestCommunicationData("", 182, 0, 6);
            cmd182.CreateRequestData = (data) =>
            {
                cmd182.Data = new byte[] { 0x33, 0x97 };
                // The value bytes follow the two-byte prefix. The length of six given to the
                // constructor above matches a four-byte value.
                cmd182.Data = cmd182.Data.Concat(data).ToArray();
            };

            // Dictionary.Add throws on a repeated key, so each of these four keys can be
            // registered only once per dictionary.
            this._communicationDataDict.Add(LoopTestCommunicationDataModel.KeyReadTestValue, cmd140);
            this._communicationDataDict.Add(LoopTestCommunicationDataModel.KeyWriteTestValue, cmd182);
            this._communicationDataDict.Add(LoopTestCommunicationDataModel.KeyReadTestMode, cmd136);
            this._communicationDataDict.Add(LoopTestCommunicationDataModel.KeyWriteTestMode, cmd178);
            #endregion
        }
        /// <summary>
        /// VALID_AI_ENUM
        /// </summary>
        /// <param name="responseData">responseData</param>
        /// <returns>boolean</returns>
        protected bool VALID_AI_ENUM(Dictionary<string, byte[]> responseData)
        {
            int io_type_ai = ParseEnumValue("io_type_ai", this._loopTestDataModel.PreReadVariable, responseData);
            return !(io_type_ai == 0); // None
        }
        /// <summary>
        /// VALID_AO2_ENUM
        /// </summary>
        /// <param name="responseData">responseData</param>
        /// <returns>boolean</returns>
        protected bool VALID_AO2_ENUM(Dictionary<string, byte[]> responseData)
        {
            int io_type_ao2 = ParseEnumValue("io_type_ao2", this._loopTestDataModel.PreReadVariable, responseData);
            return !(io_type_ao2 == 0); // None
        }

    }
}
