/*
 * Reads a variable code out of a loop test response dictionary by parsing its "variable_code"
 * entry with the data model supplied at construction.
 */
using System.Collections.Generic;
using Welbetor.Dtm.QualeNor.LoopTestGeneric;


namespace Welbetor.Dtm.QualeNor._375f01
{
    public class LoopTestCommunicationDataModel375f01 : LoopTestCommunicationDataModel
    {
        protected LoopTestDataModel _loopTestDataModel;

        public LoopTestCommunicationDataModel375f01(
            LoopTestDataModel dataModel)
        {
            _loopTestDataModel = dataModel;
            // Enabled on construction, so every instance starts out requiring a variable
            // selection.
            this.NeedSelectVariable = true;
        }

        public override bool GetVariableCode(Dictionary<string, byte[]> responseData, ref int variableCode)
        {
            variableCode = ParseVariableCode(responseData);
            // Reports success regardless of the parsed value.
            return true;
        }

        protected int ParseVariableCode(Dictionary<string, byte[]> responseData)
        {
            return ParseEnumValue("variable_code", _loopTestDataModel.PreReadVariable, responseData);
        }

    }
}
