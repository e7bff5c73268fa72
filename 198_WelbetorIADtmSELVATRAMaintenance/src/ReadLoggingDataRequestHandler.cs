/*
 * Handles a read-logging-data request by calling the abstract ReadLoggingData that subclasses
 * supply. It copies the returned flag, error, coefficient and list of uint readings into a
 * ReadLoggingDataResponseMessage. Other request types yield null. An exception in the read or
 * while building the reply is swallowed and replaced by a reply with only IsSucceed set to false.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;
using System.Collections.Generic;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    public abstract class ReadLoggingDataRequestHandler : MaintenanceRequestHandler
    {
        public ReadLoggingDataRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            this.ComponentAdaptor = componentAdaptor;

        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            if (requestMessage is ReadLoggingDataRequestMessage)
            {
                try
                {
                    ParameterAccessError responseError = null;
                    float loggingDataCoef = float.NaN;
                    List<uint> loggindDatas = null;
                    bool reqResult = false;

                    {
                        // The coefficient and list are put into the reply as returned, whether or
                        // not the call reports success; there is no check here for a null list or
                        // a NaN coefficient.
                        reqResult = ReadLoggingData(out loggingDataCoef, out loggindDatas, out responseError);
                    }

                    {
                        ReadLoggingDataResponseMessage message = new ReadLoggingDataResponseMessage();
                        message.IsSucceed = reqResult;
                        message.ErrorInfo = responseError;

                        message.LoggingDataCoef = loggingDataCoef;
                        message.LoggindDatas = loggindDatas;

                        return message;
                    }
                }
                catch { }

                // Reached only after an exception, so ErrorInfo, LoggingDataCoef and LoggindDatas
                // stay at the response type's own initial values.
                ReadLoggingDataResponseMessage res = new ReadLoggingDataResponseMessage();
                res.IsSucceed = false;
                return res;
            }
            else return null;
        }

        /// <summary>
        /// Overrides must assign all three outs before returning, as C# requires; the bool return
        /// becomes IsSucceed.
        /// </summary>
        protected abstract bool ReadLoggingData(out float loggingDataCoef, out List<uint> loggindDatas, out ParameterAccessError error);
    }
}
