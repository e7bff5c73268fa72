/*
 * Reads one device parameter into a 100-byte buffer and hands out its bytes to ArrayVariables in
 * list order. The block tag and parameter name come from the first variable only, and the
 * sub-parameter name is empty. A negative return from the read throws VariableCommException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QualeNor.Model.Variables;
using QualeNor.Service.Operations;

namespace QualeNor.Service.EJX910.Model.Operations
{
    public class ReadArrayOperation : IOperation
    {
        public List<Variable> ArrayVariables
        {
            get { return arrayVariables; }
            set { this.arrayVariables = value;}
        }
        /// <summary>
        /// An empty ArrayVariables list makes First() throw InvalidOperationException before any
        /// read happens.
        /// </summary>
        public bool  Excute()
        {
            byte[] paraBytes = new byte[100];
            short[] bytesSize = new short[1];
            // The requested size is set to 100, the same length as the buffer.
            bytesSize[0] = 100;
            int retVal = CommInterface.CommExReadFF(ArrayVariables.First().BlockTag, ArrayVariables.First().ParameterName,
                "", ref paraBytes, ref bytesSize);
            if (retVal < 0)
            {
                throw new VariableCommException(string.Format(Resource.Strings.Error_FailedToReadParameter,
                    Variable.FormatParamSymbol(ArrayVariables.First().BlockTag, ArrayVariables.First().ParameterName, "")));
            }
            return ConvertBytesToValue(paraBytes);
        }

        /// <summary>
        /// With sizes 4 and 2, the first variable gets bytes 0 to 3 and the second gets bytes 4 and
        /// 5. The method returns true whenever it reaches the end.
        /// </summary>
        public virtual bool ConvertBytesToValue(byte[] byteArray)
        {
            int defaultReadResponse = 0;
            int count = ArrayVariables.Count();
            for (int i = 0; i < count; i++)
            {
                Variable vari = ArrayVariables[i];
                byte[] bytes = new byte[vari.BytesSize];
                // The source offset advances past each variable, so each one copies its own
                // slice of the buffer. A total size above 100 throws from Array.Copy.
                Array.Copy(byteArray, defaultReadResponse, bytes, 0, vari.BytesSize);
                defaultReadResponse += vari.BytesSize;
                // Each variable receives only its own copied slice.
                vari.OnReadResponse(bytes);
            }
            return true;
        }
        private List<Variable> arrayVariables = new List<Variable>();
    }
}
