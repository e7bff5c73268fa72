/*
 * Reads parameters named in ParameterDefine through an IFunctionAdaptor and decodes them with a
 * Parser chosen by the caller.
 */
using System.Linq;
using QualeNor.Common.WN100.DataAccess.Parsers;
using QualeNor.Common.WN100.Models;
using QualeNor.WN100.Interface;

namespace QualeNor.Common.WN100.DataAccess
{
    public class WN100QualeNorCommunication
    {
        private IFunctionAdaptor functionAdaptor { get; set; }

        public WN100QualeNorCommunication(IFunctionAdaptor functionAdaptor)
        {
            this.functionAdaptor = functionAdaptor;
        }

        public bool GetOnlineState()
        {
            return functionAdaptor.IsConnected();
        }

        public bool ReadParameter<outT>(Parser<outT> parser, string id, out outT outVal)
        {
            byte[] ucParam = new byte[255];
            System.Int16[] length = new System.Int16[255];
            // An id missing from ParameterDic throws KeyNotFoundException.
            Parameter parameter = ParameterDefine.ParameterDic[id];
            for (int i = 0; i < parameter.DataLength; i++)
            {
                // Each of the first DataLength entries gets DataLength; for measurementPeriod that
                // is two entries of 2.
                length[i] = (byte)(parameter.DataLength);
            }
            // A return of 0 is success; only the first DataLength bytes of the 255-byte buffer are
            // parsed.
            if (functionAdaptor.ReadParameter(parameter.Index, parameter.SubIndex, ref ucParam, ref length) == 0)
            {
                outVal = parser.Parse(ucParam.Take(parameter.DataLength).ToArray());
                return true;
            }
            // The parsers shown return null here.
            outVal = parser.Parse(null);
            return false;
        }
    }
}
