/*
 * Builds the table that routes each incoming request message type to the handler that serves it
 * for a HART verification device. The constructor creates one parameter set, one enum converter
 * and one dataset converter and shares them among the handlers it registers. Every handler talks
 * to the device through the same parameter accessor. AddMessageHandler lets an owner add or
 * replace entries after construction.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.Device.AdvFunc.BL;
using Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART;
using Welbetor.IA.Dtm.VerificationTool.BL.CA.HART.Parameters;
using Welbetor.IA.Dtm.VerificationTool.BL.HART;
using Welbetor.IA.Dtm.VerificationTool.BL.HART.MessageHandlers;
using StandardMessage = Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using VerificationMessage = Welbetor.IA.VerificationTool.Datatypes.Messages;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.VerificationTool.BL.MessageHandlers;

namespace Welbetor.IA.Dtm.VerificationTool.BL.CA.HART
{
    public class MessageHandlerManager : AdvFuncMessageHandlerManager
    {
        public override System.Collections.Generic.Dictionary<System.Type, AdvFuncMessageRequestHandler> RequestHandlers
        {
            get { return requestHandlers; }
        }

        /// <summary>
        /// One handler per message type.
        /// </summary>
        Dictionary<Type, AdvFuncMessageRequestHandler> requestHandlers = new Dictionary<Type, AdvFuncMessageRequestHandler>();
        public MessageHandlerManager(HartParameterAccessor parameterAccessor)
        {
            // This single HartParameters is both the dataset converter's parameter provider and
            // the parameter source for the VF read and write handlers, so all of them see the same
            // definitions.
            HartParameters hartParameter = new HartParameters();
            EnmuParameterConvertor entmuParameterConvertor = new EnmuParameterConvertor();
            // The same converter is attached to both the save and the load dataset handlers, so
            // stored and restored values follow one conversion rule.
            DatasetDataConverter datasetDataConverter = new DatasetDataConverter { ParameterProvider = hartParameter };

            //
            // Common messages.
            // 公用报文处理
            //
            this.RequestHandlers.Add(typeof(StandardMessage.GetDeviceInfoFromDeviceRequestMessage),
                new MessageHandlers.HartReadDeviceTypeIDRequestHandler(parameterAccessor));

            // Every registration in this constructor uses Dictionary.Add, which throws
            // ArgumentException on a repeated type. Each type may therefore appear only once here;
            // later changes go through AddMessageHandler.
            this.RequestHandlers.Add(typeof(StandardMessage.GetOnlineStateRequestMessage),
                new GetOnlineStateRequestHandler(parameterAccessor));

            // Activation also receives LicenseKeyDefinition.LicenseKey and a new
            // RegistryUtilility, beyond the accessor.
            this.RequestHandlers.Add(
                typeof(StandardMessage.ActivateRequestMessage),
                new VerificationToolActivateDtmRequestHandler(parameterAccessor, LicenseKeyDefinition.LicenseKey, new RegistryUtilility()));

            //
            // Service function message handelers.
            //
            this.RequestHandlers.Add(typeof(StandardMessage.ReadParameterRequestMessage),
                new ReadParameterRequestHandler(parameterAccessor));
            this.RequestHandlers.Add(typeof(StandardMessage.WriteParameterRequestMessage),
                new WriteParameterRequestHandler(parameterAccessor));
            this.RequestHandlers.Add(typeof(VerificationMessage.VerificationResultReadRequestMessage), new VerificationResultReadRequestHandler(parameterAccessor));
            this.RequestHandlers.Add(typeof(VerificationMessage.VerificationResultWriteRequestMessage), new VerificationResultWriteRequestHandler(parameterAccessor));
            this.RequestHandlers.Add(typeof(StandardMessage.SaveToDatasetRequestMessage),
                new SaveToDatasetRequestHandler(parameterAccessor)
                {
                    DatasetDataConverter = datasetDataConverter
                });
            this.RequestHandlers.Add(typeof(StandardMessage.LoadFromDatasetRequestMessage),
                new LoadFromDatasetRequestHandler(parameterAccessor)
                {
                    DatasetDataConverter = datasetDataConverter
                });
            // The VF read and write handlers share hartParameter and the enum converter, which
            // passes raw enum numbers through unchanged.
            this.RequestHandlers.Add(
                typeof(global::Welbetor.IA.VerificationTool.Datatypes.Messages.ReadVFParameterRequestMessage),
                new HartReadVFParameterRequestHandler(parameterAccessor, hartParameter, entmuParameterConvertor));

            this.RequestHandlers.Add(
                typeof(global::Welbetor.IA.VerificationTool.Datatypes.Messages.WriteVFParameterRequestMessage),
                new HartWriteVFParameterRequestHandler(parameterAccessor, hartParameter, entmuParameterConvertor));
        }

        public void AddMessageHandler(Type type, AdvFuncMessageRequestHandler handler)
        {
            // Overwrites an existing entry instead of calling Add, so a type already set by the
            // constructor gets its handler swapped rather than throwing.
            if (this.RequestHandlers.ContainsKey(type))
            {
                RequestHandlers[type] = handler;
            }
            else
            {
                RequestHandlers.Add(type, handler);
            }
        }
    }
}
