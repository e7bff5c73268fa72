/*
 * Answers device-information requests by calling the subclass's ReadDeviceInformation and copying
 * its success flag, nested info dictionaries, integrity flag and error into a
 * DeviceInformationResponseMessage. Other message types get null, and an exception during the read
 * produces a reply with only IsSucceed false. The adaptor set in the constructor gives the
 * inherited logging helpers their TraceLogger.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;

using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.BL;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{    
    /// <summary>
    /// The Device Information request handler.
    /// </summary>
    public abstract class DeviceInformationRequestHandler : MaintenanceRequestHandler
    {
        /// <summary>
        /// Read DeviceInformation.
        /// </summary>
        protected abstract bool ReadDeviceInformation(out Dictionary<string, Dictionary<string,string>> infos, out ParameterAccessError error, out bool isIntegral);

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceInformationRequestHandler"/> class.
        /// </summary>
        /// <param name="componentAdaptor">
        /// The component Adaptor.
        /// </param>
        public DeviceInformationRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            // When the adaptor is null, the inherited TraceLogger is null and every logging helper
            // writes nothing.
            this.ComponentAdaptor = componentAdaptor;
        }

        /// <summary>
        /// Process the request message from DD block
        /// </summary>
        /// <param name="requestMessage">
        /// The message.
        /// </param>
        /// <returns>
        /// The <see cref="AdvanceFunctionResponseMessage"/>.
        /// </returns>
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            // A null message or any other type returns null without calling the read.
            if (requestMessage is DeviceInformationRequestMessage)
            {
                try
                {
                    Dictionary<string, Dictionary<string, string>> infos = null;
                    // These starting values are always replaced, because the override must assign
                    // every out parameter before it returns normally.
                    bool isIntegral = true;
                    ParameterAccessError error = null;
                    bool result = ReadDeviceInformation(out infos, out error, out isIntegral);
                    return new DeviceInformationResponseMessage()
                    {
                        IsSucceed = result,
                        DevicenInfos = infos,
                        IsIntegral = isIntegral,
                        ErrorInfo = error
                    };
                }
                catch
                {
                }
                // This is reached only when the read throws. The exception is dropped, and
                // DevicenInfos, IsIntegral and ErrorInfo keep the response type's defaults.
                return new DeviceInformationResponseMessage()
                {
                    IsSucceed = false
                };
            }
            else
            {
                return null;
            }
        }
    }
}
