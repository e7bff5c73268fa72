/*
 * Answers units requests by reading the named parameters from the instance data and returning them
 * in an FCW units response. ProcessDtmMessage builds and runs the read. RetrieveInformation then
 * turns the read results into FCW parameters and fills in the FDT user name and level from the
 * adaptor's UserInfo where the data left them empty. Messages of other types go to the successor,
 * and read failures are rethrown as FdtOperationFailedException.
 */
namespace Welbetor.IA.Dtm.Fcw3.Functions.DtmMessageHandlers
{
    using Fdt;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.Dtm.Fcw.Functions.Datatypes.Messages;
    using Welbetor.IA.Dtm.Fcw3.Functions.Datatypes;
    using Welbetor.IA.Fcw.Calculations.Datatypes.Parameter;
    using Welbetor.IA.Fcw.Common.Utility;
    using Welbetor.IA.Fcw.Datatypes.Messages;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Parameter = Welbetor.IA.Fcw.Calculations.Datatypes.Parameter.Parameter;
    using StringValue = Welbetor.IA.Fcw.Calculations.Datatypes.Parameter.StringValue;
    using IntValue = Welbetor.IA.Fcw.Calculations.Datatypes.Parameter.IntValue;

    /// <summary>
    /// DTM Request Handler.
    /// </summary>
    public class GetUnitsHandler : DtmRequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the GetUnitsHandler class.
        /// </summary>
        /// <param name="iFunctionAdaptor">The FDT Function Adaptor interface.</param>
        public GetUnitsHandler(IFunctionAdaptor iFunctionAdaptor)
            : base(iFunctionAdaptor)
        {
        }

        /// <summary>
        /// Processes the DTM request message.
        /// </summary>
        /// <param name="requestMessage">The DTM request message.</param>
        /// <returns>Dtm response message instance.</returns>
        public override Fcw3DtmResponseMessage ProcessDtmMessage(Fcw3DtmRequestMessage requestMessage)
        {
            if (requestMessage == null)
            {
                throw new ArgumentNullException("requestMessage");
            }

            // A null here, for any other message type, routes the message onward; this handler
            // heads the chain that DtmExternalMessageHandler builds, so every message from there
            // passes it first.
            GetUnitsRequestMessage getUnitsRequestMsg = requestMessage.FcwRequestMessage as GetUnitsRequestMessage;
            
            Fcw3DtmResponseMessage dtmResponse = null;

            // Checking the message type.
            if (getUnitsRequestMsg == null)
            {
                // Proceed to the next handler in the chain.
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }
            }
            else
            {
                // A missing parameter list answers null rather than an empty response.
                if (getUnitsRequestMsg.Parameters == null)
                {
                    return null;
                }

                var readRequestInfoList = new List<ReadRequestInfo>();
                // Null entries are skipped; each name that is kept gets its own fresh Guid, an
                // empty second field and 0.
                foreach (var fcwParameter in getUnitsRequestMsg.Parameters)
                {
                    if (fcwParameter != null)
                    {
                        // These two names are read as their present value; every other name is
                        // read as its stored value.
                        if (fcwParameter.VarName == "static_pressure_units" || fcwParameter.VarName == "et_units")
                        {
                            readRequestInfoList.Add(new ReadRequestInfo(
                            Guid.NewGuid(),
                            new AdvanceFunction.DataTypes.Parameter(fcwParameter.VarName, string.Empty),
                            0,
                            AdvanceFunction.DataTypes.DataAttributeType.PresentValue));
                        }
                        else
                        {
                            readRequestInfoList.Add(new ReadRequestInfo(
                            Guid.NewGuid(),
                            new AdvanceFunction.DataTypes.Parameter(fcwParameter.VarName, string.Empty),
                            0,
                            AdvanceFunction.DataTypes.DataAttributeType.Value));
                        }
                    }
                }

                try
                {
                    // Read from instance data.
                    IAsyncResult readResult = this.FunctionAdaptor.InstanceDataAccess.BeginRead(readRequestInfoList, null, null, null);
                    // EndRead directly follows BeginRead, so the read completes here; a result of
                    // another type leaves the response null.
                    var readReponseInfoList = this.FunctionAdaptor.InstanceDataAccess.EndRead(readResult) as List<TransactionResponseInfo>;

                    if (readReponseInfoList != null)
                    {
                        dtmResponse = new Fcw3DtmResponseMessage(new GetUnitsResponseMessage(this.RetrieveInformation(readReponseInfoList)));
                    }
                }
                catch (Exception ex)
                {
                    // Errors from RetrieveInformation, including data conversion, are wrapped as
                    // well because they run inside the try block.
                    throw new FdtOperationFailedException("Reading from instance data failed.", ex);
                }
            }

            return dtmResponse;
        }

        /// <summary>
        /// Maps read results one to one onto FCW parameters, keeping null placeholders for entries
        /// that are not ReadResponseInfo or lack a Parameter, so the list length matches the read
        /// results.
        /// </summary>
        private List<Parameter> RetrieveInformation(List<TransactionResponseInfo> response)
        {
            List<Parameter> parameters = new List<Parameter>();

            foreach (var param in response)
            {
                ReadResponseInfo readResponseInfo = param as ReadResponseInfo;
                Parameter ddcParam = null;

                if (readResponseInfo?.Parameter != null)
                {
                    ddcParam = new Parameter(
                        readResponseInfo.Parameter.ID,
                        DataConverter.ConvertToFcwData(readResponseInfo.DataValue));
                }

                parameters.Add(ddcParam);
            }

            // Without UserInfo, the two user entries are returned exactly as read.
            if (this.FunctionAdaptor.UserInfo != null)
            {
                // Validate for FDT specific parameters.
                Parameter fdtUserName = parameters.Find(p => p !=null && p.VarName == "DDC__FDTUserName");
                // Find and FindIndex both take the first non-null match, so the entry tested and
                // the slot replaced are the same one; a name absent from the results gives -1 and
                // is left alone.
                int fdtUIndex = parameters.FindIndex(p => p != null && p.VarName == "DDC__FDTUserName");
                
                // Only an entry that is present with a null Value is replaced; for example, [X,
                // DDC__FDTUserName with no value] becomes [X, DDC__FDTUserName set to
                // UserInfo.Name], while a stored name is kept.
                if (fdtUIndex >= 0 && fdtUserName?.Value == null)
                {
                    // Update FDT User name
                    parameters[fdtUIndex] = new Parameter("DDC__FDTUserName", new StringValue(this.FunctionAdaptor.UserInfo.Name));
                }

                Parameter fdtUserLevel = parameters.Find(p => p != null && p.VarName == "DDC__FDTUserLevel");
                int fdtULIndex = parameters.FindIndex(p => p != null && p.VarName == "DDC__FDTUserLevel");

                if (fdtULIndex >= 0 && fdtUserLevel?.Value == null)
                {
                    // Update FDT User Level
                    int level = (int)this.FunctionAdaptor.UserInfo.Level;
                    parameters[fdtULIndex] = new Parameter("DDC__FDTUserLevel", new IntValue(level));
                }
            }

            return parameters;
        }
    }
}
