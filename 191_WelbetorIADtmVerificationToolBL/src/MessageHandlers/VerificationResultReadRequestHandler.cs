using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.VerificationTool.Datatypes.Messages;

namespace Welbetor.IA.Dtm.VerificationTool.BL.MessageHandlers
{
    /// <summary>
    /// Verification Result Read Request Handler
    /// </summary>
    public class VerificationResultReadRequestHandler : VerificationRequestHandler
    {
        /// <summary>
        /// Gets the component adaptor.
        /// </summary>
        /// <value>
        /// The component adaptor.
        /// </value>
        public IFunctionComponentAdaptor ComponentAdaptor { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="VerificationResultReadRequestHandler"/> class.
        /// </summary>
        /// <param name="componentAdaptor">The parameter accessor.</param>
        public VerificationResultReadRequestHandler(IFunctionComponentAdaptor componentAdaptor)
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
            if (requestMessage is VerificationResultReadRequestMessage)
            {
                try
                {
                    // Any exception from the dataset read is swallowed, and a fresh response with
                    // IsSucceed false is returned instead.
                    return ReadVerificationResult();
                }
                catch
                {
                    // nop
                }

                var response = new VerificationResultReadResponseMessage();
                response.IsSucceed = false;
                return response;
            }

            // Null means the message is not a result read request, which leaves it for another
            // handler.
            return null;
        }

        /// <summary>
        /// Reads the verification result.
        /// </summary>
        /// <returns>The result of reading verification result.</returns>
        protected virtual Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionResponseMessage ReadVerificationResult()
        {
            var response = new VerificationResultReadResponseMessage();
            response.IsSucceed = false;
            byte[] resultData = null;
            // IsSucceed reflects only whether the dataset read call succeeded. It can be true
            // while BinaryValue is null.
            response.IsSucceed = LoadVerificationResultFromDataset(out resultData);
            response.BinaryValue = resultData;
            return response;
        }

        /// <summary>
        /// Loads the verification result from data set.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        /// <returns>load verification result</returns>
        protected virtual bool LoadVerificationResultFromDataset(out byte[] bytes)
        {
            bytes = null;
            AdvFunc.Comm.LoadDatasetResponseInfo info = null;
            string name = VerificationResultParameters.GetVerificationResultDataName();
            // info is passed by out and filled in by the dataset access. It may stay null even
            // when the call returns true.
            var loadDatasetResult = this.ComponentAdaptor.DatasetAccess.Read(name, out info);
            if (loadDatasetResult && info != null && info.Value != null)
            {
                ParameterData result = info.Value;
                // A stored entry with a different parameter ID is ignored and bytes stays null.
                if(result.Parameter.ID == name)
                {
                    // A value of any other type, including the null stored for a null array,
                    // leaves bytes null.
                    var binaryValue = result.Value as BinaryByteArrayValue;
                    if(binaryValue != null)
                    {
                        bytes = binaryValue.Value;
                    }
                }
               
            }

            // The raw read status is returned regardless of whether bytes were extracted.
            return loadDatasetResult;
        }
    }
}
