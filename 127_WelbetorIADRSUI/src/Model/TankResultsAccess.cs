/*
 * Moves the tank calculation results, together with the tank memo and point count, between the
 * shared UIParameters and four stores: defaults, the dataset, a results file and the device. The
 * dataset and device paths send the same read and write request messages through
 * UIDataAccessAgentUtility.ProcessMessage and differ only in the IsFromDevice or IsWriteToDevice
 * flag. Each method reports back through its callback with a success flag and an optional error
 * text. Reads change UIParameters only when they succeed, so a failed load leaves the previous
 * values in place.
 */
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.DRS.Datatypes.Data;
using Welbetor.IA.DRS.Datatypes.Messages;
using Welbetor.IA.DRS.Datatypes.Utility;
using Welbetor.IA.DRS.UI.Model;
using Welbetor.IA.DRS.UI.ViewModel;

namespace Welbetor.IA.DRS.UI.Model
{
    // this class in internal, we don't want other classes access it directly.
    class TankResultsAccess : ParametersAccess
    {

        public override void LoadDefault(System.Action<bool, string> onLoaded)
        {
            // Only the results list is replaced, built from the current NumOfPoints, so that count
            // must already hold the wanted value; the memo is left as it is.
            UIParameters.TankResults = UIParameters.CreateEqualIntervalResult(UIParameters.NumOfPoints);

            // notify it's fully loaded
            onLoaded.Invoke(true, null);
        }

        public override void LoadFromDataset(IUIDataAccessAgent agent, System.Action<bool, string> onLoaded)
        {
            // IsFromDevice = false asks for the copy held in the dataset; LoadFromDevice sends the
            // same message with true.
            UIDataAccessAgentUtility.ProcessMessage<TankResultsReadRequestMessage, TankResultsReadResponseMessage>(agent, 
                new TankResultsReadRequestMessage()
                {
                    IsFromDevice = false
                },
                (responseMessage) =>
                {
                    // A null response counts as failure, the same as IsSucceed being false.
                    var isSucceed = responseMessage != null && responseMessage.IsSucceed;
                    if (isSucceed)
                    {
                        // Memo, point count and results are all taken from the same response, so
                        // the stored count always comes with the list it was read with.
                        UIParameters.TankMemo = responseMessage.TankMemo;
                        UIParameters.NumOfPoints = responseMessage.NumOfPoints;
                        UIParameters.TankResults = responseMessage.Results;
                    }
                    // Message-based loads pass no error text; only the file operations report one.
                    onLoaded.Invoke(isSucceed, null);
                });
        }

        public override void SaveToDataset(IUIDataAccessAgent agent, System.Action<bool, string> onSaved)
        {
            // Sends the current memo, point count and results as one message, with IsWriteToDevice
            // false so it goes to the dataset rather than the device.
            UIDataAccessAgentUtility.ProcessMessage<TankResultsWriteRequestMessage, TankResultsWriteResponseMessage>(agent, 
                new TankResultsWriteRequestMessage()
                {
                    IsWriteToDevice = false,
                    TankMemo = this.UIParameters.TankMemo,
                    NumOfPoints = this.UIParameters.NumOfPoints,
                    Results = this.UIParameters.TankResults
                },
                (responseMessage) =>
                {
                    var isSucceed = responseMessage != null && responseMessage.IsSucceed;
                    onSaved.Invoke(isSucceed, null);
                });
        }

        public override void LoadFromFile(string filePath, System.Action<bool, string> onLoaded)
        {
            var file = new TankResultsFile();
            // Reading into a fresh list and assigning it only on success keeps the current results
            // if the file cannot be read; memo and NumOfPoints are not taken from the file.
            var result = new List<TankCalculationResult>();
            var isSucceed = file.Load(filePath, result);
            if (isSucceed)
            {
                this.UIParameters.TankResults = result;
            }
            // ErrorMessage is passed whether or not the load succeeded.
            onLoaded.Invoke(isSucceed, file.ErrorMessage);
        }

        public override void SaveToFile(string filePath, System.Action<bool, string> onSaved)
        {
            var file = new TankResultsFile();
            // Only the results list is handed to the file; memo and point count are not written.
            var isSucceed = file.Save(filePath, UIParameters.TankResults);
            onSaved.Invoke(isSucceed, file.ErrorMessage);
        }

        public virtual void LoadFromDevice(IUIDataAccessAgent agent, System.Action<bool, string> onLoaded)
        {
            // Same read as LoadFromDataset but with IsFromDevice = true; on success it overwrites
            // the same three UIParameters values.
            UIDataAccessAgentUtility.ProcessMessage<TankResultsReadRequestMessage, TankResultsReadResponseMessage>(agent,
                new TankResultsReadRequestMessage()
                {
                    IsFromDevice = true
                },
                (responseMessage) =>
                {
                    var isSucceed = responseMessage != null && responseMessage.IsSucceed;
                    if (isSucceed)
                    {
                        UIParameters.TankMemo = responseMessage.TankMemo;
                        UIParameters.NumOfPoints = responseMessage.NumOfPoints;
                        UIParameters.TankResults = responseMessage.Results;
                    }
                    onLoaded.Invoke(isSucceed, null);
                });
        }

        public virtual void WriteToDevice(IUIDataAccessAgent agent, System.Action<bool, string> onSaved)
        {
            // Mirrors SaveToDataset with IsWriteToDevice = true, sending the values UIParameters
            // holds at call time.
            UIDataAccessAgentUtility.ProcessMessage<TankResultsWriteRequestMessage, TankResultsWriteResponseMessage>(agent,
                new TankResultsWriteRequestMessage()
                {
                    IsWriteToDevice = true,
                    TankMemo = this.UIParameters.TankMemo,
                    NumOfPoints = this.UIParameters.NumOfPoints,
                    Results = this.UIParameters.TankResults
                },
                (responseMessage) =>
                {
                    var isSucceed = responseMessage != null && responseMessage.IsSucceed;
                    onSaved.Invoke(isSucceed, null);
                });
        }
    }
}
