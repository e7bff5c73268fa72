using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.VerificationTool.Datatypes.Messages;

namespace Welbetor.IA.Dtm.VerificationTool.BL.MessageHandlers
{
    /// <summary>
    /// Verification Result Write Request Handler
    /// </summary>
    public class VerificationResultWriteRequestHandler : VerificationRequestHandler
    {
        /// <summary>
        /// Gets the component adaptor.
        /// </summary>
        /// <value>
        /// The component adaptor.
        /// </value>
        public IFunctionComponentAdaptor ComponentAdaptor { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="VerificationResultWriteRequestHandler"/> class.
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor.</param>
        public VerificationResultWriteRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            this.ComponentAdaptor = componentAdaptor;
        }

        /// <summary>
        /// Processes the DTM message.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns>response message</returns>
        public override Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionResponseMessage ProcessDtmMessage(Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionRequestMessage requestMessage)
        {
            var request = requestMessage as VerificationResultWriteRequestMessage;
            if (request != null)
            {
                try
                {
                    // Exceptions from building or writing the dataset are swallowed and become
                    // IsSucceed false below.
                    return WriteVerificationResult(request);
                }
                catch
                {
                    // nop
                }

                var response = new VerificationResultWriteResponseMessage();
                response.IsSucceed = false;
                return response;
            }

            // Null means the message is not a result write request, which leaves it for another
            // handler.
            return null;
        }

        /// <summary>
        /// Writes the verification result.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>writes the verification result.</returns>
        protected virtual Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionResponseMessage WriteVerificationResult(VerificationResultWriteRequestMessage request)
        {
            var response = new VerificationResultWriteResponseMessage();
            response.IsSucceed = false;
            // A null BinaryValue is still written, as an entry with a null value.
            response.IsSucceed = SaveVerificationResultToDataset(request.BinaryValue);
            return response;
        }

        /// <summary>
        /// Saves the verification result to data set.
        /// </summary>
        /// <param name="resultData">The result data.</param>
        /// <returns>result of save verification result</returns>
        protected virtual bool SaveVerificationResultToDataset(byte[] resultData)
        {
            ParameterData dataset = VerificationResultParameters.CreateVerificationResultDatasetParameterDatas(resultData);
            AdvFunc.Comm.SaveDatasetResponseInfo result = null;
            // The success flag comes only from the Write call. The result info returned by out is
            // not inspected.
            var saveDatasetResult = this.ComponentAdaptor.DatasetAccess.Write(dataset, out result);
            return saveDatasetResult;
        }
    }
}
