/*
 * Handles InitializeUnitsRequestMessage by asking the host for a fixed set of unit and identity
 * parameters. It passes the returned values, together with the request's BusID and CultureID, to
 * InitializeUnits on the calculations object. GetUnits builds the query, and the reply is read
 * synchronously through BeginSendMessage followed at once by EndSendMessage. An
 * InitializeUnitsResponseMessage is returned only when the host answers with a
 * GetUnitsResponseMessage; otherwise the result is null. Requests of other types are handed to the
 * successor.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Fcw.Calculations.Datatypes.Parameter;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.ActionHandler
{
    public class InitializeUnitsHandler : RequestHandler
    {
        public InitializeUnitsHandler(IFcwCalculations iFcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(iFcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            InitializeUnitsRequestMessage initializeUnitsRequestMessage = requestMessage as InitializeUnitsRequestMessage;
            InitializeUnitsResponseMessage initializeUnitsResponseMessage = null;
            GetUnitsResponseMessage getUnitsResponseMessage = null;

            if (initializeUnitsRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            // A fresh parameter list is built for each request, so the host is always asked for
            // the same five names.
            GetUnitsRequestMessage getUnitsRequestMessage = new GetUnitsRequestMessage(GetUnits());
            var messageResult = FcwExternalMessageHandler.BeginSendMessage(getUnitsRequestMessage, null, null);
            getUnitsResponseMessage = FcwExternalMessageHandler.EndSendMessage(messageResult) as GetUnitsResponseMessage;

            // A null reply or a reply of another type skips InitializeUnits entirely, and null is
            // returned.
            if (getUnitsResponseMessage != null)
            {
                Dictionary<string, ParameterDataValue> offlineValues = new Dictionary<string, ParameterDataValue>();
                if (getUnitsResponseMessage.Parameters != null)
                {
                    foreach (Parameter parameter in getUnitsResponseMessage.Parameters)
                    {
                        if (parameter != null)
                        {
                            // Values are keyed by VarName, so a repeated name keeps the last
                            // value; null entries are ignored.
                            offlineValues[parameter.VarName] = parameter.Value;
                        }
                    }
                }

                // Called even if the reply had no parameter list, in which case the dictionary is
                // empty.
                FcwCalculations.InitializeUnits(offlineValues, initializeUnitsRequestMessage.BusID, initializeUnitsRequestMessage.CultureID);
                initializeUnitsResponseMessage = new InitializeUnitsResponseMessage();
            }

            return initializeUnitsResponseMessage;
        }

        /// <summary>
        /// Returns five parameters in this order. static_pressure_units and et_units are typed as
        /// enumerators. tag, DDC__FDTUserLevel and DDC__FDTUserName are strings whose values are
        /// empty in the request.
        /// </summary>
        private List<Parameter> GetUnits()
        {
            List<Parameter> parameters = new List<Parameter>();

            // The DatatypeInfo marks the parameter as an enumerator. The FcwEnumInfo below is
            // attached to that same info object through its Value property.
            FcwDataTypeInfoValue staticPressureUnitsTypeInfo = new FcwDataTypeInfoValue(new DatatypeInfo(ParameterDataValueType.Enumerator));
            // The unit enums are given number enumeration info so the host can describe
            // their values.
            staticPressureUnitsTypeInfo.Value.Enumerator = new FcwEnumInfo(FcwEnumType.NumberEnumerator, ParameterDataValueType.Enumerator, null);
            parameters.Add(new Parameter("static_pressure_units", staticPressureUnitsTypeInfo));

            FcwDataTypeInfoValue expectedTemperatureUnitsTypeInfo = new FcwDataTypeInfoValue(new DatatypeInfo(ParameterDataValueType.Enumerator));
            expectedTemperatureUnitsTypeInfo.Value.Enumerator = new FcwEnumInfo(FcwEnumType.NumberEnumerator, ParameterDataValueType.Enumerator, null);
            parameters.Add(new Parameter("et_units", expectedTemperatureUnitsTypeInfo));

            parameters.Add(new Parameter("tag", new StringValue(String.Empty)));

            parameters.Add(new Parameter("DDC__FDTUserLevel", new StringValue(String.Empty)));

            parameters.Add(new Parameter("DDC__FDTUserName", new StringValue(String.Empty)));

            return parameters;
        }
    }
}
