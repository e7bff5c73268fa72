/*
 * Base communication model for this device's loop test. It reads the selected variable code and
 * model-dependent enum checks from pre-read responses through the data model's PreReadVariable
 * table.
 */
using System.Collections.Generic;
using Welbetor.Dtm.QualeNor.LoopTestGeneric;

namespace Welbetor.Dtm.QualeNor._371c02
{
    public class LoopTestCommunicationDataModel371c02 : LoopTestCommunicationDataModel
    {
        protected LoopTestDataModel _loopTestDataModel;

        public LoopTestCommunicationDataModel371c02(LoopTestDataModel dataModel)
        {
            _loopTestDataModel = dataModel;
            NeedSelectVariable = true;
        }

        public override float InitValue
        {
            get { return 0f; }
        }

        public override bool GetVariableCode(Dictionary<string, byte[]> responseData, ref int variableCode)
        {
            // This always reports success, and a code of 0 is still returned through variableCode.
            variableCode = ParseVariableCode(responseData);
            return true;
        }

        protected int ParseVariableCode(Dictionary<string, byte[]> responseData)
        {
            // The variable_code key maps to PV_flow_select in LoopTestDataModel and to AO2_select
            // in LoopTest2DataModel.
            return ParseEnumValue("variable_code", _loopTestDataModel.PreReadVariable, responseData);
        }


        protected bool VALID_AO1_ENUM(Dictionary<string, byte[]> responseData)
        {
            int resp = ParseEnumValue("io_type_ao1", _loopTestDataModel.PreReadVariable, responseData);
            return resp != 0 ;
        }

        /// <summary>
        ///  第一出力 Model code 尻拭い
        /// </summary>
        /// <param name="responseData"></param>
        /// <returns></returns>
        protected bool VALID_AXG1A_4A_NOT_CA_ENUM(Dictionary<string, byte[]> responseData)
        {
            //  model code 400A かつ modbus以外のセンサ
            int resp_select_model_code = ParseEnumValue("select_ms_code", _loopTestDataModel.PreReadVariable, responseData);
            int resp_sensor_type      = ParseEnumValue("sensor_type"    , _loopTestDataModel.PreReadVariable, responseData);
            // The result is true only when select_ms_code is 0 and sensor_type is anything other
            // than 1.
            return (resp_select_model_code == 0 && resp_sensor_type != 1);
        }
    }
}
