namespace Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.OutputHandler
{   
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;   
    using Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.OfcHandler;
    using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers;   
    using Datatypes = Welbetor.IA.Ofc.Datatypes;
    using OfcMessages = Welbetor.IA.Ofc.Datatypes.Messages;
   
    /// <summary>
    /// Get output Handler class
    /// </summary>
    public class GetOutputHandler : RequestHandler
    {       
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="GetOutputHandler" /> class.
        /// </summary>
        /// <param name="ofcFunctionAdaptor">instance of OFC FunctionAdaptor class</param>
        public GetOutputHandler(IOfcFunctionAdaptor ofcFunctionAdaptor)
            : base(ofcFunctionAdaptor)
        {          
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Answers GetSimulatedOutputRequestMessage and GetSensorOutputRequestMessage with the
        /// matching response type. The read entries follow the order of OutputInformation:
        /// differential pressure and unit, static pressure and unit, external temperature and unit,
        /// flow rate and unit, density unit and density, discharge coefficient, gas expansion
        /// factor, Reynolds number, viscosity. A failed or empty read gives null, which the UI
        /// reports as a communication error.
        /// </summary>
        /// <param name="requestMessage">Request Message</param>
        /// <returns> Returns OFC response Message</returns>
        public override OfcMessages.OfcResponseMessage ProcessDtmMessage(OfcMessages.OfcRequestMessage requestMessage)
        {
            var simulatedRequest = requestMessage as OfcMessages.GetSimulatedOutputRequestMessage;
            var sensorRequest = requestMessage as OfcMessages.GetSensorOutputRequestMessage;
            if (simulatedRequest == null && sensorRequest == null)
            {
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }
                else
                {
                    return null;
                }
            }

            string requestId = simulatedRequest != null ? simulatedRequest.RequestId : sensorRequest.RequestId;
            List<TransactionResponseInfo> transactionResponseInfos = this.OfcFunctionAdaptor.BeginRead(this.OfcFunctionAdaptor.GetReadRequestInfo(requestId), null, null, null).ToList();
            if (transactionResponseInfos.Count == 0 || transactionResponseInfos.Any(r => r.ErrorInfo != null))
            {
                return null;
            }

            List<DataValue> values = transactionResponseInfos.Cast<ReadResponseInfo>().Select(r => r.DataValue).ToList();
            var outputInfo = new Datatypes.MessageInfos.OutputInformation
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

            if (simulatedRequest != null)
            {
                return new OfcMessages.GetSimulatedOutputResponseMessage { OutputInfo = outputInfo };
            }
            return new OfcMessages.GetSensorOutputResponseMessage { OutputInfo = outputInfo };
        }
        #endregion

        #region Private Methods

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
        #endregion
    }
}
