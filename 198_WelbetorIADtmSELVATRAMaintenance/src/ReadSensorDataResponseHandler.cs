using System.Collections.Concurrent;

using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.BL;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;
using System;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    /// <summary>
    /// The Read Sensor Data response handler.
    /// </summary>
    public abstract class ReadSensorDataResponseHandler : MaintenanceRequestHandler
    {
        /// <summary>
        /// Read SensorData.
        /// </summary>
        protected abstract bool ReadSensorData(bool toReadFlowVelocity, bool toReadNoiseRatio, out float vortexFrequency, out float flowVelocity, out float noiseRatio, out string status, out DateTime dateAndTime, out string operationTime, out ParameterAccessError error);

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadSensorDataResponseHandler"/> class.
        /// </summary>
        /// <param name="componentAdaptor">
        /// The component Adaptor.
        /// </param>
        public ReadSensorDataResponseHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            // A null adaptor is accepted here. Logging then does nothing.
            this.ComponentAdaptor = componentAdaptor;
        }

        /// <summary>
        /// Process the request message from DD block
        /// </summary>
        /// <param name="requestMessage">
        /// The message.
        /// </param>
        /// <returns>
        /// The <see cref="AdvanceFunctionResponseMessage"/>.
        /// </returns>
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            // The request's two flags choose which optional values the override reads, so the
            // message is cast rather than only type-checked. Any other type, or null, gets a null
            // reply.
            var message = requestMessage as ReadSensorDataRequestMessage;
            if (message != null)
            {
                try
                {
                    ParameterAccessError error = null;
                    var vortexFrequency = float.NaN;
                    var flowVelocity = float.NaN;
                    var noiseRatio = float.NaN;
                    var alarmNo = string.Empty;
                    // date needs no initial value because the out call must assign it before it is
                    // used.
                    DateTime date;
                    var operationTime = string.Empty;
                    // The out order is frequency, velocity, ratio, alarm, date, time, error, so
                    // swapping arguments here would mislabel the values.
                    bool result = ReadSensorData(message.ToReadFlowVelocity, message.ToReadNoiseRatio, out vortexFrequency, out flowVelocity, out noiseRatio, out alarmNo, out date, out operationTime, out error);
                    return new ReadSensorDataResponseMessage()
                    {
                        IsSucceed = result,
                        ErrorInfo = error,
                        VortexFrequency = vortexFrequency,
                        FlowVelocity = flowVelocity,
                        NoiseRatio = noiseRatio,
                        AlarmNo = alarmNo,
                        DateAndTime = date,
                        OperationTime = operationTime
                    };
                }
                catch
                {
                }
                // This is reached only when the read throws. The exception is dropped, and the
                // reply has IsSucceed false, no ErrorInfo, and default values for every field.
                return new ReadSensorDataResponseMessage()
                {
                    IsSucceed = false
                };
            }
            else
            {
                return null;
            }
        }
    }
}
