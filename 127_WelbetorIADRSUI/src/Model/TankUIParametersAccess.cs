/*
 * Loads and saves the whole UI parameter set, memo, point count and tank parameters, as one unit.
 * The dataset path exchanges it as a single byte block produced by ConvertToBytes and read back by
 * ReadFromBytes, and the file path goes through UIParameterFile. Callbacks receive a success flag
 * and, for file operations, an error message.
 */
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.Datatypes.Messages;
using Welbetor.IA.DRS.Datatypes.Utility;
using Welbetor.IA.DRS.UI.Model;
using Welbetor.IA.DRS.UI.ViewModel;

namespace Welbetor.IA.DRS.UI.Model
{
    // this class in internal, we don't want other classes access it directly.
    class TankUIParametersAccess : ParametersAccess
    {
        /// <summary>
        /// Shortcut to the tank parameters held by the shared UIParameters; it always returns
        /// whatever object is currently assigned there.
        /// </summary>
        protected TankParameters Parameters
        {
            get { return this.UIParameters.Parameters; }
        }

        /// <summary>
        /// Resets the memo to empty, the point count to 19 and the parameters to a new
        /// TankParameters, but copies Body from the current Parameters first, so a body chosen
        /// earlier survives the reset.
        /// </summary>
        public override void LoadDefault(System.Action<bool, string> onLoaded)
        {
            // load default memo
            UIParameters.TankMemo = string.Empty;
            // load default number of points
            UIParameters.NumOfPoints = 19;
            // load default parameters
            UIParameters.Parameters = new TankParameters()
            {
                Body = UIParameters.Parameters.Body
            };

            // notify it's fully loaded
            onLoaded.Invoke(true, null);
        }

        public override void LoadFromDataset(IUIDataAccessAgent agent, System.Action<bool, string> onLoaded)
        {
            UIDataAccessAgentUtility.ProcessMessage<UIParametersReadRequestMessage, UIParametersReadResponseMessage>(agent, new UIParametersReadRequestMessage(),
                (responseMessage) =>
                {
                    // A null response counts as failure, the same as IsSucceed being false.
                    var isSucceed = responseMessage != null && responseMessage.IsSucceed;

                    if (isSucceed)
                    {
                        // Success also requires the bytes to be read back; a response that arrives
                        // but cannot be read into UIParameters.Instance still reports failure.
                        isSucceed = UIParameters.Instance.ReadFromBytes(responseMessage.BinaryValue);
                    }
                    onLoaded.Invoke(isSucceed, null);
                });
        }

        public override void SaveToDataset(IUIDataAccessAgent agent, System.Action<bool, string> onSaved)
        {
            // The whole parameter set is serialized when the request is built, so edits made after
            // this call are not part of the write.
            UIDataAccessAgentUtility.ProcessMessage<UIParametersWriteRequestMessage, UIParametersWriteResponseMessage>(agent, 
                new UIParametersWriteRequestMessage()
                {
                    BinaryValue = this.UIParameters.ConvertToBytes()
                },
                (responseMessage) =>
                {
                    var isSucceed = responseMessage != null && responseMessage.IsSucceed;
                    onSaved.Invoke(isSucceed, null);
                });
        }

        public override void LoadFromFile(string filePath, System.Action<bool, string> onLoaded)
        {
            string errorMessage;
            // UIParameterFile is given this UIParameters, so Load fills it directly and returns
            // its own error text through errorMessage.
            var file = new UIParameterFile(this.UIParameters);
            var result = file.Load(filePath, out errorMessage);
            onLoaded.Invoke(result, errorMessage);
        }

        public override void SaveToFile(string filePath, System.Action<bool, string> onSaved)
        {
            string errorMessage;
            var file = new UIParameterFile(this.UIParameters);
            var result = file.Save(filePath, out errorMessage);
            onSaved.Invoke(result, errorMessage);
        }
    }
}
