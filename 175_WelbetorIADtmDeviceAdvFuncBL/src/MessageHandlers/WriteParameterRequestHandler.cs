/*
 * Writes a write-parameter request's name/value pairs through the component adaptor, one pair at a
 * time, and reports the outcome. ProcessDtmMessage accepts only a WriteParameterRequestMessage and
 * hands its dictionary to the dictionary overload. That overload calls the single-pair overload
 * for each entry and stops at the first failure. A null dictionary or any exception becomes a
 * plain failure response, and other message types get null.
 */
using System.Collections.Generic;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;

namespace Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers
{
    /// <summary>
    /// Write Parameter Request Handler
    /// </summary>
    public class WriteParameterRequestHandler : AdvFuncMessageRequestHandler
    {
        /// <summary>
        /// Gets the parameter accessor.
        /// </summary>
        /// <value>
        /// The parameter accessor.
        /// </value>
        public IFunctionComponentAdaptor ParameterAccessor { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="WriteParameterRequestHandler"/> class.
        /// </summary>
        /// <param name="parameterAccessor">The parameter accessor.</param>
        public WriteParameterRequestHandler(IFunctionComponentAdaptor parameterAccessor)
        {
            this.ParameterAccessor = parameterAccessor;
        }

        /// <summary>
        /// Processes the DTM message.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns></returns>
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            WriteParameterRequestMessage request = requestMessage as WriteParameterRequestMessage;
            if (request != null)
            {
                try
                {
                    // A null dictionary skips all writing and falls through to the failure
                    // response below.
                    if (request.Parameters != null)
                    {
                        return this.WriteParameters(request.Parameters);
                    }
                }
                catch
                {
                }
                // Reached on a null dictionary or after any exception during the writes; this
                // response carries no per-parameter info.
                WriteParameterResponseMessage failResult = new WriteParameterResponseMessage();
                failResult.IsSucceed = false;
                return failResult;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Writes the parameters.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        protected virtual WriteParameterResponseMessage WriteParameters(string name, DataValue value)
        {
            WriteParameterResponseMessage result = new WriteParameterResponseMessage();
            // Starts as failure, so a null name or value returns failure without calling the
            // adaptor and without a Reponses list.
            result.IsSucceed = false;

            if (name != null && value != null)
            {
                WriteParameterResponseInfo responseInfo = null;
                result.IsSucceed = this.ParameterAccessor.WriteParameter(name, value, out responseInfo);
                // The list holds only this write's info, which the dictionary overload passes on
                // when this write fails.
                result.Reponses = new List<WriteParameterResponseInfo>() { responseInfo };
            }

            return result;
        }

        /// <summary>
        /// Writes the parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns></returns>
        protected virtual AdvanceFunctionResponseMessage WriteParameters(Dictionary<string, DataValue> parameters)
        {
            WriteParameterResponseMessage results = new WriteParameterResponseMessage();
            // Starts as success, so an empty dictionary returns success with nothing written.
            results.IsSucceed = true;
            // Pairs are written in dictionary enumeration order, and writes that already succeeded
            // stay in place when a later one fails.
            foreach (KeyValuePair<string, DataValue> pair in parameters)
            {
                WriteParameterResponseMessage response = this.WriteParameters(pair.Key, pair.Value);

                if (!response.IsSucceed)
                {
                    // Example: for pairs A, B, C where B fails, A is written, C is never tried,
                    // and B's own response replaces the aggregate.
                    results = response;
                    break;
                }
            }

            return results;
        }
    }
}
