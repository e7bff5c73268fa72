/*
 * Loop test communication model that switches NeedSelectVariable on and reads the selected
 * variable code from response data, using the variable_code entry of the data model's pre-read
 * table.
 */
using System;
using System.Collections.Generic;
using Welbetor.Dtm.QualeNor.LoopTestGeneric;

namespace Welbetor.Dtm.QualeNor._372101
{

    public class LoopTestCommunicationDataModel372101 : LoopTestCommunicationDataModel
    {
        #region  "Class properties"
        protected LoopTestDataModel _loopTestDataModel = null;

        #endregion //"Class properties"

        #region "Public Methods"
        public LoopTestCommunicationDataModel372101(LoopTestDataModel dataModel)
        {
            _loopTestDataModel = dataModel;

            // Overwrite base class
            NeedSelectVariable = true;

        }

        /// <summary>
        /// Always reports success; whatever ParseEnumValue returns is written to variableCode.
        /// </summary>
        public override bool GetVariableCode(Dictionary<string, Byte[]> responseData, ref int variableCode)
        {
            variableCode = ParseVariableCode(responseData);
            return true;
        }

        #endregion

        #region "Protected Method"

        protected int ParseVariableCode(Dictionary<string, Byte[]> responseData)
        {
            return LoopTestCommunicationDataModel.ParseEnumValue("variable_code", _loopTestDataModel.PreReadVariable, responseData);
        }

        #endregion //"Protected Method"

    }
}
