/*
 * Sends request messages one at a time through the context's UIDataAccessAgent and hands back a
 * typed response, with an option to resend on failure. The write-protect helpers use the plain
 * overload. Each one sends its request and passes the response through ExecuteResponseCallBack. It
 * then repackages the success flag and the communication-error flag into the argument type its
 * caller expects. Results arrive only through callbacks.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;

namespace Welbetor.IA.Device.AdvFunc.UI.Extensions
{
    public static class FunctionContextExtention
    {
        /// <summary>
        /// processes the message.
        /// </summary>
        /// <typeparam name="TRequest">The type of the request.</typeparam>
        /// <typeparam name="TResponse">The type of the response.</typeparam>
        /// <param name="context">The context.</param>
        /// <param name="request">The request.</param>
        /// <param name="callback">The callback.</param>
        public static void ProcessMessage<TRequest, TResponse>(this FunctionContext context, TRequest request, Action<TResponse> callback)
            where TRequest : AdvanceFunctionRequestMessage
            where TResponse : AdvanceFunctionResponseMessage
        {
            // The agent takes a list, so the single request is wrapped in one. The callback
            // expects the response list to hold at least one entry and uses only the first.
            context.UIDataAccessAgent.ProcessMessage(new List<AdvanceFunctionRequestMessage>() { request }, (responseCollection) =>
            {
                // The as cast gives null when the response has another type, so callers must
                // handle a null TResponse.
                TResponse response = responseCollection[0] as TResponse;
                callback(response);
            });
        }

        /// <summary>
        /// Processes the message, sending it again while the response fails, at most retryCount
        /// times in all (3 gives up to three sends); the callback gets the last response.
        /// </summary>
        public static void ProcessMessage<TRequest, TResponse>(this FunctionContext context, TRequest request, Action<TResponse> callback, int retryCount)
            where TRequest : AdvanceFunctionRequestMessage
            where TResponse : AdvanceFunctionResponseMessage
        {
            context.ProcessMessage<TRequest, TResponse>(request, (TResponse response) =>
            {
                var advFuncResponse = response as AdvFuncResponseMessage;
                // A null response, or one that is not an AdvFuncResponseMessage, also counts as
                // failed and is resent. A retryCount of 1 or below means one send with no retry.
                // Each failure recurses with retryCount one lower until it reaches 1.
                if ((advFuncResponse == null || !advFuncResponse.IsSucceed) && retryCount > 1)
                {
                    // The same request instance is resent and the original callback is passed
                    // down, so the callback is called once, from the last attempt.
                    context.ProcessMessage<TRequest, TResponse>(request, callback, retryCount - 1);
                }
                else
                {
                    callback(response);
                }
            });
        }

        public static void GetWriteProtect(this FunctionContext context, Action<bool,GetDeviceWriteProtectStateArgs> callBack)
        {
            context.ProcessMessage<ReadWriteProtectRequestMessage, ReadWriteProtectResponseMessage>(new ReadWriteProtectRequestMessage(), (resp) =>
            {
                 // The lambda passed here is never null, so ExecuteResponseCallBack always calls
                 // it and callBack fires once per response.
                 resp.ExecuteResponseCallBack((result, args) =>
                        {
                            var rsArg = new GetDeviceWriteProtectStateArgs();
                            rsArg.HasCommunicatinError = args.HasCommunicatinError;
                            // On a null response IsProtected keeps its default of false, so
                            // callers must check result before trusting it.
                            if (resp != null)
                                rsArg.IsProtected = resp.IsProtected;
                            callBack(result, rsArg);
                        });
            });
        }

        public static void SetWriteProtect(this FunctionContext context, String password, Action<bool, SetWriteProtectResultArgs> callBack)
        {
          
            // The password travels in the request, while the result args carry only the
            // communication-error flag.
            context.ProcessMessage<SetWriteProtectRequestMessage, SetWriteProtectResponseMessage>(new SetWriteProtectRequestMessage() { Password = password }, (resp) =>
            {
                resp.ExecuteResponseCallBack((result, args) =>
                {
                    var rsArg = new SetWriteProtectResultArgs();
                    rsArg.HasCommunicatinError = args.HasCommunicatinError;
                    callBack(result, rsArg);
                });
            });
        }

        public static void ReleaseWriteProtect(this FunctionContext context, String password, Action<bool, ReleaseWriteProtectResultArgs> callBack)
        {
          
            context.ProcessMessage<ReleaseWriteProtectRequestMessage, ReleaseWriteProtectResponseMessage>(new ReleaseWriteProtectRequestMessage() { Password = password }, (resp) =>
            {
                resp.ExecuteResponseCallBack((result, args) =>
                {
                    var rsArg = new ReleaseWriteProtectResultArgs();
                    // Nothing on this path can cancel, so IsCanceled is set to false explicitly.
                    rsArg.IsCanceled = false;
                    rsArg.HasCommunicatinError = args.HasCommunicatinError;
                    callBack(result, rsArg);
                });
            });
        }
    }
}
