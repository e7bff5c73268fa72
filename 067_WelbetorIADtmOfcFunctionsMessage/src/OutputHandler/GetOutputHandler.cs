using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.OfcHandler;
using Welbetor.IA.Ofc.Datatypes.MessageInfos;
using Welbetor.IA.Ofc.Datatypes.Messages;

namespace Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.OutputHandler
{
    public partial class GetOutputHandler : RequestHandler
    {
        public GetOutputHandler(IOfcFunctionAdaptor ofcFunctionAdaptor)
            : base(ofcFunctionAdaptor)
        {
        }

        /// <summary>
        /// Answers GetSimulatedOutputRequestMessage and GetSensorOutputRequestMessage with the
        /// matching response type. The read entries follow the order of OutputInformation:
        /// differential pressure and unit, static pressure and unit, external temperature and unit,
        /// flow rate and unit, density unit and density, discharge coefficient, gas expansion
        /// factor, Reynolds number, viscosity. A failed or empty read gives null, which the UI
        /// reports as a communication error. Other requests go to the successor.
        /// </summary>
        public override OfcResponseMessage ProcessDtmMessage(OfcRequestMessage requestMessage)
        {
            if (!(requestMessage is GetSimulatedOutputRequestMessage) && !(requestMessage is GetSensorOutputRequestMessage))
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                return null;
            }

            var readRequestInfo = this.OfcFunctionAdaptor.GetReadRequestInfo(GetRequestId(requestMessage));
            List<TransactionResponseInfo> transactionResponseInfos = this.OfcFunctionAdaptor.BeginRead(readRequestInfo, null, null, null).ToList();

            if (transactionResponseInfos.Count == 0 || transactionResponseInfos.Any(r => r.ErrorInfo != null))
            {
                return null;
            }

            List<DataValue> values = transactionResponseInfos.Cast<ReadResponseInfo>().Select(r => r.DataValue).ToList();
            var outputInfo = new OutputInformation
            {
                DifferentialPressure = ToDouble(values[0]),
                DifferentialPressureUnit = ToUnitCode(values[1]),
                StaticPressure = ToDouble(values[2]),
                StaticPressureUnit = ToUnitCode(values[3]),
                ExternalTemperature = ToDouble(values[4]),
                ExternalTemperatureUnit = ToUnitCode(values[5]),
                FlowRate = ToDouble(values[6]),
                FlowRateUnit = ToUnitCode(values[7]),
                DensityUnit = ToUnitCode(values[8]),
                Density = ToDouble(values[9]),
                DischargeCofficient = ToDouble(values[10]),
                GasExpansionFactor = ToDouble(values[11]),
                ReynoldsNumber = ToDouble(values[12]),
                Viscosity = ToDouble(values[13])
            };

            if (requestMessage is GetSimulatedOutputRequestMessage)
            {
                return new GetSimulatedOutputResponseMessage { OutputInfo = outputInfo };
            }
            return new GetSensorOutputResponseMessage { OutputInfo = outputInfo };
        }

        private static double ToDouble(DataValue dataValue)
        {
            return Convert.ToDouble(dataValue.Value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// An enumerated unit gives its entry index; any other value is converted to a number.
        /// </summary>
        private static uint ToUnitCode(DataValue dataValue)
        {
            var enumValue = dataValue as EnumValue;
            return enumValue != null ? enumValue.Value.Index : Convert.ToUInt32(dataValue.Value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Anything that is not a GetSimulatedOutputRequestMessage is treated as a
        /// GetSensorOutputRequestMessage. Passing any other type makes the cast null and throws on
        /// RequestId.
        /// </summary>
        private static string GetRequestId(OfcRequestMessage requestMessage)
        {
            var getSimulatedOutputRequestMessage = requestMessage as GetSimulatedOutputRequestMessage;

            if (getSimulatedOutputRequestMessage == null)
            {
                var getSensorOutputRequestMessage = requestMessage as GetSensorOutputRequestMessage;

                return getSensorOutputRequestMessage.RequestId;
            }
            return getSimulatedOutputRequestMessage.RequestId;
        }
    }
}
