using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.OfcHandler;
using Welbetor.IA.Ofc.Datatypes.MessageInfos;
using Welbetor.IA.Ofc.Datatypes.Messages;

namespace Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.ActionHandler
{
    public partial class GetAbsoluteHandler : RequestHandler

    {
        /// <summary>
        /// One response instance is kept per handler, so every answer from this handler is the same
        /// object.
        /// </summary>
        private readonly GetAbsoluteResponseMessage getAbsoluteResponseMessage = new GetAbsoluteResponseMessage();

        public GetAbsoluteHandler(IOfcFunctionAdaptor ofcFunctionAdaptor)
            : base(ofcFunctionAdaptor)
        {
        }

        /// <summary>
        /// Answers only GetAbsoluteRequestMessage by reading the absolute/gauge selection (entry 0
        /// of the READ_ABSOLUTE_PRESSURE read); nonzero means absolute. Other requests go to the
        /// successor, or null is returned at the tail.
        /// </summary>
        public override OfcResponseMessage ProcessDtmMessage(OfcRequestMessage requestMessage)
        {
            var getAbsoluteRequestMessage = requestMessage as GetAbsoluteRequestMessage;

            if (getAbsoluteRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                return null;
            }

            var readRequestInfo = this.OfcFunctionAdaptor.GetReadRequestInfo(getAbsoluteRequestMessage.RequestId);
            List<TransactionResponseInfo> transactionResponseInfos = this.OfcFunctionAdaptor.BeginRead(readRequestInfo, null, null, null).ToList();

            // A failed or empty read leaves AbsoluteInfo as it was, so the UI keeps its pressure type.
            if (transactionResponseInfos.Count > 0 && transactionResponseInfos[0].ErrorInfo == null)
            {
                DataValue dataValue = ((ReadResponseInfo)transactionResponseInfos[0]).DataValue;
                getAbsoluteResponseMessage.AbsoluteInfo = new AbsoluteInformation
                {
                    Value = dataValue is EnumValue ? ((EnumValue)dataValue).Value.Index : Convert.ToUInt32(dataValue.Value, CultureInfo.InvariantCulture)
                };
            }

            return getAbsoluteResponseMessage;
        }
    }
}
