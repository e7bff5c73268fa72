/*
 * Turns a device response message into one call of an ExecuteActionCallback, which reports success
 * and whether a failure came from a network error. ExecuteResponseCallBack is the public entry
 * point. The private helpers read ErrorInfo and treat a null response or a null ErrorInfo as no
 * error.
 */
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.UI.Model;

namespace Welbetor.IA.Device.AdvFunc.UI.Extensions
{
    public static class AdvFuncResponseMessageExtention
    {
        /// <summary>
        /// Determines whether [has communication error].
        /// </summary>
        /// <param name="response">The response.</param>
        /// <returns>
        ///   <c>true</c> if [has communication error] [the specified response]; otherwise, <c>false</c>.
        /// </returns>
        private static bool HasCommunicationError(this AdvFuncResponseMessage response)
        {
            // True only when ErrorInfo reports NW; any other error code makes a plain failure, not
            // a communication error.
            return response != null &&
                response.ErrorInfo != null &&
                response.ErrorInfo.Error == DataAccessError.NW;
        }

   
        private static bool HasError(this AdvFuncResponseMessage response)
        {
            return response != null &&
                response.ErrorInfo != null &&
                response.ErrorInfo.Error != DataAccessError.OK;
        }

        public static void ExecuteResponseCallBack(this AdvFuncResponseMessage response, ExecuteActionCallback callBack)
        {
            // With no callback there is nobody to notify, so the response is ignored.
            if (callBack != null)
            {
                if (response != null)
                {
                    // Only IsSucceed decides success; ErrorInfo is read only on the failure path.
                    if (response.IsSucceed)
                    {
                        callBack(true, new ExecuteActionCallbackArgs() { HasCommunicatinError = false });
                    }
                    else
                    {
                       
                        callBack(false, new ExecuteActionCallbackArgs() { HasCommunicatinError = response.HasCommunicationError() });
                    }
                }
                else
                {
                    // A missing response is reported as a failure but not as a communication
                    // error.
                    callBack(false, new ExecuteActionCallbackArgs() { HasCommunicatinError = false });
                }
            }
        }

    }
}
