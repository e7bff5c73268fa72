using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.EJX910.Service.Datatypes.UIDataAccessMessages;
using Welbetor.IA.Service.BL;

namespace Welbetor.IA.Dtm.EJX910.Service.BL.Hart.MessageHandlers
{
    /// @brief Defines service function to get Parameter Value Message Handler of DTM
    internal class GetParameterValueRequestHandler : ServiceRequestHandler
    {
        /// @brief Gets instance of Service Dtm Function
        public ServiceDtmFunction ServiceDtmFunction { get; private set; }

        /// @brief Initializes a new instance of the GetParameterValueRequestHandler class.
        public GetParameterValueRequestHandler(ServiceDtmFunction serviceDtmFunction)
        {
            // This instance is shared with the other handlers registered in Service1DtmFunction,
            // so all of them read through the same parameter set and parameter access.
            ServiceDtmFunction = serviceDtmFunction;
        }

        /// @brief Process Message send from UIDTM
        /// @param[in]  requestMessage  AdvanceFunctionRequestMessage send from UIDTM
        /// @return AdvanceFunctionResponseMessage message is sent to UIDTM
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            //convert request message into spectic message type
            GetParameterValueRequestMessage request = requestMessage as GetParameterValueRequestMessage;

            //process message and create response
            if (request != null)
            {
                // Any exception, including one from an empty or null parameter list, is turned
                // into a response with IsSucceed false. The UI gets a failure reply instead of an
                // error.
                try
                {
                    if(request.Parameters != null && request.Parameters.Count() > 0)
                    {
                        return GetParametersValue(request.Parameters);
                    }
                }
                catch { }

                // This is reached when the parameter list is null or empty, or when an exception
                // is thrown. A request of the right type always gets a response.
                return new GetParameterValueResponseMessage() { IsSucceed = false };
            }
            // Returning null for any other message type lets the caller treat the request as not
            // handled here.
            return null;
        }

        /// <summary>
        /// Values come back in the same order as the requested names. A name may appear more than
        /// once, and each time it is read again.
        /// </summary>
        private AdvanceFunctionResponseMessage GetParametersValue(List<string> names)
        {               
            GetParameterValueResponseMessage response_message = new GetParameterValueResponseMessage()
                                                                {  
                                                                    IsSucceed = false,
                                                                    Values = new List<ParameterData>()
                                                                };

            bool is_succeed = true;

            // When one read throws, the loop stops. Values read before it stay in the reply, but
            // the reply is marked failed, so the UI must not assume the list holds one entry per
            // requested name.
            try
            {
                foreach (string name in names)
                {
                    ParameterData tmp = new ParameterData();
                    // The unit text is left empty because only the value is looked up here.
                    tmp.Parameter = new Parameter(name, "");
                    tmp.Value = ServiceDtmFunction.GetParameterValue(name);

                    response_message.Values.Add(tmp);
                }
            }
            catch
            {
                is_succeed = false; 
            }

            response_message.IsSucceed = is_succeed;

            return response_message; 
        }
    }
}
