namespace Welbetor.IA.Dtm.VerificationTool.BL.MessageHandlers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using AdvanceFunction.DataTypes;
    using Device.AdvFunc.Interfaces;
    using Welbetor.IA.AdvanceFunction.UI.DataTypes;
    using Welbetor.IA.VerificationTool.Datatypes.Messages;

    /// <summary>
    /// write parameter definitions for VF.
    /// </summary>
    /// <seealso cref="Welbetor.IA.Dtm.VerificationTool.BL.MessageHandlers.VerificationRequestHandler" />
    public abstract class WriteVFParameterRequestHandler : VerificationRequestHandler
    {
        /// <summary>
        /// Gets or sets the parameter accessor.
        /// </summary>
        /// <value>
        /// The parameter accessor.
        /// </value>
        public IFunctionComponentAdaptor ParameterAccessor { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="WriteVFParameterRequestHandler" /> class.
        /// </summary>
        /// <param name="parameterAccessor">The parameter accessor.</param>
        public WriteVFParameterRequestHandler(IFunctionComponentAdaptor parameterAccessor)
        {
            this.ParameterAccessor = parameterAccessor;
        }

        /// <summary>
        /// Processes the DTM message.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns>process DTM message</returns>
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            var request = requestMessage as WriteVFParameterRequestMessage;
            if (request != null)
            {
                try
                {
                    // A null or empty parameter set never reaches WriteParameters and falls
                    // through to the failure response below.
                    if (request.Parameters != null && request.Parameters.Count() > 0)
                    {
                        // Any exception from the derived WriteParameters is swallowed, so callers
                        // see only IsSucceed false and no error detail.
                        return WriteParameters(request.Parameters);
                    }
                }
                catch
                {
                    // nop
                }

                // This is reached for an empty request or after an exception.
                var response = new WriteVFParameterResponseMessage();
                response.IsSucceed = false;
                return response;
            }

            // Null means the message is not a write request, which leaves it for another handler.
            return null;
        }

        /// <summary>
        /// Writes the parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>result of write parameters</returns>
        public abstract WriteVFParameterResponseMessage WriteParameters(Dictionary<string, DataValue> parameters);
    }
}
