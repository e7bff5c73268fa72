/*
 * Answers a get-parameter-value request from the shared parameter table without any device access.
 * Each requested name is looked up in the table, and its current value is copied into the response
 * in request order. A null, empty or failing request yields a failed response, and a request of
 * another type yields null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.DRS.Service.Datatypes.Messages;
using Welbetor.IA.DRS.Service.Datatypes.Parameter;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;

namespace Welbetor.IA.Dtm.DRS.Service.BL.MessageHandlers
{
    /// <summary>
    /// Handler to handle get parameter value request message
    /// </summary>
    class GetParameterValueRequestHandler : DRSServiceRequestHandler
    {
        public ServiceParameterTable ParameterTable
        {
            get;
            set;
        }

        public GetParameterValueRequestHandler(IFunctionAdaptor functionAdaptor, ServiceParameterTable parameterTable)
            : base(functionAdaptor)
        {
            ParameterTable = parameterTable;
        }

        /// <summary>
        /// Process GetParameterValueRequestMessage
        /// </summary>
        /// <param name="requestMessage">GetParameterValueRequestMessage</param>
        /// <returns>Response Message</returns>
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            GetParameterValueRequestMessage getPolicyMessage = requestMessage as GetParameterValueRequestMessage;
            if (getPolicyMessage != null)
            {
                try
                {
                    // An absent or empty name list skips the lookup and falls through to the
                    // failed response below.
                    if (getPolicyMessage.Parameters != null && getPolicyMessage.Parameters.Count() > 0)
                    {
                        return GetParametersValue(getPolicyMessage.Parameters);
                    }
                }
                catch
                {
                }
                // Also returned when the lookup throws outside the inner try, for example on a
                // null variable list.
                return new GetParameterValueResponseMessage() { IsSucceed = false };
            }
            else
                return null;
        }

        /// <summary>
        /// Get parameters value from the parameter table
        /// </summary>
        /// <param name="names">Parameter names</param>
        /// <returns>Parameter value</returns>
        private AdvanceFunctionResponseMessage GetParametersValue(List<string> names)
        {
            GetParameterValueResponseMessage response = new GetParameterValueResponseMessage()
            {
                IsSucceed = false,
                Values = new List<ParameterDataValue>()
            };
            // FirstOrDefault matches the exact name, so the first match wins among duplicate table
            // entries and an unknown name gives null.
            var parameters = (from p in names
                              select ParameterTable.Variables.FirstOrDefault(t => t.Name == p)).ToArray();
            bool isSucceed = true;
            try
            {
                // Values are added in order until one fails. For example, with names A, X, B where
                // X is not in the table, the null entry throws, so Values holds only A's value and
                // IsSucceed is false.
                foreach (var parameter in parameters)
                {
                    response.Values.Add(parameter.ParameterValue);
                }
            }
            catch
            {
                isSucceed = false;
            }
            response.IsSucceed = isSucceed;
            return response;
        }
    }
}
