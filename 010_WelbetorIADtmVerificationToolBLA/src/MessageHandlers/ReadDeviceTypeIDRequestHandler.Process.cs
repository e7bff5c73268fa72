using System;
using System.Collections.Generic;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.VerificationTool.Datatypes.Messages;

namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.MessageHandlers
{
    internal partial class ReadDeviceTypeIDRequestHandler
    {
        /// <summary>
        /// Answers a ReadDeviceTypeIDRequestMessage: the device type and software revision come from
        /// the DTM runtime information, the device ID is read from the device. Returns null for
        /// other message types; a failed read or any exception gives IsSucceed false.
        /// </summary>
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            ReadDeviceTypeIDRequestMessage deviceRequestMessage = requestMessage as ReadDeviceTypeIDRequestMessage;
            if (deviceRequestMessage != null)
            {
                try
                {
                    ReadDeviceTypeIDResponseMessage responseMessage = new ReadDeviceTypeIDResponseMessage() { IsSucceed = false };
                    responseMessage.DeviceType = VerificationToolDtmFunction.GetDeviceTypeID();
                    responseMessage.DeviceRev = VerificationToolDtmFunction.GetDeviceRevision();
                    if (VerificationToolDtmFunction.ReadParameter(new List<string>() { "DeviceID" }))
                    {
                        DataValue deviceID = VerificationToolDtmFunction.GetParameterValue("DeviceID");
                        responseMessage.DeviceID = deviceID == null ? string.Empty : Convert.ToString(deviceID.Value);
                        responseMessage.IsSucceed = true;
                    }
                    else
                    {
                        responseMessage.ErrorInfo = VerificationToolDtmFunction.GetParameterDataErrorInfo("DeviceID");
                    }

                    return responseMessage;
                }
                catch
                { }

                return new ReadDeviceTypeIDResponseMessage() { IsSucceed = false };
            }

            return null;
        }
    }
}
