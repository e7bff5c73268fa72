using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Fcw.Calculations.Datatypes.Parameter;
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.FlowNavigator.FF.Interfaces;
using DataAttributeType = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataAttributeType;
using Parameter = Welbetor.IA.Fcw.Calculations.Datatypes.Parameter.Parameter;
using StringValue = Welbetor.IA.Fcw.Calculations.Datatypes.Parameter.StringValue;

namespace Welbetor.IA.Dtm.FlowNavigator.Fcw.FF.Handlers
{
    /// <summary>
    /// Class to get units for the parameter
    /// </summary>
    public class GetUnitsHandler : RequestHandler
    {
        //The variable to handle ff advance function methods
        private IAdvanceFunctionAdaptor ffAdvanceFunctionAdaptor;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="functionAdaptor">The DTM object which will be used for callback operation:reading,writting data to or from device</param>
        /// <param name="ffFunctionAdaptor">The DTM object which specific for FF devices</param>
        public GetUnitsHandler(IFunctionAdaptor functionAdaptor, IAdvanceFunctionAdaptor ffFunctionAdaptor)
            : base(functionAdaptor)
        {
            this.ffAdvanceFunctionAdaptor = ffFunctionAdaptor;           
        }

        /// <summary>
        /// Procees the messages and read the values from the Ff device.
        /// </summary>
        /// <param name="requestMessage">Request as instance of FCW request message</param>
        /// <returns>It returns the response as an instance of FCW response message</returns>
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            // A request of any other type is passed down the chain; the last handler with no
            // successor answers null.
            GetUnitsRequestMessage parameterRequestMessage = requestMessage as GetUnitsRequestMessage;

            if (null == parameterRequestMessage)
            {
                if (null != Successor)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                return null;
            }

            // A get-units request without a parameter list gets no response and is not passed on.
            if (null == parameterRequestMessage.Parameters)
                return null;

            // One read request is built per non-null parameter, each with a fresh Guid, so the
            // results can hold one entry per requested name.
            List<ReadRequestInfo> readRequests = new List<ReadRequestInfo>();

            foreach (Parameter parameter in parameterRequestMessage.Parameters)
            {
                if (null != parameter)
                {
                    // These two unit parameters are read by their Value attribute, and every other
                    // parameter by its Active attribute.
                    if (parameter.VarName == "static_pressure_units" ||
                        parameter.VarName == "et_units")
                    {
                        readRequests.Add(new ReadRequestInfo(Guid.NewGuid(), new AdvanceFunction.DataTypes.Parameter(parameter.VarName, string.Empty), 0, DataAttributeType.Value));
                    }
                    else
                    {
                        readRequests.Add(new ReadRequestInfo(Guid.NewGuid(), new AdvanceFunction.DataTypes.Parameter(parameter.VarName, string.Empty), 0, DataAttributeType.PresentValue));
                    }
                }
            }

            // The read is started and then awaited at once, so this handler blocks until the
            // device answers.
            IAsyncResult asyncResult = functionAdaptor.InstanceDataAccess.BeginRead(readRequests, null, null, null);
            List<TransactionResponseInfo> results = null;

            // Any failure in EndRead leaves results null, which makes the whole request answer
            // null instead of throwing up the chain.
            try
            {
                results = functionAdaptor.InstanceDataAccess.EndRead(asyncResult) as List<TransactionResponseInfo>;
            }
            catch (Exception)
            {
            }
            if (null == results)
            {
                return null;
            }

            List<Parameter> readParameters = new List<Parameter>();
            // Responses that are not read responses, or that carry no parameter, are dropped, so
            // the returned list can be shorter than the request.
            foreach (TransactionResponseInfo transactionResponse in results)
            {
                ReadResponseInfo readResponseInfo = transactionResponse as ReadResponseInfo;
                if ((readResponseInfo != null) && (readResponseInfo.Parameter != null))
                {
                    // Each result is keyed by the response parameter's ID and its value is
                    // converted from FDT data to FCW data.
                    readParameters.Add(new Parameter(readResponseInfo.Parameter.ID, DataConverter.ConvertToFcwData(readResponseInfo.DataValue)));
                }
            }

            // This branch only fills in a missing tag and never overwrites a value read from the
            // device.
            if (null != ffAdvanceFunctionAdaptor)
            {
                Parameter pdTagParameter = readParameters.Find(p => p.VarName == "PD_TAG");
                int pdTagIndex = readParameters.FindIndex(p => p.VarName == "PD_TAG");
                //It is to handle Ff compare where listbox cannot handle null elements. Add the tag only if it is null.
                if (null != pdTagParameter && null == pdTagParameter.Value)
                {
                    // The tag falls back to an empty string so the list never gets a null value
                    // here; the index is valid because Find above found the same entry.
                    readParameters[pdTagIndex] = new Parameter("PD_TAG", new StringValue((ffAdvanceFunctionAdaptor.DeviceTag ?? string.Empty)));
                }
            }            

            // Without user info from the frame application, the user fields are left exactly as
            // read.
            if(null != functionAdaptor.UserInfo)
            {
                //Set this value in the parameter list if it has no value
                Parameter userName = readParameters.Find(p => p.VarName == "FLOW_TRANSDUCER_BLOCK.0.CONFIG_WHO");
                // Find and FindIndex both return the first match, so the index points at the entry
                // checked on the next line.
                int userNameIndex = readParameters.FindIndex(p => p.VarName == "FLOW_TRANSDUCER_BLOCK.0.CONFIG_WHO");
                if (null != userName && userName.Value == null)
                {
                    // An empty CONFIG_WHO entry is replaced in place by one named DDC__FDTUserName
                    // that holds the current user's name.
                    readParameters[userNameIndex] = new Parameter("DDC__FDTUserName", new StringValue(functionAdaptor.UserInfo.Name));
                }

                Parameter userLevel = readParameters.Find(p => p.VarName == "DDC__FDTUserLevel");
                int userLevelIndex = readParameters.FindIndex(p => p.VarName == "DDC__FDTUserLevel");
                if (null != userLevel && userLevel.Value == null)
                {
                    readParameters[userLevelIndex] = new Parameter("DDC__FDTUserLevel", new Welbetor.IA.Fcw.Calculations.Datatypes.Parameter.IntValue((int)functionAdaptor.UserInfo.Level));

                }

            }


            // An empty list is still returned as a response when nothing could be read.
            return new GetUnitsResponseMessage(readParameters);
        }
    }
}
