/*
 * Specializes the generic loop-test communication model so the variable code is read from the
 * response's "variable_code" entry, checked against the pre-read variable of the data model given
 * at construction.
 */
using System.Collections.Generic;
using Welbetor.Dtm.QualeNor.LoopTestGeneric;

namespace Welbetor.Dtm.QualeNor._371101
{
    public class LoopTestCommunicationDataModel371101 : LoopTestCommunicationDataModel
    {

        protected LoopTestDataModel _loopTestDataModel;
        public LoopTestCommunicationDataModel371101(LoopTestDataModel dataModel)
        {
            this._loopTestDataModel = dataModel;
            NeedSelectVariable = true;
        }
        /// <summary>
        /// Always returns true, so callers get no failure signal here; the result reaches them only
        /// through the ref parameter.
        /// </summary>
        public override bool GetVariableCode(Dictionary<string, byte[]> responseData, ref int variableCode)
        {
            variableCode = ParseVariableCode(responseData);
            return true;
        }

        protected int ParseVariableCode(Dictionary<string, byte[]> responseData)
        {
            return ParseEnumValue("variable_code", this._loopTestDataModel.PreReadVariable, responseData);
        }
    }
}
