/*
 * Base communication model for this device's loop tests. It keeps the owning data model so enum
 * values can be parsed from responses by key, looked up through that model's PreReadVariable map.
 * It also sets NeedSelectVariable.
 */
using System.Collections.Generic;
using Welbetor.Dtm.QualeNor.LoopTestGeneric;

namespace Welbetor.Dtm.QualeNor._371b03
{
    public class LoopTestCommunicationDataModel371b03 : LoopTestCommunicationDataModel
    {
        protected LoopTestDataModel _loopTestDataModel;
        public LoopTestCommunicationDataModel371b03(LoopTestDataModel dataModel)
        {
            _loopTestDataModel = dataModel;
            NeedSelectVariable = true;
        }

        public override float InitValue
        {
            get { return 0f; }
        }

        /// <summary>
        /// Always returns true; the code comes from ParseVariableCode.
        /// </summary>
        public override bool GetVariableCode(Dictionary<string, byte[]> responseData, ref int variableCode)
        {
            variableCode = ParseVariableCode(responseData);
            return true;
        }

        /// <summary>
        /// The "variable_code" key maps to PV_flow_select in LoopTestDataModel and to AO2_select in
        /// LoopTest2DataModel.
        /// </summary>
        protected int ParseVariableCode(Dictionary<string, byte[]> responseData)
        {
            return ParseEnumValue("variable_code", _loopTestDataModel.PreReadVariable, responseData);
        }

        protected bool VALID_AO1_ENUM(Dictionary<string, byte[]> responseData)
        {
            return ParseEnumValue("io_type_ao1", _loopTestDataModel.PreReadVariable, responseData) != 0;
        }

        /// <summary>
        /// True only when select_ms_code is 0 and sensor_type is not 1: (0, 2) gives true, while
        /// (0, 1) and (1, 2) give false.
        /// </summary>
        protected bool VALID_AXG1A_4A_NOT_CA_ENUM(Dictionary<string, byte[]> responseData)
        {
            int select_ms_code  = ParseEnumValue("select_ms_code", _loopTestDataModel.PreReadVariable, responseData);
            int sensor_type     = ParseEnumValue("sensor_type", _loopTestDataModel.PreReadVariable, responseData);
            return (select_ms_code == 0 && sensor_type != 1);
        }
    }
}
