using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers
{
    /// <summary>
    /// Save To Dataset Request Handler
    /// </summary>
    public class SaveToDatasetRequestHandler : AdvFuncMessageRequestHandler
    {
        /// <summary>
        /// Gets the parameter accessor.
        /// </summary>
        /// <value>
        /// The parameter accessor.
        /// </value>
        public IFunctionComponentAdaptor ParameterAccessor { get; private set; }

        /// <summary>
        /// Dataset Data Converter
        /// </summary>
        public IDatasetDataConverter DatasetDataConverter { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SaveToDatasetRequestHandler"/> class.
        /// </summary>
        /// <param name="parameterAccessor">The parameter accessor.</param>
        public SaveToDatasetRequestHandler(IFunctionComponentAdaptor parameterAccessor)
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
            // Null means this handler does not own the request, so another handler may take it.
            SaveToDatasetRequestMessage request = requestMessage as SaveToDatasetRequestMessage;
            if (request != null)
            {
                try
                {
                    // The failure response is built first and reused as the result. If
                    // SaveToDataset is never reached, nothing but failure can be returned.
                    SaveToDatasetResponseMessage failResult = new SaveToDatasetResponseMessage();
                    failResult.IsSucceed = false;
                    SaveToDatasetResponseMessage result = failResult;

                    //Convert Save Data Value.
                    Dictionary<string, Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue> saveData = new Dictionary<string, Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue>();
                    // A null Parameters collection throws here and ends in the generic failure
                    // reply below.
                    foreach (KeyValuePair<string, DataValue> pair in request.Parameters)
                    {
                        // The converter is optional and can be set at any time. Without it, values
                        // are saved exactly as the screen sent them.
                        if (this.DatasetDataConverter != null)
                        {
                            // Add throws on a duplicate key, which cannot happen when the source
                            // is itself a dictionary with the same comparer.
                            saveData.Add(pair.Key, this.DatasetDataConverter.ConvertToSaveDataValue(pair.Key, pair.Value));
                        }
                        else
                        {
                            saveData.Add(pair.Key, pair.Value);
                        }
                    }

                    List<SaveToDatasetResponseInfo> info = null;
                    // The accessor sets success and the per-parameter details. On failure, info
                    // may still hold entries explaining which parameter failed.
                    result.IsSucceed = this.ParameterAccessor.SaveToDataset(saveData, out info);
                    result.Responses = info;

                    return result;
                }
                catch
                {
                }

                // Reached only when conversion or the save throws. The exception is dropped and no
                // per-parameter responses are returned.
                SaveToDatasetResponseMessage failResult2 = new SaveToDatasetResponseMessage();
                failResult2.IsSucceed = false;
                return failResult2;
            }
            else
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Dataset Data Converter
    /// </summary>
    public interface IDatasetDataConverter
    {
        /// <summary>
        /// Converts to saveDataValue.
        /// </summary>
        /// <param name="id">The parameter id.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue ConvertToSaveDataValue(string id, Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue value);

        /// <summary>
        /// Converts from saveDataValue.
        /// </summary>
        /// <param name="id">The parameter id.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue ConvertFromSaveDataValue(string id, Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue value);
    }
}
