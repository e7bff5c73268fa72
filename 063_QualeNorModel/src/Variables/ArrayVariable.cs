/*
 * Composite variable whose data is the ordered list of element variables. Reads split the response
 * among the elements, and writes join their requests. It has no scalar value or display text of
 * its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QualeNor.Model.Variables
{
    public class ArrayVariable : Variable
    {
        public List<Variable> ArrayVariables
        {
            get { return arrayVariables; }
            set { arrayVariables = value; }
        }
        /// <summary>
        /// Always null; the data lives in the element variables.
        /// </summary>
        public override object Value
        {
            get { return null; }
        }
        private List<Variable> arrayVariables = new List<Variable>();

        /// <summary>
        /// Splits the response in order by each element's BytesSize; a response shorter than the
        /// total throws from Array.Copy. Returns false if any element fails to parse.
        /// </summary>
        public override bool OnReadResponse(byte[] response)
        {
            int idx = 0;
            bool ok = true;
            int count = ArrayVariables.Count();
            for (int i = 0; i < count; i++)
            {
                Variable v = ArrayVariables[i];
                byte[] arrBytes = new byte[v.BytesSize];
                Array.Copy(response, idx, arrBytes, 0, v.BytesSize);
                // A failed element does not stop the loop, so later elements are still parsed and
                // idx still advances by the failed element's size.
                if (!v.OnReadResponse(arrBytes))
                    ok = false;
                idx += v.BytesSize;
            }
            return ok;
        }

        protected override bool ConvertToLocalValue(byte[] byteArray)
        {
            return true;
        }

        /// <summary>
        /// Element requests are joined in list order, the same order OnReadResponse uses to split a
        /// response; a null list gives an empty array.
        /// </summary>
        public override byte[] CreateWriteRequest()
        {
            List<byte> buffer = new List<byte>();
            if (ArrayVariables != null)
                foreach (Variable v in ArrayVariables)
                {
                    buffer.AddRange(v.CreateWriteRequest());
                }
            return buffer.ToArray();
        }

        protected override string ConvertToDisplayValue()
        {
            return String.Empty;
        }

        /// <summary>
        /// Text input is not supported, so assigning DisplayValue on an array variable throws from
        /// OnDisplayValueModified.
        /// </summary>
        protected override bool ConvertToLocalValue(string value)
        {
            throw new NotSupportedException();
        }
    }
}
