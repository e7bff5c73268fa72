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
    /// Parse half of the device information request handler.
    /// </summary>
    public partial class HartDeviceInformationRequestHandler
    {
        /// <summary>
        /// Turns the read strings into the information groups: group key, then parameter name to
        /// its text, in the order of the request. The tag is packed ASCII; the other items are
        /// plain ASCII with their trailing zeros and blanks cut. A group missing from the replies
        /// is left out.
        /// </summary>
        /// <param name="resps">The response list</param>
        /// <param name="reqItemCollection">Parameter names by group key</param>
        /// <param name="isIntegral">Whether Integral remote type or not; the groups already hold
        /// only the items of that type</param>
        /// <returns>Device information by group</returns>
        private Dictionary<string, Dictionary<string, string>> ParserDeviceInformation(List<ReadParameterResponseInfo> resps, Dictionary<string, List<string>> reqItemCollection, bool isIntegral)
        {
            Dictionary<string, DataValue> values = ResponseParser.ValuesById(resps);

            var infos = new Dictionary<string, Dictionary<string, string>>();
            foreach (KeyValuePair<string, List<string>> kvp in reqItemCollection)
            {
                var items = new Dictionary<string, string>();
                foreach (string name in kvp.Value.Where(n => values.ContainsKey(n) && values[n] != null))
                {
                    var text = (DataValueConverter.ConvertToDataValue(values[name], Datatype.ASCIIString, Int32.MaxValue, name == "Tag") as StringValue).Value;
                    text = text.TrimEnd('\0', ' ');
                    this.ParameterValueLog(name, text);
                    items.Add(name, text);
                }

                if (items.Count > 0)
                {
                    infos.Add(kvp.Key, items);
                }
            }

            return infos;
        }
    }
}
