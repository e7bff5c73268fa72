/*
 * Answers a units request by reading the named parameters from the device, then fills in values
 * the device left empty from local sources. The four arithmetic unit parameters are read for their
 * datatype info and all others for their value, and FLOW_TRANSDUCER_BLOCK.0.CONFIG_WHO is always
 * added to the batch. After the blocking read, an empty PD_TAG takes the device tag from the
 * advance function adaptor. Empty CONFIG_WHO and DDC__FDTUserLevel values take the current user's
 * name and level. Any other message type goes to the successor.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter;
using Welbetor.IA.Dyf.Fcw.Common.Utility;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.FlowNavigator.FF.Interfaces;
using Parameter = Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter.Parameter;
using StringValue = Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter.StringValue;
using IntValue = Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter.IntValue;

namespace Welbetor.IA.Dtm.Dyf.FlowNavigator.Fcw.FF.RequestHandlers
{
    public class GetUnitsHandler : RequestHandler
    {
        /// <summary>
        /// Source of the device tag. When it is null, PD_TAG is left as the device returned it.
        /// </summary>
        private IAdvanceFunctionAdaptor ffAdvanceFunctionAdaptor;

        /// <summary>
        /// ffFunctionAdaptor is not checked here; a null one only causes the PD_TAG step to be
        /// skipped.
        /// </summary>
        public GetUnitsHandler(IFunctionAdaptor functionAdaptor, IAdvanceFunctionAdaptor ffFunctionAdaptor)
            : base(functionAdaptor)
        {
            this.ffAdvanceFunctionAdaptor = ffFunctionAdaptor;
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            GetUnitsRequestMessage requestParam = requestMessage as GetUnitsRequestMessage;
            if (requestParam == null)
            {
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            List<ReadRequestInfo> readRequests = new List<ReadRequestInfo>();

            foreach (Parameter parameter in requestParam.Parameters)
            {
                // These four unit parameters are read as their datatype info (unit list) rather than as a raw
                // value; every other parameter is read as its value.
                if(parameter.VarName == "__ARITHMETIC.0.AR_PRESSURE_UNIT" || parameter.VarName == "__ARITHMETIC.0.AR_TEMP_UNIT"
                    || parameter.VarName == "__ARITHMETIC.0.AR_DENSITY_UNIT" || parameter.VarName == "__ARITHMETIC.0.AR_VOLUME_FLOW_UNIT")
                    readRequests.Add(new ReadRequestInfo(Guid.NewGuid(), new Dtm.AdvanceFunction.DataTypes.Parameter(parameter.VarName, string.Empty), 0,
                                                                                            Dtm.AdvanceFunction.DataTypes.DataAttributeType.DatatypeInfo));
                else
                    readRequests.Add(new ReadRequestInfo(Guid.NewGuid(), new Dtm.AdvanceFunction.DataTypes.Parameter(parameter.VarName, string.Empty), 0,
                                                                                            Dtm.AdvanceFunction.DataTypes.DataAttributeType.Value));
            }

            // Because this read is always added, the response holds CONFIG_WHO whenever the device
            // returns a read result for it, even if the request did not list it.
            readRequests.Add(new ReadRequestInfo(Guid.NewGuid(), new Dtm.AdvanceFunction.DataTypes.Parameter("FLOW_TRANSDUCER_BLOCK.0.CONFIG_WHO", string.Empty), 0,
                                                                                            Dtm.AdvanceFunction.DataTypes.DataAttributeType.Value));

            IAsyncResult instAsyncResult = (this.functionAdaptor.InstanceDataAccess as IDataAccess).BeginRead(readRequests,
                null,
                null,
                null);

            List<TransactionResponseInfo> respInfos = null;
            try
            {
                // EndRead waits for the batch. An exception or a result of another type leaves
                // respInfos null, and the method then returns null.
                respInfos = (this.functionAdaptor.InstanceDataAccess as IDataAccess).EndRead(instAsyncResult) as List<TransactionResponseInfo>;
            }
            catch (Exception)
            {
            }

            if (respInfos == null || respInfos.Count < 1)
            {
                return null;
            }

            List<Parameter> responseParams = new List<Parameter>();
            // Responses that are not ReadResponseInfo are dropped, so the list can hold fewer
            // entries than the requests sent.
            foreach (TransactionResponseInfo info in respInfos)
            {
                ReadResponseInfo readResponse = info as ReadResponseInfo;
                if (readResponse != null)
                {
                    responseParams.Add(
                        new Parameter(info.Parameter.ID, DataConverter.ConvertToFcwData(readResponse.DataValue)));
                }
            }

            if (this.ffAdvanceFunctionAdaptor != null)
            {
                // Find returns null when PD_TAG was not among the results; nothing is filled in
                // then.
                Parameter param = responseParams.Find(p => { return p.VarName == "PD_TAG"; });
                // FindIndex locates the same first match as Find, so index is valid whenever param
                // is non-null.
                int index = responseParams.FindIndex(p => { return p.VarName == "PD_TAG"; });
                // Only a missing value is replaced, so a tag the device returned is kept. A null
                // DeviceTag becomes the empty string.
                if (param != null && param.Value == null)
                {
                    responseParams[index] = new Parameter("PD_TAG",
                        new StringValue(this.ffAdvanceFunctionAdaptor.DeviceTag ?? ""));
                }
            }

            if (this.functionAdaptor.UserInfo != null)
            {
                Parameter param = responseParams.Find(p => { return p.VarName == "FLOW_TRANSDUCER_BLOCK.0.CONFIG_WHO"; });
                int index = responseParams.FindIndex(p => { return p.VarName == "FLOW_TRANSDUCER_BLOCK.0.CONFIG_WHO"; });
                // The user's name is written only when the device read gave no value for
                // CONFIG_WHO.
                if (param != null && param.Value == null)
                {
                    responseParams[index] = new Parameter("FLOW_TRANSDUCER_BLOCK.0.CONFIG_WHO",
                        new StringValue(this.functionAdaptor.UserInfo.Name ));
                }


                // userLevelParam is null when DDC__FDTUserLevel was not among the results; nothing is
                // filled in then.
                Parameter userLevelParam = responseParams.Find(p => { return p.VarName == "DDC__FDTUserLevel"; });
                int userLevelIndex = responseParams.FindIndex(p => { return p.VarName == "DDC__FDTUserLevel"; });
                if (userLevelParam != null && userLevelParam.Value == null)
                {
                    // Level is cast to int so it can be carried as an IntValue.
                    int userLevel = (int)this.functionAdaptor.UserInfo.Level;
                    responseParams[userLevelIndex] = new Parameter("DDC__FDTUserLevel",
                        new IntValue(userLevel));
                }
            }

            // Entries keep the order of the read results, and each filled-in value replaces its
            // entry in place.
            return new GetUnitsResponseMessage(responseParams);
        }

    }
}
