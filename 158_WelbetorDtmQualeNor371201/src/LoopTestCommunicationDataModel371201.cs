/*
 * Wraps a LoopTestDataModel and sets NeedSelectVariable to true when constructed. It turns a
 * response dictionary into an integer variable code by passing the key "variable_code" and the
 * model's PreReadVariable to the inherited ParseEnumValue.
 */
using System.Collections.Generic;
using Welbetor.Dtm.QualeNor.LoopTestGeneric;

namespace Welbetor.Dtm.QualeNor._371201
{
    public class LoopTestCommunicationDataModel371201 : LoopTestCommunicationDataModel
    {
        protected LoopTestDataModel _loopTestDataModel;
		
		public LoopTestCommunicationDataModel371201(LoopTestDataModel dataModel)
        {
            _loopTestDataModel = dataModel;
            NeedSelectVariable = true;
        }
		
        /// <summary>
        /// Always returns true; the parsed code is passed back only through variableCode.
        /// </summary>
        public override bool GetVariableCode(Dictionary<string, byte[]> responseData, ref int variableCode)
        {
            variableCode = ParseVariableCode(responseData);
            return true;
        }

        #region private method

        protected int ParseVariableCode(Dictionary<string, byte[]> responseData)
        {
            return ParseEnumValue("variable_code", _loopTestDataModel.PreReadVariable, responseData);
        }
        #endregion
    }
}
