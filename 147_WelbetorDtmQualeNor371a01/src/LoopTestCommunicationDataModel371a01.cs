/*
 * Supplies this device's loop test communication logic on top of the generic base. It keeps the
 * data model it was built with and decodes enum values from response data by key, through that
 * model's pre-read variable map. The derived AO2 model reuses ParseVariableCode and these helpers.
 */
using System.Collections.Generic;
using Welbetor.Dtm.QualeNor.LoopTestGeneric;

namespace Welbetor.Dtm.QualeNor._371a01
{
    /// <summary>
    /// LoopTestCommunicationDataModel371a01
    /// </summary>
    public class LoopTestCommunicationDataModel371a01 : LoopTestCommunicationDataModel
    {

        protected LoopTestDataModel _loopTestDataModel;

        /// <summary>
        /// LoopTestCommunicationDataModel371a01
        /// </summary>
        public LoopTestCommunicationDataModel371a01(LoopTestDataModel dataModel)
        {
            // Stores the model itself, and PreReadVariable is read again on each parse, so a map
            // replaced later through its setter is used from then on.
            this._loopTestDataModel = dataModel;
        }

        /// <summary>
        /// InitValue
        /// </summary>
        /// <returns>float</returns>
        public override float InitValue
        {
            get
            {
                return 0.0f;
            }
        }

        /// <summary>
        /// GetVariableCode
        /// </summary>
        /// <param name="responseData">responseData</param>
        /// <param name="variableCode">variableCode</param>
        /// <returns>boolean</returns>
        public override bool GetVariableCode(Dictionary<string, byte[]> responseData, ref int variableCode)
        {
            // Returns true whatever code was decoded, including 0.
            variableCode = ParseVariableCode(responseData);
            return true;
        }
        /// <summary>
        /// ParseVariableCode
        /// </summary>
        /// <param name="responseData">responseData</param>
        /// <returns>variableCode</returns>
        protected int ParseVariableCode(Dictionary<string, byte[]> responseData)
        {
            // The same key serves both tests: LoopTestDataModel maps variable_code to
            // PV_flow_select, and LoopTest2DataModel maps it to AO2_select.
            return ParseEnumValue("variable_code", this._loopTestDataModel.PreReadVariable, responseData);
        }
        /// <summary>
        /// VALID_AO1_ENUM
        /// </summary>
        /// <param name="responseData">responseData</param>
        /// <returns>boolean</returns>
        protected bool VALID_AO1_ENUM(Dictionary<string, byte[]> responseData)
        {
            int io_type_ao1 = ParseEnumValue("io_type_ao1", this._loopTestDataModel.PreReadVariable, responseData);
            return !(io_type_ao1 == 0); // None
        }
        /// <summary>
        /// VALID_AXG1A_4A_NOT_CA_ENUM
        /// </summary>
        /// <param name="responseData">responseData</param>
        /// <returns>boolean</returns>
        protected bool VALID_AXG1A_4A_NOT_CA_ENUM(Dictionary<string, byte[]> responseData)
        {
            int select_ms_code = ParseEnumValue("select_ms_code", this._loopTestDataModel.PreReadVariable, responseData);
            int sensor_type = ParseEnumValue("sensor_type", this._loopTestDataModel.PreReadVariable, responseData);
            // Both parts must hold, so the code pair (0, 2) gives true, while (0, 1) and (1, 0)
            // give false.
            return (select_ms_code == 0) && (sensor_type != 1); // AXG1A or AXG4A, NOT CA
        }
    }
}
