using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.OfcHandler;
using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers;
using Welbetor.IA.Ofc.Datatypes.MessageInfos;
using Welbetor.IA.Ofc.Datatypes.Messages;

namespace Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.UnitHandler
{
    /// <summary>
    /// Get Current Units Handler
    /// </summary>
    public class GetCurrentUnitsHandler : RequestHandler
    {
        /// <summary>
        /// One response instance is kept, so every answer from this handler is the same object.
        /// </summary>
        GetCurrentUnitsResponseMessage getCurrentUnitsResponseMessage = new GetCurrentUnitsResponseMessage();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ofcFunctionAdaptor"></param>
        public GetCurrentUnitsHandler(IOfcFunctionAdaptor ofcFunctionAdaptor)
            : base(ofcFunctionAdaptor)
        {
            
        }

        /// <summary>
        /// Process the getCurrentUnits request from DTMComonent: read entries 0, 1 and 2 are the
        /// differential pressure, static pressure and external temperature units now set in the
        /// device. A read that returns nothing keeps the previous CurrentUnitInfo.
        /// </summary>
        /// <param name="requestMessage"></param>
        /// <returns></returns>
        public override OfcResponseMessage ProcessDtmMessage(OfcRequestMessage requestMessage)
        {
            var getCurrentUnitsRequestMessage = requestMessage as GetCurrentUnitsRequestMessage;
            if (getCurrentUnitsRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }

                //Deafult return value
                return null;
            }

            var listreadRequestInfo = OfcFunctionAdaptor.GetReadRequestInfo(getCurrentUnitsRequestMessage.RequestId);
            var listTransactionResponseInfo = OfcFunctionAdaptor.BeginRead(listreadRequestInfo, null, null, null).ToList();
            if (listTransactionResponseInfo.Count > 0)
            {
                var listReadResponseInfo = listTransactionResponseInfo.Cast<ReadResponseInfo>().ToList();
                getCurrentUnitsResponseMessage.CurrentUnitInfo = new CurrentUnitInformation
                {
                    DifferentialPressureUnit = ToUnitCode(listReadResponseInfo[0].DataValue),
                    StaticPressureUnit = ToUnitCode(listReadResponseInfo[1].DataValue),
                    ExternalTemperatureUnit = ToUnitCode(listReadResponseInfo[2].DataValue)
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
