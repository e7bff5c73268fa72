/*
 * Stores and restores the function context's verification result as one binary dataset parameter
 * named VF_Result. Loading requests that single name, deserializes the first value returned into
 * the context and marks whether the result came from the dataset. Saving serializes the context's
 * current result into the same parameter. Both methods pass only the success flag on to their
 * callers, and the message argument is always null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.SELVATRA.Verification.UI.Model;

namespace Welbetor.IA.SELVATRA.Verification.UI.Utility
{
    public static class VerificationResultsAccessUtility
    {
        public static void LoadResultFromDataset(VerificationFunctionContext functionContext, Action<bool, string> onLoaded)
        {
            List<string> parameters = new List<string>();
            parameters.Add("VF_Result");
            LoadFromDatasetRequestMessage message = new LoadFromDatasetRequestMessage
            {
                Parameters = parameters
            };

            List<LoadFromDatasetRequestMessage> messageList = new List<LoadFromDatasetRequestMessage>();
            messageList.Add(message);

            functionContext.ReadWriteUtility.LoadParameteFormDataset(messageList,
            (retLoad, datas) =>
            {
                if (retLoad)
                {
                    try
                    {
                        // Only the first returned entry is read, so the request must stay limited
                        // to the one VF_Result parameter.
                        var binaryValue = (datas.FirstOrDefault().Value as BinaryByteArrayValue).Value;

                        var result = Model.VFResult.DesericalizeVerificationResult(binaryValue);

                        // A null deserialization resets the context to a fresh empty result and
                        // clears IsResultFromDataset, so callers can tell stored data from a
                        // default.
                        if (result != null)
                        {
                            functionContext.VFResult = result;
                            functionContext.IsResultFromDataset = true;
                        }
                        else
                        {
                            functionContext.VFResult = new Model.VFResult();
                            functionContext.IsResultFromDataset = false;
                        }
                    }
                    catch
                    {
                    }
                }

                // Runs for both outcomes so the caller always resumes; the flag is the only status
                // passed on.
                onLoaded(retLoad, null);
            });
        }

        public static void SaveResultToDataset(VerificationFunctionContext functionContext, Action<bool, string> onSaved)
        {
            byte[] data = Model.VFResult.GetSericalizedVerificationResult(functionContext.VFResult);

            Dictionary<string, DataValue> parameters = new Dictionary<string, DataValue>();
            parameters.Add("VF_Result", new BinaryByteArrayValue(data));

            SaveToDatasetRequestMessage message = new SaveToDatasetRequestMessage
            {
                Parameters = parameters
            };

            functionContext.ReadWriteUtility.SaveToDataset(new List<SaveToDatasetRequestMessage>() { message },
            (retSave, error) =>
            {
                // The error value from the save is not forwarded; callers see only retSave.
                onSaved(retSave, null);
            });
        }
    }
}
