/*
 * Serves a read-parameter request by passing its list of parameter ids to the component adaptor.
 * It returns the adaptor's success flag and per-parameter results. ProcessDtmMessage screens the
 * request and wraps failures, while the reading itself sits in ReadParameters, which can be
 * overridden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;

namespace Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers
{
    public class ReadParameterRequestHandler: AdvFuncMessageRequestHandler
    {
        #region - Constructor-
        /// <summary>
        /// Initializes a instance of ReadParameterRequestHandler.
        /// </summary>
        /// <param name="componentAdaptor">The accessor to device parameter.</param>
        public ReadParameterRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            this.ComponentAdaptor = componentAdaptor;
        }
        #endregion

        #region - properties -
        /// <summary>
        /// Gets or sets FunctionComponentAdaptor instance.
        /// </summary>
        public IFunctionComponentAdaptor ComponentAdaptor { get; private set; }
        #endregion

        #region - Implements MessageRequestHandler -
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            var message = requestMessage as ReadParameterRequestMessage;

            if (message != null)
            {
                try
                {
                    // A null or empty id list is not read at all and falls through to a failed
                    // response.
                    if (message.Parameters != null && message.Parameters.Count() > 0)
                    {
                        return this.ReadParameters(message.Parameters);
                    }
                }
                catch { }

                // Reached for an empty request or for any exception thrown while reading,
                // including one from an overriding ReadParameters.
                return new ReadParameterResponseMessage() { IsSucceed = false };
            }

            return null;
        }
        #endregion

        #region - Protected functions -
        /// <summary>
        /// When called from ProcessDtmMessage, ids is always non-null and non-empty.
        /// </summary>
        protected virtual AdvanceFunctionResponseMessage ReadParameters(List<string> ids)
        {
            ReadParameterResponseMessage response = new ReadParameterResponseMessage();

            List<ReadParameterResponseInfo> responses = null;

            // The adaptor fills responses through the out argument, and the list is attached
            // whatever the flag says.
            response.IsSucceed = this.ComponentAdaptor.ReadParameter(ids, out responses);
            response.Responses = responses;

            return response;
        }
        #endregion
    }
}
