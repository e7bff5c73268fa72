/*
 * Answers a getUnits request by reading the device's enumerated choices for each process unit and
 * turning each enumeration into a list of UnitItem entries. Requests of any other type go down the
 * successor chain, where UnitHandlerCreator places this handler ahead of GetCurrentUnitsHandler.
 * The response is held in a field, so results stay from one call to the next.
 */
using System.Collections.Generic;
using System.Linq;
using Fdt.Datatypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.OfcHandler;
using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers;
using Welbetor.IA.Ofc.Datatypes.Messages;
using Welbetor.IA.Ofc.Datatypes.MessageInfos;

namespace Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.UnitHandler
{
    /// <summary>
    /// Get Units Handler
    /// </summary>
    public class GetUnitsHandler : RequestHandler
    {
        /// <summary>
        /// One response instance is kept, so every call returns the same object and a later
        /// successful read overwrites its UnitInfo.
        /// </summary>
        GetUnitsResponseMessage getUnitsResponseMessage = new GetUnitsResponseMessage();
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ofcFunctionAdaptor"></param>
        public GetUnitsHandler(IOfcFunctionAdaptor ofcFunctionAdaptor)
            : base(ofcFunctionAdaptor)
        {
        }

        /// <summary>
        /// Process the getUnits request from DTMComonent
        /// </summary>
        /// <param name="requestMessage"></param>
        /// <returns></returns>
        public override OfcResponseMessage ProcessDtmMessage(OfcRequestMessage requestMessage)
        {
            var getUnitsRequestMessage = requestMessage as GetUnitsRequestMessage;
            // A message of another type is handed to the successor, and the end of the chain
            // yields null.
            if (getUnitsRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }

                //Deafult return value
                return null;
            }

            // The read list is looked up by the request's id and read with no callbacks, and the
            // results are materialized into a list.
            var listreadRequestInfo = OfcFunctionAdaptor.GetReadRequestInfo(getUnitsRequestMessage.RequestId);
            var listTransactionResponseInfo = OfcFunctionAdaptor.BeginRead(listreadRequestInfo, null, null, null).ToList();
            // An empty read leaves the previous UnitInfo in place, which is unset on the first
            // call.
            if (listTransactionResponseInfo != null && listTransactionResponseInfo.Count() > 0)
            {
                // Cast throws if any returned entry is not a ReadResponseInfo.
                var listReadResponseInfo = listTransactionResponseInfo.Cast<ReadResponseInfo>().ToList();
                getUnitsResponseMessage.UnitInfo = new UnitInformation
                {
                    DifferentialPressureUnits = ExtractUnits(listReadResponseInfo[0].DataValue as DatatypeInfoValue),
                    StaticPressureUnits = ExtractUnits(listReadResponseInfo[0].DataValue as DatatypeInfoValue),
                    ExternalTemperatureUnits = ExtractUnits(listReadResponseInfo[1].DataValue as DatatypeInfoValue),
                    FlowRateUnits = ExtractUnits(listReadResponseInfo[2].DataValue as DatatypeInfoValue),
                    DensityUnits = ExtractUnits(listReadResponseInfo[3].DataValue as DatatypeInfoValue),
                };
            }

            return getUnitsResponseMessage;
        }

        /// <summary>
        /// Extract units from data value for each process unit
        /// </summary>
        /// <param name="dataTypeInfoValue"></param>
        /// <returns></returns>
        IEnumerable<UnitItem> ExtractUnits(DatatypeInfoValue dataTypeInfoValue)
        {
            // A missing value, enumerator or entry list gives null rather than an empty list, so
            // that unit category is null in the response.
            if (dataTypeInfoValue == null || dataTypeInfoValue.Value == null || dataTypeInfoValue.Value.Enumerator == null || dataTypeInfoValue.Value.Enumerator.EnumEntries == null)
            {
                return null;
            }

            var unitItems = new List<UnitItem>();
            // Each enum entry becomes one UnitItem in enumeration order, and its Descriptor
            // becomes the Description, so three entries yield a three-item list.
            foreach (EnumEntry enumEntry in dataTypeInfoValue.Value.Enumerator.EnumEntries)
            {
                unitItems.Add(new UnitItem
                {
                    Index = enumEntry.Index,
                    Label = enumEntry.Label,
                    Description = enumEntry.Descriptor
                });
            }

            return unitItems;
        }
    }
}
