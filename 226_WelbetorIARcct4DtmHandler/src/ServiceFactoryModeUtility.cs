using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.Dtm.Handler
{
    /// <summary>
    /// Provide support methods for Factory and Service mode
    /// </summary>
    public static class ServiceFactoryModeUtility
    {
        /// <summary>
        /// Turn the device into Service mode
        /// </summary>
        public static bool EnterServiceMode(IFunctionAdaptor adaptor)
        {
            var requests = new List<WriteRequestInfo>()
            {
                new WriteRequestInfo(Guid.NewGuid(), new Parameter("PROTECTION_key_code", "")) { Value = new UIntValue(21325) }
            };
            // EndWrite blocks until the write finishes, so each method returns synchronously.
            var writeResult = adaptor.DeviceDataAccess.BeginWrite(requests, null, null, null);
            List<TransactionResponseInfo> retResult = adaptor.DeviceDataAccess.EndWrite(writeResult).ToList();
            // True only when no response carries ErrorInfo. An empty response list also counts as
            // success.
            return !retResult.Exists(resp => resp.ErrorInfo != null);
        }

        /// <summary>
        /// Turn the device into the Factory mode
        /// </summary>
        public static bool EnterFactoryMode(IFunctionAdaptor adaptor)
        {
            var requests = new List<WriteRequestInfo>()
            {
                new WriteRequestInfo(Guid.NewGuid(), new Parameter("PROTECTION_key_code", "")) { Value = new UIntValue(17997) }
            };
            var writeResult = adaptor.DeviceDataAccess.BeginWrite(requests, null, null, null);
            List<TransactionResponseInfo> retResult = adaptor.DeviceDataAccess.EndWrite(writeResult).ToList();
            return !retResult.Exists(resp => resp.ErrorInfo != null);
        }

        /// <summary>
        /// Terminates the factory and service mode
        /// </summary>
        public static bool DisableServiceFactoryFunctions(IFunctionAdaptor adaptor)
        {
            var requests = new List<WriteRequestInfo>()
            {
                new WriteRequestInfo(Guid.NewGuid(), new Parameter("PROTECTION_key_code", "")) { Value = new UIntValue(0) }
            };
            var writeResult = adaptor.DeviceDataAccess.BeginWrite(requests, null, null, null);
            List<TransactionResponseInfo> retResult = adaptor.DeviceDataAccess.EndWrite(writeResult).ToList();
            return !retResult.Exists(resp => resp.ErrorInfo != null);
        }

        /// <summary>
        /// Terminates the factory and service mode after a request failed: a device that fails here
        /// too is only logged, so the caller's failure response still goes back.
        /// </summary>
        public static void DisableServiceFactoryFunctionsAfterFailure(IFunctionAdaptor adaptor)
        {
            try
            {
                DisableServiceFactoryFunctions(adaptor);
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
            }
        }
    }
}
