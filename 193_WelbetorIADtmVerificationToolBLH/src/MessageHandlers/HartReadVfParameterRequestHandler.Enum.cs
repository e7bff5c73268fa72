using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.VerificationTool.Datatypes.Messages;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;

namespace Welbetor.IA.Dtm.VerificationTool.BL.HART.MessageHandlers
{
    public partial class HartReadVFParameterRequestHandler
    {
        /// <summary>
        /// Hands the index of an enumerated value to EnmuParameterConvertor and adds what it gives
        /// back to the response's EnumVariables, which is created on the first enumerated value.
        /// </summary>
        private void EnmuConvert(string id, DataValue value, ReadVFParameterResponseMessage response)
        {
            var enumValue = value as EnumValue;
            if (enumValue == null || enumValue.Value == null)
            {
                return;
            }

            if (response.EnumVariables == null)
            {
                response.EnumVariables = new List<EnumValueInfo>();
            }

            response.EnumVariables.Add(EnmuParameterConvertor.ConvertEnumValue(id, enumValue.Value.Index));
        }
    }
}
