using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Fdt;
using Fdt.Dtm;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Dtm.Message.EventManagement.Request;
using Welbetor.IA.Rcct.Dtm.Message.EventManagement.Response;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
using Welbetor.IA.Rcct4.Dtm.Function.Verification;
using Welbetor.IA.Rcct4.Dtm.Handler;
using Welbetor.IA.Rcct4.Dtm.Handler.DownloadParameters;
using Welbetor.IA.Rcct4.Dtm.Handler.EventManagement;
using Welbetor.IA.Rcct4.Dtm.HandlerCreator;
using Welbetor.IA.Rcct4.Dtm.Parameters;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Rcct4 parts 224 (VerificationDtmFunction3), 233 (handler creators), 234 (embedded parameter
    /// configuration) and 230 (event status handler), run against the parameter memory of StoreAdaptor.
    /// </summary>
    public class Rcct4DtmFunctionTests
    {
        private const string Verification3Resource = "Welbetor.IA.Rcct4.Dtm.Parameters.ParameterConfig.VerificationParameters3.xml";

        [Fact]
        public void EmbeddedVerificationParametersResolveIdsToDeviceNamesAndRejectUnknownIds()
        {
            RcctParameterConfiguration config = ParametersConfigUtility.GetParams<RcctParameterConfiguration>(Verification3Resource);

            Assert.Equal("ICA2136_ExtendedModelCode_1", config.GetSpecificParameter((int)RcctDtmParameter.ICA2136_ExtendedModelCode_1).ID);
            Assert.ThrowsAny<Exception>(() => config.GetSpecificParameter(1234567));
        }

        [Fact]
        public void VerificationFunctionAnswersACurrentResultNumberRequestFromTheDevice()
        {
            var adaptor = new StoreAdaptor();
            // TUHC_RESULT_current_result_number is parameter 7002071 of VerificationParameters3.xml.
            adaptor.Store.Values["TUHC_RESULT_current_result_number"] = new IntValue(7);
            var function = new VerificationDtmFunction3();
            function.Initialize(adaptor);

            IAsyncResult pending = function.BeginSendMessages(new FdtList<DtmRequestMessage> { new ReadCurrentResultNoRequestMessage(Guid.NewGuid()) }, null, null, null);
            FdtList<DtmResponseMessage> responses = function.EndSendMessages(pending);

            var response = Assert.IsType<ReadCurrentResultNoResponseMessage>(Assert.Single(responses));
            Assert.True(response.IsSuccessed);
            Assert.Equal(7, response.TuHCCurrentResultNumber);
            // Service mode was entered (21325) and left again (0) around the read.
            Assert.Equal(0u, adaptor.Store.Values["PROTECTION_key_code"].Value);
        }

        [Fact]
        public void DownloadUserParametersChainRestoresThenConfirmsThenReadsConfiguration()
        {
            var config = new RcctConfigParametersConfiguration();
            DtmRequestHandler head = new DownloadUserParametersHandlerCreator(new StoreAdaptor(), config).GetMessageHandler();

            var chain = new List<DtmRequestHandler>();
            for (DtmRequestHandler h = head; h != null; h = h.Successor)
            {
                chain.Add(h);
            }

            Assert.Equal(
                new[] { typeof(DownloadUserParametersRequestHandler), typeof(ConfirmedUserParamDownloadRequestHandler), typeof(DeviceConfigurationDataRequestHandler) },
                chain.Select(h => h.GetType()));
            Assert.All(chain, h => Assert.Same(config, h.ConfigParameter));
        }

        [Fact]
        public void EventStatusIsTheMaskedBitOfTheStatusVariableAndAFailedReadIsAnError()
        {
            var adaptor = new StoreAdaptor();
            var bits = new BitArray(16);
            bits[4] = true;
            adaptor.Store.Values["EVENT_STATUS_1"] = new BinaryBitArrayValue(bits);
            var handler = new EventManagementStatusRequestHandler();
            handler.Init(adaptor, (RcctEventParametersConfiguration)null);

            var set = new RCCTEventParametersInfo { EventStatusDDVariable = "EVENT_STATUS_1", StatusBitValue = "0x0010" };
            var clear = new RCCTEventParametersInfo { EventStatusDDVariable = "EVENT_STATUS_1", StatusBitValue = "0x0020" };
            var read = (EventStatusResponseMessage)handler.ProcessDtmMessage(
                new EventStatusRequestMessage(Guid.NewGuid(), default(EventType), new List<RCCTEventParametersInfo> { set, clear }));

            Assert.False(read.HasError);
            Assert.True(read.ParameterList[0].Status);
            Assert.False(read.ParameterList[1].Status);

            var unreadable = new RCCTEventParametersInfo { EventStatusDDVariable = "NO_SUCH_VARIABLE", StatusBitValue = "0x0010" };
            var failed = (EventStatusResponseMessage)handler.ProcessDtmMessage(
                new EventStatusRequestMessage(Guid.NewGuid(), default(EventType), new List<RCCTEventParametersInfo> { unreadable }));

            Assert.True(failed.HasError);
        }
    }
}
