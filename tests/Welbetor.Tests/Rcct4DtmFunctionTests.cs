/*
 * Exercises the Rcct4 verification function, its request handlers, the handler-creator chains and
 * the backup file serialization against in-memory parameter stores. Each test builds an adaptor,
 * seeds the stored values a handler will read, initializes the handler or function with a
 * parameter configuration and sends one request. It then checks both the response and what was
 * left written in the store. ReadlessStore stands for a device whose reads all throw, so tests can
 * check that handlers still return, report failure and leave the protection key at zero. Several
 * tests load the same embedded verification parameter table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Fdt;
using Fdt.Dtm;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes.Download;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Request;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Response;
using Welbetor.IA.Rcct.Dtm.Message.EventManagement.Request;
using Welbetor.IA.Rcct.Dtm.Message.EventManagement.Response;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
using Welbetor.IA.Rcct4.Dtm.Function.Verification;
using Welbetor.IA.Rcct4.Dtm.Handler;
using Welbetor.IA.Rcct4.Dtm.Handler.Concentration;
using Welbetor.IA.Rcct4.Dtm.Handler.DownloadParameters;
using Welbetor.IA.Rcct4.Dtm.Handler.EventManagement;
using Welbetor.IA.Rcct4.Dtm.Handler.Verification;
using Welbetor.IA.Rcct4.Dtm.HandlerCreator;
using Welbetor.IA.Rcct4.Dtm.Parameters;
using Welbetor.IA.Rcct4.Message.Request;
using Xunit;
using BackupParametersRequestHandler = Welbetor.IA.Rcct4.Dtm.Handler.BackUpParameters.BackupParametersRequestHandler;

namespace Welbetor.Tests
{
    /// <summary>
    /// Rcct4 parts 224 (VerificationDtmFunction3), 232 (verification handlers), 233 (handler creators),
    /// 234 (embedded parameter configuration), 230 (event status handler), 227 (backup), 214 (the backup
    /// file) and 228 (RCCT3 advanced write), run against the parameter memory of StoreAdaptor or of a
    /// device that fails (ReadlessStore).
    /// </summary>
    public class Rcct4DtmFunctionTests
    {
        /// <summary>
        /// Manifest resource name of the embedded verification table. Handlers initialized with it
        /// resolve enum ids to device variable names from this one file.
        /// </summary>
        private const string Verification3Resource = "Welbetor.IA.Rcct4.Dtm.Parameters.ParameterConfig.VerificationParameters3.xml";

        [Fact]
        public void EmbeddedVerificationParametersResolveIdsToDeviceNamesAndRejectUnknownIds()
        {
            RcctParameterConfiguration config = ParametersConfigUtility.GetParams<RcctParameterConfiguration>(Verification3Resource);

            // The enum value cast to int is the lookup key and the returned ID is the device
            // variable name, so this checks that the enum and the XML table agree.
            Assert.Equal("ICA2136_ExtendedModelCode_1", config.GetSpecificParameter((int)RcctDtmParameter.ICA2136_ExtendedModelCode_1).ID);
            // An id absent from the table must throw; ThrowsAny also accepts exception types
            // derived from Exception.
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

            // One request goes through the begin/end pair, and EndSendMessages collects its
            // responses for the pending call.
            IAsyncResult pending = function.BeginSendMessages(new FdtList<DtmRequestMessage> { new ReadCurrentResultNoRequestMessage(Guid.NewGuid()) }, null, null, null);
            FdtList<DtmResponseMessage> responses = function.EndSendMessages(pending);

            // Exactly one response of the matching type is expected for the single request.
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
            // Follows Successor links until null, so the list holds the handlers in the order a
            // request is offered to them.
            for (DtmRequestHandler h = head; h != null; h = h.Successor)
            {
                chain.Add(h);
            }

            Assert.Equal(
                new[] { typeof(DownloadUserParametersRequestHandler), typeof(ConfirmedUserParamDownloadRequestHandler), typeof(DeviceConfigurationDataRequestHandler) },
                chain.Select(h => h.GetType()));
            // Assert.Same checks reference identity: every handler in the chain holds the very
            // configuration object given to the creator.
            Assert.All(chain, h => Assert.Same(config, h.ConfigParameter));
        }

        [Fact]
        public void TheUserDownloadScreensConfigurationReadFindsItsItemsAndLeavesServiceAndFactoryMode()
        {
            // The screen's first request reads the MS code, tag, serial number, revisions, I/O configuration and sensor
            // type of the table in service and factory mode (key codes 21325, 17997).
            var adaptor = new StoreAdaptor();
            // This test loads the full embedded configuration table, so the handlers find the
            // items the configuration read asks for.
            var config = ParametersConfigUtility.GetParams<RcctConfigParametersConfiguration>("Welbetor.IA.Rcct4.Dtm.Parameters.ParameterConfig.ConfigParameters.xml");
            DtmRequestHandler head = new DownloadUserParametersHandlerCreator(adaptor, config).GetMessageHandler();

            // The request goes to the head of the chain, not to the configuration handler
            // directly, and must still come back successful.
            Assert.True(((DeviceConfigurationDataResponse)head.ProcessDtmMessage(new DeviceConfigurationDataRequest(Guid.NewGuid()))).IsSucessuful);
            // A key code of zero after the reads shows that both service and factory mode were
            // left.
            Assert.Equal(0u, adaptor.Store.Values["PROTECTION_key_code"].Value);
        }

        [Fact]
        public void EventStatusIsTheMaskedBitOfTheStatusVariableAndAFailedReadIsAnError()
        {
            var adaptor = new StoreAdaptor();
            // Sixteen status bits with only bit 4 set. Mask 0x0010 is 1 << 4, so it selects bit 4
            // and reads true; 0x0020 selects the clear bit 5 and reads false.
            var bits = new BitArray(16);
            bits[4] = true;
            adaptor.Store.Values["EVENT_STATUS_1"] = new BinaryBitArrayValue(bits);
            var handler = new EventManagementStatusRequestHandler();
            // The configuration is null because each request item carries its own variable name
            // and bit mask.
            handler.Init(adaptor, (RcctEventParametersConfiguration)null);

            var set = new RCCTEventParametersInfo { EventStatusDDVariable = "EVENT_STATUS_1", StatusBitValue = "0x0010" };
            var clear = new RCCTEventParametersInfo { EventStatusDDVariable = "EVENT_STATUS_1", StatusBitValue = "0x0020" };
            var read = (EventStatusResponseMessage)handler.ProcessDtmMessage(
                new EventStatusRequestMessage(Guid.NewGuid(), default(EventType), new List<RCCTEventParametersInfo> { set, clear }));

            Assert.False(read.HasError);
            Assert.True(read.ParameterList[0].Status);
            Assert.False(read.ParameterList[1].Status);

            // A variable the store does not hold makes the read fail.
            var unreadable = new RCCTEventParametersInfo { EventStatusDDVariable = "NO_SUCH_VARIABLE", StatusBitValue = "0x0010" };
            var failed = (EventStatusResponseMessage)handler.ProcessDtmMessage(
                new EventStatusRequestMessage(Guid.NewGuid(), default(EventType), new List<RCCTEventParametersInfo> { unreadable }));

            // The failure is reported on the response as a whole through HasError.
            Assert.True(failed.HasError);
        }

        [Fact]
        public void BackupLeavesServiceModeWhenTheDeviceStopsAnsweringReads()
        {
            // The adaptor wraps the throwing device, and Device gives the test the store itself so
            // it can inspect what was written.
            var adaptor = new DataAccessAdaptor<ReadlessStore>();
            // NeedSerivceMode makes the handler switch into service mode before reading. That is
            // what lets the test check that the mode is switched back.
            var handler = new BackupParametersRequestHandler { NeedSerivceMode = true };
            handler.Init(adaptor, new RcctConfigParametersConfiguration
            {
                UserParameters = new List<RcctConfigParametersInfo> { new RcctConfigParametersInfo(1, "USER_TAG", "Tag", Datatype.String, 1) },
                SensorParameters = new List<RcctConfigParametersInfo>(),
            });

            // Only the user parameters are in scope, so the single USER_TAG read is the one that
            // throws.
            var response = (BackupParametersResponse)handler.ProcessDtmMessage(new BackupParametersRequest(Guid.NewGuid(), BackupScope.UserParameters));

            Assert.False(response.IsSucessuful);
            // Service mode was entered (21325) and left again (0) although the read threw.
            Assert.Equal(0u, adaptor.Device.Values["PROTECTION_key_code"].Value);
        }

        [Fact]
        public void ABackupFileGivesBackItsParametersButNoValueOfAnotherType()
        {
            var path = System.IO.Path.GetTempFileName();
            // The parameter holds a boxed float, which the backup file round-trips as the same
            // value and type.
            var parameter = new RcctConfigParametersInfo(1, "KD", "KD", Datatype.Float, 1) { Value = 1.25f };
            var data = new BackupParametersData(new List<RcctConfigParametersInfo> { parameter }, new List<RcctConfigParametersInfo>(), new DateTime(2026, 1, 1));
            Assert.True(Welbetor.IA.Rcct.Common.Utilities.SerializationHelper.SerializeBackupData(path, data));
            Assert.Equal(1.25f, Welbetor.IA.Rcct.Common.Utilities.SerializationHelper.DeserializeBackupData<BackupParametersData>(path).UserParameters[0].Value);

            // With a StringBuilder as the value, writing the file still reports success, but
            // reading it back yields null for the whole data rather than a partial result.
            parameter.Value = new System.Text.StringBuilder("1.25");
            Assert.True(Welbetor.IA.Rcct.Common.Utilities.SerializationHelper.SerializeBackupData(path, data));
            Assert.Null(Welbetor.IA.Rcct.Common.Utilities.SerializationHelper.DeserializeBackupData<BackupParametersData>(path));
            System.IO.File.Delete(path);
        }

        [Fact]
        public void ATakenReferencePassesWithItsDateAndTime()
        {
            var adaptor = new StoreAdaptor();
            // Date and time of the first reference are stored as separate parameters. The handler
            // must combine them into one LastTime.
            adaptor.Store.Values["TUHC_REF_date_ref1"] = new DateTimeValue(new DateTime(2026, 6, 15));
            // 10:00:00 in 1/32000 s.
            adaptor.Store.Values["TUHC_REF_time_ref1"] = new UIntValue(1152000000u);
            var handler = new CheckTakeReferenceResultRequestHandle();
            handler.Init(adaptor, ParametersConfigUtility.GetParams<RcctParameterConfiguration>(Verification3Resource));

            // A successful read of both values gives a Pass result.
            var response = (CheckTakeReferenceResultResponseMessage)handler.ProcessDtmMessage(new CheckTakeReferenceResultRequestMessage(Guid.NewGuid()));

            Assert.True(response.IsSuccessed);
            Assert.Equal(ResultStatus.Pass, response.Result);
            Assert.Equal(new DateTime(2026, 6, 15, 10, 0, 0), response.LastTime);
        }

        [Fact]
        public void TheHealthCheckStartReturnsWhenTheDeviceStopsAnsweringReads()
        {
            var adaptor = new DataAccessAdaptor<ReadlessStore>();
            var handler = new CheckTuchEnabledRequestHandler();
            handler.Init(adaptor, ParametersConfigUtility.GetParams<RcctParameterConfiguration>(Verification3Resource));

            // Running on the thread pool lets a hanging handler show up as a failed Wait instead
            // of blocking the test run.
            var call = System.Threading.Tasks.Task.Run(() => handler.ProcessDtmMessage(new CheckTuhcEnabledDtmRequestMessage(Guid.NewGuid())));

            // Wait returns false if the handler has not returned within ten seconds.
            Assert.True(call.Wait(TimeSpan.FromSeconds(10)));
        }

        [Fact]
        public void AStiffnessDeviationAlarmFailsAndAWarningWarns()
        {
            var items = new CreatTuHCVerificationItems();
            // Code 1 maps to FAILED and code 2 to WARNING.
            Assert.Equal(ResultStatus.FAILED, items.CreatStiffnessdeviationResult(1));
            Assert.Equal(ResultStatus.WARNING, items.CreatStiffnessdeviationResult(2));
        }

        [Fact]
        public void Rcct3AdvancedWriteStopsAtARejectedTemperatureSelection()
        {
            var adaptor = new DataAccessAdaptor<ReadlessStore>();
            // Only the temperature selection write is refused; every other write is stored.
            adaptor.Device.RejectedWrite = "CONC_CALC_ADV_temp_select";
            var handler = new RCCT3WriteAdvancedCoefficientsRequestHandler();
            handler.Init(adaptor, ParametersConfigUtility.GetParams<RcctParameterConfiguration>("Welbetor.IA.Rcct4.Dtm.Parameters.ParameterConfig.RCCT3AdvParameters.xml"));
            // One coefficient set for the entry with ID 2, labelled "40".
            var coefficients = new List<AdvancedCoefficientArgs> { new AdvancedCoefficientArgs(new IDReference { ID = 2, Label = "40" }, -400f, 1056f, 0f, -654.71f) };

            var response = (WriteAdvancedCoefficientsDtmResponseMessage)handler.ProcessDtmMessage(new WriteAdvancedCoefficientsDtmRequestMessage(Guid.NewGuid(),
                new Rcct4AdvancedDownloadRequestMessage(new SetInfoArgs(1, "Brine"), coefficients, EnumUnit.kUnitDegC, EnumUnit.kUnitKgCum, EnumUnit.kUnitConcWtPerc)));

            // The refused selection must end the request with an error.
            Assert.True(response.HasError);
            // The value window still shows the entry selected before, so nothing may be written into it.
            Assert.False(adaptor.Device.Values.ContainsKey("CONC_CALC_ADV_param_a"));
        }
    }

    /// <summary>
    /// A device that takes writes into a parameter memory but no longer answers reads: every read
    /// throws. A write to RejectedWrite is answered with an error and not stored.
    /// </summary>
    internal sealed class ReadlessStore : SyncDataAccess
    {
        /// <summary>
        /// Parameter memory keyed by parameter ID. Writes fill it; reads never consult it.
        /// </summary>
        public readonly Dictionary<string, DataValue> Values = new Dictionary<string, DataValue>();
        /// <summary>
        /// ID of the one parameter whose write is answered with an error and left unstored.
        /// </summary>
        public string RejectedWrite;

        public override IAsyncResult BeginRead(IEnumerable<ReadRequestInfo> readRequests, ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            // The exception is thrown from BeginRead itself, so callers meet it at the begin call
            // and get no async result.
            throw new TimeoutException("the device does not answer");
        }

        public override IAsyncResult BeginWrite(IEnumerable<WriteRequestInfo> writeRequests, ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            var responses = new List<TransactionResponseInfo>();
            foreach (var request in writeRequests)
            {
                // Plain string equality on the parameter ID decides rejection.
                bool rejected = request.Parameter.ID == RejectedWrite;
                if (!rejected)
                {
                    Values[request.Parameter.ID] = request.Value;
                }
                // Each write gets a response carrying its own request ID. A rejected write carries
                // GeneralError, and the others carry no error info.
                responses.Add(new WriteResponseInfo(request.ID, request.Parameter,
                    rejected ? new Fdt.Dtm.DataAccess.DataAccessErrorInfo(Fdt.Dtm.DataAccess.DataAccessError.GeneralError) : null));
            }
            // The responses are handed back in request order inside the returned result.
            return new Done { Responses = responses };
        }
    }
}
