namespace Welbetor.Dtm.QualeNor._371301
{
    using System.Collections.Generic;
    using Welbetor.Dtm.QualeNor.LoopTestGeneric;

    /// <summary>
    /// Communication data model of the loop test for this device
    /// </summary>
    public class LoopTestCommunicationDataModel371301 : LoopTestCommunicationDataModel
    {
        /// <summary>
        /// the loop test data model
        /// </summary>
        protected LoopTestDataModel _loopTestDataModel;

        /// <summary>
        /// Constructor for LoopTestCommunicationDataModel371301
        /// </summary>
        public LoopTestCommunicationDataModel371301(LoopTestDataModel dataModel)
        {
            // The data model is passed in rather than created here because that model creates this
            // one. It is kept so that the parse methods can read its PreReadVariable names on
            // every call.
            _loopTestDataModel = dataModel;
            this.NeedSelectVariable = true;
        }

        /// <summary>
        /// Initial value
        /// </summary>
        public override float InitValue
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// retrieves the value of the variable code being under test
        /// </summary>
        /// <param name="responseData">the response data read from the device</param>
        /// <param name="variableCode">receives the variable code</param>
        /// <returns>always true</returns>
        public override bool GetVariableCode(Dictionary<string, byte[]> responseData, ref int variableCode)
        {
            // Returns true whatever value was parsed.
            variableCode = ParseVariableCode(responseData);
            return true;
        }

        /// <summary>
        /// parses the variable code from the response data
        /// </summary>
        /// <returns>the variable code</returns>
        protected int ParseVariableCode(Dictionary<string, byte[]> responseData)
        {
            // "variable_code" must match the key added in LoopTestDataModel.CreateVariableList,
            // which maps it to "primary_variable_code". Renaming either side breaks this lookup.
            return ParseEnumValue("variable_code", _loopTestDataModel.PreReadVariable, responseData);
        }

        /// <summary>
        /// TRUE if AO1 is valid
        /// </summary>
        /// <param name="responseData">the response data read from the device</param>
        /// <returns>true if the AO1 type is not zero</returns>
        protected bool VALID_AO1_ENUM(Dictionary<string, byte[]> responseData)
        {
            // Any non-zero enum value counts as valid, and only 0 is rejected.
            return ParseEnumValue("io_type_ao1", _loopTestDataModel.PreReadVariable, responseData) != 0;
        }

        /// <summary>
        /// TRUE if a 4-20mA option is selected + the sensor is not a CA
        /// </summary>
        /// <param name="responseData">the response data read from the device</param>
        /// <returns>true if the output option is selected and the sensor is not a CA</returns>
        protected bool VALID_AXG1A_4A_NOT_CA_ENUM(Dictionary<string, byte[]> responseData)
        {
            int is_OUTPUT = ParseEnumValue("select_ms_code", _loopTestDataModel.PreReadVariable, responseData);
			int sensor_type = ParseEnumValue("sensor_type", _loopTestDataModel.PreReadVariable, responseData);

			// True only when select_ms_code is 0 and sensor_type is anything but 1. For example, 0
			// with 2 gives true, and 0 with 1 gives false.
			return (is_OUTPUT == 0 && sensor_type != 1);
        }
    }
}
