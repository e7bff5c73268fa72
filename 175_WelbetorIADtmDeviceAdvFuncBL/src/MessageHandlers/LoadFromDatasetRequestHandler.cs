/*
 * Serves a load-from-dataset request. It asks the component adaptor to load the requested
 * parameters, then passes each loaded value back through an optional dataset converter before
 * returning it. Only LoadFromDatasetRequestMessage is handled, and other requests get null. The
 * adaptor's boolean result becomes IsSucceed, and the list the adaptor gave back is attached
 * whether the load succeeded or not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;

namespace Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers
{
    public class LoadFromDatasetRequestHandler : AdvFuncMessageRequestHandler
    {
        #region - Constructor-

        /// <summary>
        /// Initializes a instance of LoadFromDatasetRequestHandler.
        /// </summary>
        /// <param name="parameterAccessor">The accessor to device parameter.</param>
        public LoadFromDatasetRequestHandler(IFunctionComponentAdaptor parameterAccessor)
        {
            this.ParameterAccessor = parameterAccessor;
        }
        #endregion

        #region - properties -

        /// <summary>
        /// Gets or sets DtmParameterAccessor instance.
        /// </summary>
        public IFunctionComponentAdaptor ParameterAccessor { get; private set; }

        /// <summary>
        /// Gets or sets DataConverter.
        /// </summary>
        public IDatasetDataConverter DatasetDataConverter { get; set; }
        #endregion

        #region - Implements MessageRequestHandler -
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            var message = requestMessage as LoadFromDatasetRequestMessage;

            if (message != null)
            {
                try
                {
                    LoadFromDatasetResponseMessage response = new LoadFromDatasetResponseMessage() { IsSucceed = false };

                    List<LoadFromDatasetResponseInfo> datasetResponses = null;

                    // Load parameters from the dataset.
                    if (this.ParameterAccessor.LoadFromDataset(message.Parameters, out datasetResponses))
                    {
                        // Convert the values obtained from the dataset.
                        foreach (LoadFromDatasetResponseInfo datasetRes in datasetResponses)
                        {
                            // A null value or a missing converter leaves the entry unchanged;
                            // otherwise conversion is keyed by the entry's Id and overwrites Value
                            // in place, so the adaptor's list objects themselves are modified.
                            if (datasetRes.Value != null && this.DatasetDataConverter != null)
                            {
                                datasetRes.Value = this.DatasetDataConverter.ConvertFromSaveDataValue(datasetRes.Id, datasetRes.Value);
                            }
                        }
                        response.IsSucceed = true;
                    }
                    else
                    {
                        response.IsSucceed = false;
                    }

                    // On the failure branch this still carries whatever entries the adaptor
                    // returned, possibly null.
                    response.Responses = datasetResponses;

                    return response;
                }
                catch { }

                // Any exception, whether from the adaptor, a converter or a null
                // ParameterAccessor, ends here with a failure response carrying no entries.
                return new LoadFromDatasetResponseMessage() { IsSucceed = false };
            }

            return null;
        }
        #endregion
    }
}
