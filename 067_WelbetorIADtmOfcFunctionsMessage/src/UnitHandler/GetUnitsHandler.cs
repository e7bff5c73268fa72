/*
 * Answers GetUnitsRequestMessage with the selectable units of five quantities, taken from the
 * enumerations of the read entries. Each entry is expected to be a DatatypeInfoValue, and each of
 * its enum entries becomes a UnitItem with index, label and description. One response object is
 * kept and reused, so a read that returns no entries leaves the previous UnitInfo in place. Other
 * requests go to the successor.
 */
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.OfcHandler;
using Welbetor.IA.Ofc.Datatypes.Messages;
using Welbetor.IA.Ofc.Datatypes.MessageInfos;

namespace Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.UnitHandler
{
    public class GetUnitsHandler : RequestHandler
    {
        private readonly GetUnitsResponseMessage getUnitsResponseMessage = new GetUnitsResponseMessage();

        public GetUnitsHandler(IOfcFunctionAdaptor ofcFunctionAdaptor)
            : base(ofcFunctionAdaptor)
        {
        }

        public override OfcResponseMessage ProcessDtmMessage(OfcRequestMessage requestMessage)
        {
            GetUnitsRequestMessage getUnitsRequestMessage = requestMessage as GetUnitsRequestMessage;

            if (getUnitsRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                return null;
            }

            var readRequestInfo = this.OfcFunctionAdaptor.GetReadRequestInfo(getUnitsRequestMessage.RequestId);
            List<TransactionResponseInfo> transactionResponseInfos = this.OfcFunctionAdaptor.BeginRead(readRequestInfo, null, null, null).ToList();

            // Entries are mapped by position: entry 0 supplies both pressure lists, entry 1 the
            // external temperature, entry 2 the flow rate and entry 3 the density units. A read
            // with fewer than four entries makes the indexing throw.
            if (transactionResponseInfos != null && transactionResponseInfos.Count() > 0)
            {
                List<ReadResponseInfo> readResponseInfo = transactionResponseInfos.Cast<ReadResponseInfo>().ToList();

                getUnitsResponseMessage.UnitInfo = new UnitInformation
                {
                    DifferentialPressureUnits = ExtractUnits(readResponseInfo[0].DataValue as DatatypeInfoValue),
                    StaticPressureUnits = ExtractUnits(readResponseInfo[0].DataValue as DatatypeInfoValue),
                    ExternalTemperatureUnits = ExtractUnits(readResponseInfo[1].DataValue as DatatypeInfoValue),
                    FlowRateUnits = ExtractUnits(readResponseInfo[2].DataValue as DatatypeInfoValue),
                    DensityUnits = ExtractUnits(readResponseInfo[3].DataValue as DatatypeInfoValue)
                };
            }

            return getUnitsResponseMessage;
        }

        /// <summary>
        /// Returns null, not an empty list, when the value is not a DatatypeInfoValue or has no
        /// enumerator or entries. Otherwise it returns one UnitItem per entry in enumeration order,
        /// so three entries give three items with their indexes unchanged.
        /// </summary>
        private static IEnumerable<UnitItem> ExtractUnits(DatatypeInfoValue dataTypeInfoValue)
        {
            if (dataTypeInfoValue?.Value?.Enumerator == null || dataTypeInfoValue.Value.Enumerator.EnumEntries == null)
            {
                return null;
            }

            List<UnitItem> units = new List<UnitItem>();

            foreach (var item in dataTypeInfoValue.Value.Enumerator.EnumEntries)
            {
                units.Add(new UnitItem
                {
                    Index = item.Index,
                    Label = item.Label,
                    Description = item.Descriptor
                });
            }
            return units;
        }
    }
}
