/*
 * Serves get-units requests as the first handler of the DTM chain built by DtmHandlerCreator,
 * passing every other request type to its successor. Named variables are read in one blocking call
 * on the instance data: two specific names use the PresentValue attribute and the rest use the
 * Value attribute. Each read result becomes an FCW parameter. When the adaptor has user info, the
 * user name and user level entries are filled from it if the read left them missing or without a
 * value. Read or conversion failures are rethrown as FdtOperationFailedException.
 */
using System;
using System.Collections.Generic;
using Fdt;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.Fcw.Functions.Datatypes.Messages;
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Calculations = Welbetor.IA.Fcw.Calculations;

namespace Welbetor.IA.Dtm.Fcw.Functions.DtmMessageHandlers
{
    /// <summary>
    /// Handles 'Get Units' request message.
    /// </summary>
    public class GetUnitsHandler : DtmRequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetUnitsHandler"/> class.
        /// </summary>
        /// <param name="iFunctionAdaptor">Instance of function adaptor [IN].</param>
        public GetUnitsHandler(IFunctionAdaptor iFunctionAdaptor)
            : base(iFunctionAdaptor)
        {

        }

        /// <summary>
        /// Process the request message and returns the corresponding data.
        /// </summary>
        /// <param name="requestMessage">Request message [IN]</param>
        public override FcwDtmResponseMessage ProcessDtmMessage(FcwDtmRequestMessage requestMessage)
        {
            // A null message throws here, before any successor sees it.
            if (requestMessage == null)
            {
                throw new ArgumentNullException("requestMessage");
            }

            var getUnitsRequestMessage = requestMessage.FcwRequestMessage as GetUnitsRequestMessage;

            FcwDtmResponseMessage getUnitsResponseMessage = null;

            // Non-matching request types are forwarded unchanged; at the end of the chain the
            // answer is null.
            if (getUnitsRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                else
                {
                    return null;
                }
            }

            // A matching request with no parameter list yields null, not an empty response.
            if (getUnitsRequestMessage.Parameters == null)
            {
                return null;
            }

            var readRequestInfos = new List<ReadRequestInfo>();
            foreach (var param in getUnitsRequestMessage.Parameters)
            {
                if (param != null)
                {
                    // Exact, case-sensitive name match; only these two names are read with
                    // PresentValue, every other name with Value.
                    if (param.VarName == "static_pressure_units" || param.VarName == "et_units")
                    {
                        readRequestInfos.Add(new ReadRequestInfo(Guid.NewGuid(),
                                 new Parameter(param.VarName, string.Empty), 0, DataAttributeType.PresentValue));
                    }
                    else
                    {
                    readRequestInfos.Add(new ReadRequestInfo(Guid.NewGuid(),
                             new Parameter(param.VarName, string.Empty), 0, DataAttributeType.Value));
                    }
                }

            }

            try
            {
                // Begin and End are called back to back, so this thread waits for the read to
                // finish.
                var asyncReadResult = FunctionAdaptor.InstanceDataAccess.BeginRead(readRequestInfos, null, null, null);
                var transactionResponseInfos = FunctionAdaptor.InstanceDataAccess.EndRead(asyncReadResult) as List<TransactionResponseInfo>;

                // A read result of another collection type casts to null, and the method then
                // returns null without filling in user info.
                if (transactionResponseInfos != null)
                {
                    var parameters = new List<Calculations.Datatypes.Parameter.Parameter>();
                    foreach (var transactionResponseInfo in transactionResponseInfos)
                    {
                        var info = transactionResponseInfo as ReadResponseInfo;
                        // Unusable responses still add a null placeholder, so list positions
                        // follow the read responses.
                        Calculations.Datatypes.Parameter.Parameter parameter = null;
                        if (info != null && info.Parameter != null)
                        {
                            parameter = new Calculations.Datatypes.Parameter.Parameter(info.Parameter.ID, DataConverter.ConvertToFcwData(info.DataValue));
                        }

                        parameters.Add(parameter);
                    }

                    //['DDC__FDTUserName' / 'DDC__FDTUserLevel'] value is null then fill value with UserInfo value.
                    if (FunctionAdaptor.UserInfo != null)
                    {
                        // Both the entry and its index are looked up by name. The replacement is
                        // written into the slot found by the index, or appended when there is none.
                        var fdtUserNameParam = parameters.Find(p => p != null && p.VarName == "DDC__FDTUserName");
                        var fdtUserNameParamIndex = parameters.FindIndex(p => p != null && p.VarName == "DDC__FDTUserName");

                        // Example: if the read returned DDC__FDTUserName at index 2 with a null
                        // value, index 2 gets the adaptor's user name; if no entry has that name,
                        // the new entry goes at the end of the list.
                        if (fdtUserNameParam == null || fdtUserNameParam.Value == null)
                        {
                            var userNameParam =
                                new Calculations.Datatypes.Parameter.Parameter("DDC__FDTUserName",
                                new Calculations.Datatypes.Parameter.StringValue(FunctionAdaptor.UserInfo.Name));
                            if (fdtUserNameParamIndex >= 0)
                            {
                                parameters[fdtUserNameParamIndex] = userNameParam;
                            }
                            else
                            {
                                parameters.Add(userNameParam);
                            }
                        }

                        var fdtUserLevelParam = parameters.Find(p => p != null && p.VarName == "DDC__FDTUserLevel");
                        var fdtUserLevelParamIndex = parameters.FindIndex(p => p != null && p.VarName == "DDC__FDTUserLevel");

                        // The level entry is handled the same way as the user name; an existing
                        // entry that has a value is left as read.
                        if (fdtUserLevelParam == null || fdtUserLevelParam.Value == null)
                        {
                            // The user level is stored as its integer value inside an IntValue.
                            int level = (int)FunctionAdaptor.UserInfo.Level;

                            var userLevelParam =
                                new Calculations.Datatypes.Parameter.Parameter("DDC__FDTUserLevel",
                                new Calculations.Datatypes.Parameter.IntValue(level));
                            if (fdtUserLevelParamIndex >= 0)
                            {
                                parameters[fdtUserLevelParamIndex] = userLevelParam;
                            }
                            else
                            {
                                parameters.Add(userLevelParam);
                            }
                        }
                    }

                    // The response holds the read parameters plus any user entries appended after
                    // them.
                    getUnitsResponseMessage = new FcwDtmResponseMessage(
                                                                        new GetUnitsResponseMessage(parameters));
                }
            }
            catch (Exception exception)
            {
                // Callers above catch this one type, so the inner exception is the only place the
                // original cause is kept.
                throw new FdtOperationFailedException("Reading from instance data failed.",
                                                      exception);
            }

            return getUnitsResponseMessage;
        }
    }
}
