using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.MessageHandlers
{
    /// <summary>
    /// Parse half of the read signal strength data request handler.
    /// </summary>
    public partial class HartReadSignalStrengthDataRequestHandler
    {
        /// <summary>
        /// Builds one entry per latched group, keyed by its offset 0 to 8 from the basic band, from
        /// the 2-byte amplitudes a, b, c and njls. A missing value throws; the caller catches it.
        /// </summary>
        /// <param name="values">Values by parameter name</param>
        /// <returns>Signal strength data by group offset</returns>
        private Dictionary<int, SignalStrenthData> ParserSignalData(Dictionary<string, DataValue> values)
        {
            var result = new Dictionary<int, SignalStrenthData>();
            for (int i = 0; i <= 8; i++)
            {
                string prefix = "Latch basic+" + i + " band amp ";
                result.Add(i, new SignalStrenthData
                {
                    SiganlA = (DataValueConverter.ConvertToDataValue(values[prefix + "a"], Datatype.UInt, 2) as UIntValue).Value,
                    SiganlB = (DataValueConverter.ConvertToDataValue(values[prefix + "b"], Datatype.UInt, 2) as UIntValue).Value,
                    SiganlC = (DataValueConverter.ConvertToDataValue(values[prefix + "c"], Datatype.UInt, 2) as UIntValue).Value,
                    NJLS = (DataValueConverter.ConvertToDataValue(values[prefix + "njls"], Datatype.UInt, 2) as UIntValue).Value
                });
            }

            return result;
        }
    }
}
