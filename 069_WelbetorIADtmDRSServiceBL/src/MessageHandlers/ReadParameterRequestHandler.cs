/*
 * Serves a read-parameter request by reading each named parameter from the device into the shared
 * parameter table, one at a time, through ReadParameterHandler. The response reports only success
 * or the first error. The values themselves stay on the table's parameter objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Fdt;
using Fdt.Dtm;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.DRS.Service.Datatypes.Messages;
using Welbetor.IA.DRS.Service.Datatypes.Parameter;

namespace Welbetor.IA.Dtm.DRS.Service.BL.MessageHandlers
{
    /// <summary>
    /// Handler to handle read parameter request message
    /// </summary>
    class ReadParameterRequestHandler : DRSServiceRequestHandler
    {
        public ServiceParameterTable ParameterTable
        {
            get;
            set;
        }

        public ReadParameterRequestHandler(IFunctionAdaptor functionAdaptor, ServiceParameterTable parameterTable)
            : base(functionAdaptor)
        {
            ParameterTable = parameterTable;
        }

        /// <summary>
        /// Process ReadParameterRequestMessage
        /// </summary>
        /// <param name="requestMessage">ReadParameterRequestMessage</param>
        /// <returns>ReadParameterResponseMessage</returns>
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            ReadParameterRequestMessage readParameterMessage = requestMessage as ReadParameterRequestMessage;
            if (readParameterMessage != null)
            {
                try
                {
                    // A null or empty name list gives a failed response without reading anything.
                    if (readParameterMessage.Parameters != null && readParameterMessage.Parameters.Count() > 0)
                    {
                        // Exceptions from ReadParameters reach the catch below and give a failed
                        // response without ErrorInfo; a name missing from the table is one such
                        // case.
                        return ReadParameters(readParameterMessage.Parameters);
                    }
                }
                catch
                {
                }
                return new ReadParameterResponseMessage() { IsSucceed = false };
            }
            else
                return null;
        }

        /// <summary>
        /// Read parameters from device and fill in the ValueTable
        /// </summary>
        /// <param name="names">Parameter names</param>
        /// <returns>response message telling whether the read succeeded</returns>
        private AdvanceFunctionResponseMessage ReadParameters(List<string> names)
        {
            ReadParameterResponseMessage response = new ReadParameterResponseMessage() { IsSucceed = false };
            // Unknown names map to null, and duplicate names are read twice.
            var toBeReadParameters = (from p in names
                                      select ParameterTable.Variables.FirstOrDefault(t => t.Name == p)).ToArray();
            bool isSucceed = true;
            // Reading stops at the first failure. For example, with A, B, C where B fails, A keeps
            // its new value, B's ErrorInfo goes into the response, C is not read, and IsSucceed is
            // false.
            foreach (var parameterItem in toBeReadParameters)
            {
                // A fresh handler is created for each parameter; it holds no state between reads.
                ReadParameterHandler handler = new ReadParameterHandler();
                isSucceed = handler.ReadParameter(parameterItem, this.functionAdaptor);
                if (!isSucceed)
                {
                    response.ErrorInfo = parameterItem.ErrorInfo;
                    break;
                }
            }
            response.IsSucceed = isSucceed;
            return response;
        }
    }
}
