namespace Welbetor.IA.Dtm.EJX910.Service.BL.Hart.MessageHandlers
{
    using System.Collections.Generic;
    using System.Linq;
    using Welbetor.IA.AdvanceFunction.UI.DataTypes;
    using Welbetor.IA.EJX910.Service.Datatypes.UIDataAccessMessages;
    using Welbetor.IA.Service.BL;

    /// <summary>
    /// The message handler for the read parameters request.
    /// </summary>
    internal class ReadParameterRequestHandler : ServiceRequestHandler
    {
        /// <summary>
        /// Gets the service DTM functions.
        /// </summary>
        public ServiceDtmFunction ServiceDtmFunction { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadParameterRequestHandler"/> class.
        /// </summary>
        /// <param name="serviceDtmFunction">The service DTM function.</param>
        public ReadParameterRequestHandler(ServiceDtmFunction serviceDtmFunction)
        {
            // Stored as given with no null check; a null function surfaces later as an exception
            // that ProcessDtmMessage swallows into a failed response.
            this.ServiceDtmFunction = serviceDtmFunction;
        }

        /// <summary>
        /// Processes a DTM service request message.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns>The response message.</returns>
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            // A message of any other type yields null, not a failed response, so callers can tell
            // an unhandled request apart from a failed read.
            ReadParameterRequestMessage request = requestMessage as ReadParameterRequestMessage;
            if (request != null)
            {
                try
                {
                    // A null or empty name list counts as failure, not as a vacuous success.
                    if (request.Parameters != null && request.Parameters.Count() > 0)
                    {
                        return this.ReadParameters(request.Parameters);
                    }
                }
                catch
                {
                }

                // Any exception from reading, including an unknown name, is swallowed and reported
                // only as IsSucceed false with no error details.
                return new ReadParameterResponseMessage { IsSucceed = false };
            }
            return null;
        }

        /// <summary>
        /// Calls the function to read the parameter values from the device.
        /// </summary>
        /// <param name="names">The names.</param>
        /// <returns>The response message.</returns>
        private AdvanceFunctionResponseMessage ReadParameters(List<string> names)
        {
            ReadParameterResponseMessage response = new ReadParameterResponseMessage
            {
                IsSucceed = false
            };
            // Starts true so that, if the loop never runs, the response would report success.
            bool result = true;

            // Names are read strictly in list order and later names are never attempted after a
            // failure.
            foreach (string name in names)
            {
                result = this.ServiceDtmFunction.ReadParameter(name);

                if (!result)
                {
                    // Error details describe only the first failing name.
                    response.ErrorInfo = this.ServiceDtmFunction.GetParameterErrorInfo(name);
                    break;
                }
            }

            /// Updates the IsSucceed value.
            response.IsSucceed = result;

            return response;
        }
    }
}
