/*
 * Reads the device information parameters named by the function context in a single request
 * through the context's read-write utility. It turns the utility's success flag into a True or
 * False sequence-completed event. A private helper gathers those parameters' current values from
 * the context's variables into a save-to-dataset request and reports the save outcome the same
 * way.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.SELVATRA.Verification.Datatypes;
using Welbetor.IA.SELVATRA.Verification.UI.Model;
using Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage;
using Welbetor.IA.SELVATRA.Verification.UI.Utility;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;

namespace Welbetor.IA.SELVATRA.Verification.UI.Model
{
    /// <summary>
    /// ReadDeviceInfo sequence
    /// </summary>
    public class ReadDeviceInfoSequence : CommonBaseSequence
    {
        /// <summary>
        /// Constructor ReadDeviceInfoSequence
        /// </summary>
        /// <param name="functionContext">Function context</param>
        public ReadDeviceInfoSequence(VerificationFunctionContext functionContext)
            : base(functionContext)
        {
        }
        /// <summary>
        /// Read from the context on each access, so it tracks the context's current utility.
        /// </summary>
        public ReadWriteUtility ReadWriteUtility
        {
            get { return FunctionContext.ReadWriteUtility; }
        }
        /// <summary>
        /// Reads the device information.
        /// </summary>
        public void ReadDeviceInfo()
        {
            List<String> deviceInfoParameterNames = new List<string>();

            deviceInfoParameterNames = FunctionContext.GetDeviceInfoParameterNames();
            // All names travel in one request message, and the list handed to the utility holds
            // just that one message.
            ReadVFParameterRequestMessage request = new ReadVFParameterRequestMessage() { Parameters = deviceInfoParameterNames };
            List<ReadVFParameterRequestMessage> requests = new List<ReadVFParameterRequestMessage>() { request };
            // The error argument is not inspected; only retResult decides whether the completion
            // event carries True or False.
            ReadWriteUtility.ReadVFParameter(requests, (retResult, error) =>
            {
                if (retResult)
                {
                    RaiseReadWriteSequenceCompleted(SequenceResultType.True);
                }
                else
                {
                    RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                }
            }, 3);
        }

        /// <summary>
        /// Saves the device information to dataset.
        /// </summary>
        private void SaveDeviceInfoToDataset()
        {
            Dictionary<String, DataValue> parameterData = new Dictionary<string, DataValue>();

            parameterData = GetParameterDatas(FunctionContext.GetDeviceInfoParameterNames());

            SaveToDatasetRequestMessage saveToDataset = new SaveToDatasetRequestMessage()
            {
                Parameters = parameterData

            };
            // As with the read, only retSave decides the completion result, and the errors
            // argument is ignored.
            ReadWriteUtility.SaveToDataset(new List<SaveToDatasetRequestMessage>() { saveToDataset }, (retSave, errors) =>
            {
                if (retSave)
                {
                    RaiseReadWriteSequenceCompleted(SequenceResultType.True);
                }
                else
                {
                    RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                }
            });
        }
        /// <summary>
        /// Gets the parameter data.
        /// </summary>
        /// <param name="parameterNames">The parameter names.</param>
        /// <returns></returns>
        private Dictionary<String, DataValue> GetParameterDatas(List<String> parameterNames)
        {
            Dictionary<String, DataValue> parameterData = new Dictionary<string, DataValue>();

            foreach (String eachParameterName in parameterNames)
            {
                // Names with no value in the context's variables are left out, so the result can
                // hold fewer entries than parameterNames; for example, three names with one unset
                // give two entries.
                DataValue eachData = FunctionContext.Variables.GetVariableValue(eachParameterName);

                if (null != eachData)
                {
                    // Add throws if parameterNames repeats a name that has a value, because the
                    // dictionary already holds that key.
                    parameterData.Add(eachParameterName, eachData);
                }
            }

            return parameterData;
        }
    }
}
