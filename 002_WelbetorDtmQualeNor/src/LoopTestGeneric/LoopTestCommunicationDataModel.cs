/*
 * Keeps a table of loop-test commands keyed by the Key* strings and decodes response bytes into
 * codes and flags. The constructor creates the empty table before calling the virtual
 * CreateCommunicationDataDict, so a derived override runs ahead of the derived constructor body.
 * Callers then fetch entries with GetCommunicationData. Virtual hooks default to accepting every
 * condition and state, variable code 0 and initial value 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welbetor.Dtm.QualeNor.LoopTestGeneric
{
    public class LoopTestCommunicationDataModel
    {

        #region フィールド
        public static string KeyReadTestMode = "read_test_mode";
        public static string KeyWriteTestMode = "write_test_mode";

        public static string KeyReadTestValue = "read_test_values";
        public static string KeyWriteTestValue = "write_test_value";

        protected Dictionary<string, ILoopTestCommunicationData> _communicationDataDict;
        /// <summary>
        /// Mask applied by CheckTestModeBit; it defaults to 0x01, the lowest bit.
        /// </summary>
        protected int _targetTestModeBit;
        #endregion
        #region プロパティ
        public byte[] PreviousTestMode { get; set; }
        public byte[] CurrentTestMode { get; set; }

        public bool NeedTakeBackTestMode { get; set; }
        public bool NeedTakeBackTestValue { get; set; }
        /// <summary>
        /// Set by device models whose loop test reads a variable code (GetVariableCode) to choose
        /// the process variable shown.
        /// </summary>
        public bool NeedSelectVariable { get; set; }

        public virtual float InitValue
        {
            get
            {
                return 0;
            }
        }
        #endregion
        #region コンストラクタ
        public LoopTestCommunicationDataModel()
        {
            NeedTakeBackTestValue = true;
            NeedTakeBackTestMode = false;
            _communicationDataDict = new Dictionary<string, ILoopTestCommunicationData>();
            _targetTestModeBit = 0x01;

            CreateCommunicationDataDict();
        }
        #endregion

        public static string ConvertBytesToEnum(uint size, string display, ref byte[] bytes)
        {
            // Rounds size up to a multiple of 4 so the padded array holds a whole Int32: size 1
            // gives 4, size 5 gives 8.
            uint sizeCnt = ((size - 1) / 4 + 1) * 4;


            byte[] data = new byte[size];
            Array.Copy(bytes, 0, data, 0, size);
            // リトルエンディアンの場合、配列をリバースしておく
            if (size < 2 && BitConverter.IsLittleEndian)
            {
                Array.Reverse(data);
            }
            // 数値を変換
            Array.Resize(ref data, (int)sizeCnt);
            // Zero padding leaves the value as the copied bytes read in platform byte order; one
            // byte 0x05 on a little-endian machine pads to [05,00,00,00] and returns "5".
            string materialStatusVal = BitConverter.ToInt32(data, 0).ToString();
            return materialStatusVal;
        }
        public static int ParseEnumValue(string key, Dictionary<string, string> preReadVars, Dictionary<string, byte[]> responseData)
        {
            // Maps the key to a variable name, then to its response bytes; a missing entry in
            // either dictionary throws KeyNotFoundException, and only the first byte is decoded.
            var variableName = preReadVars[key];
            byte[] buff = responseData[variableName];
            var value = ConvertBytesToEnum(1, "", ref buff);
            int variableCode = int.Parse(value);

            return variableCode;
        }
        public virtual bool IsValidCondition(Dictionary<string, byte[]> responseData)
        {
            return true;
        }
        public virtual bool IsPreviousTestModeState()
        {
            return true;
        }
        public virtual bool IsCurrentTestModeState()
        {
            return true;
        }
        public bool GetCommunicationData(string keyName, ref ILoopTestCommunicationData commData)
        {
            bool isSuccess = false;
            ILoopTestCommunicationData matchData = null;
            isSuccess = _communicationDataDict.TryGetValue(keyName, out matchData);
            if (isSuccess)
            {
                // On a miss, commData keeps whatever the caller passed in.
                commData = matchData;
            }
            return isSuccess;
        }
        public virtual bool GetVariableCode(Dictionary<string, byte[]> responseData, ref int variableCode)
        {
            variableCode = 0;
            return true;
        }
        protected virtual void CreateCommunicationDataDict()
        {
            LoopTestCommunicationData cmdWt40 = new LoopTestCommunicationData("", 40, 0, 4);
            cmdWt40.CreateRequestData = (data) => {
                cmdWt40.Data = data;
            };

            // Add throws if the key already exists, so an override that calls this base version
            // must not add the same key.
            _communicationDataDict.Add(KeyWriteTestValue, cmdWt40);
        }
        protected bool CheckTestMode(byte[] testModeFlagData)
        {
            if (testModeFlagData == null)
            {
                return false;
            }
            // True when the first byte is nonzero.
            return BitConverter.ToBoolean(testModeFlagData, 0);
        }

        protected virtual bool CheckTestModeBit(byte[] testMode)
        {
            // Needs at least four bytes; [03,00,00,00] on a little-endian machine gives 3 & 0x01,
            // so true.
            return (BitConverter.ToInt32(testMode, 0) & _targetTestModeBit) != 0;
        }
    }
}
