using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.VerificationTool.Datatypes.Messages;

namespace Welbetor.IA.Dtm.VerificationTool.BL.MessageHandlers
{
    /// <summary>
    /// read parameter definitions for VF.
    /// </summary>
    /// <seealso cref="Welbetor.IA.Dtm.VerificationTool.BL.MessageHandlers.VerificationRequestHandler" />
    public abstract class ReadVFParameterRequestHandler : VerificationRequestHandler
    {
        /// <summary>
        /// Gets or sets the parameter accessor.
        /// </summary>
        /// <value>
        /// The parameter accessor.
        /// </value>
        public IFunctionComponentAdaptor ParameterAccessor { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadVFParameterRequestHandler"/> class.
        /// </summary>
        /// <param name="parameterAccessor">The parameter accessor.</param>
        public ReadVFParameterRequestHandler(IFunctionComponentAdaptor parameterAccessor)
        {
            this.ParameterAccessor = parameterAccessor;
        }

        /// <summary>
        /// Processes the DTM message.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns>result</returns>
        public override Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionResponseMessage ProcessDtmMessage(Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionRequestMessage requestMessage)
        {
            var request = requestMessage as ReadVFParameterRequestMessage;
            if (request != null)
            {
                try
                {
                    // A null or empty id list never reaches ReadParameters and produces the
                    // failure response below.
                    if (request.Parameters != null && request.Parameters.Count() > 0)
                    {
                        // Exceptions from the derived ReadParameters are swallowed and reported
                        // only as IsSucceed false.
                        return ReadParameters(request.Parameters);
                    }
                }
                catch
                {
                    // nop
                }

                var response = new ReadVFParameterResponseMessage();
                response.IsSucceed = false;
                return response;
            }

            // Null signals that this handler does not handle the message type.
            return null;
        }

        /// <summary>
        /// Reads the parameters.
        /// </summary>
        /// <param name="ids">The ids.</param>
        /// <returns>result of ReadParameters</returns>
        public abstract ReadVFParameterResponseMessage ReadParameters(List<string> ids);
    }
}
