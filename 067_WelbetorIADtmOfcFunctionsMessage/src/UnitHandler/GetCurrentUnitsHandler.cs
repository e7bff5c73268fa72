using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.OfcHandler;
using Welbetor.IA.Ofc.Datatypes.MessageInfos;
using Welbetor.IA.Ofc.Datatypes.Messages;

namespace Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.UnitHandler
{
    public partial class GetCurrentUnitsHandler : RequestHandler
    {
        private readonly GetCurrentUnitsResponseMessage getCurrentUnitsResponseMessage = new GetCurrentUnitsResponseMessage();

        public GetCurrentUnitsHandler(IOfcFunctionAdaptor ofcFunctionAdaptor)
            : base(ofcFunctionAdaptor)
        {
        }

        /// <summary>
        /// Answers GetCurrentUnitsRequestMessage by reading the unit codes now set in the device:
        /// read entries 0, 1 and 2 are the differential pressure, static pressure and external
        /// temperature units. Other requests go to the successor, or null is returned at the tail.
        /// </summary>
        public override OfcResponseMessage ProcessDtmMessage(OfcRequestMessage requestMessage)
        {
            var getCurrentUnitsRequestMessage = requestMessage as GetCurrentUnitsRequestMessage;

            if (getCurrentUnitsRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                return null;
            }

            var readRequestInfo = this.OfcFunctionAdaptor.GetReadRequestInfo(getCurrentUnitsRequestMessage.RequestId);
            List<TransactionResponseInfo> transactionResponseInfos = this.OfcFunctionAdaptor.BeginRead(readRequestInfo, null, null, null).ToList();

            // As in GetUnitsHandler, a read that returns nothing keeps the previous CurrentUnitInfo.
            if (transactionResponseInfos.Count > 0)
            {
                List<ReadResponseInfo> readResponseInfo = transactionResponseInfos.Cast<ReadResponseInfo>().ToList();

                getCurrentUnitsResponseMessage.CurrentUnitInfo = new CurrentUnitInformation
                {
                    DifferentialPressureUnit = ToUnitCode(readResponseInfo[0].DataValue),
                    StaticPressureUnit = ToUnitCode(readResponseInfo[1].DataValue),
                    ExternalTemperatureUnit = ToUnitCode(readResponseInfo[2].DataValue)
                };
            }

            return getCurrentUnitsResponseMessage;
        }

        /// <summary>
        /// An enumerated unit gives its entry index; any other value is converted to a number.
        /// </summary>
        private static uint ToUnitCode(DataValue dataValue)
        {
            var enumValue = dataValue as EnumValue;
            return enumValue != null ? enumValue.Value.Index : Convert.ToUInt32(dataValue.Value, CultureInfo.InvariantCulture);
        }
    }
}
