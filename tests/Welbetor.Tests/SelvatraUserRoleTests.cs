/*
 * Runs the SELVATRA and verification-tool HART request handlers against a scripted device and
 * checks both what they send and what they report. HartCommandDevice stands behind a
 * HartDeviceAdaptor inside the HartParameterAccessor that the constructor builds. Each command a
 * handler issues arrives as a write that is recorded in Sent and answered from Replies. The
 * leave-service-mode and device-identity handlers run instead over RecordingAccessor, which keeps
 * written values and answers reads from its own dictionary. xUnit makes a new instance for each
 * test, so every test starts with empty tables.
 */
using System;
using System.Collections.Generic;
using Fdt.Dtm.DataAccess;
using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART;
using Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.MessageHandlers;
using Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.Parameters;
using Xunit;
using AccessError = Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.DataAccessError;
using CaLeave = Welbetor.IA.Dtm.VerificationTool.BL.CA.HART.MessageHandlers.HartLeaveServiceModeRequestHandler;

namespace Welbetor.Tests
{
    /// <summary>
    /// A HART device as the frame's device data access shows it to an advanced function: a HART
    /// command goes out as a write of its request bytes to the command's symbol and comes back
    /// as a read response carrying the reply bytes (response code, status, then data). The
    /// device answers from a table of replies per command; with no entry it does not answer.
    /// </summary>
    internal sealed class HartCommandDevice : SyncDataAccess
    {
        /// <summary>
        /// Holds every write in the order it was sent, including the unanswered ones, so
        /// Assert.Single and Assert.Empty can prove how many commands went out.
        /// </summary>
        public readonly List<KeyValuePair<string, byte[]>> Sent = new List<KeyValuePair<string, byte[]>>();
        /// <summary>
        /// Keyed by command symbol, such as "ExecCommand140". A reply is the response code, then
        /// the status byte, then the data bytes. A missing key makes the command fail.
        /// </summary>
        public readonly Dictionary<string, byte[]> Replies = new Dictionary<string, byte[]>();

        /// <summary>
        /// Completes synchronously: every request gets its response before this returns, and the
        /// result carries the whole list.
        /// </summary>
        public override IAsyncResult BeginWrite(IEnumerable<WriteRequestInfo> writeRequests, Fdt.ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            var responses = new List<TransactionResponseInfo>();
            foreach (var request in writeRequests)
            {
                // The request is recorded before the reply lookup, so a command the device does
                // not answer still shows in Sent. A value that is not a BinaryByteArrayValue
                // throws here.
                Sent.Add(new KeyValuePair<string, byte[]>(request.Parameter.ID, ((BinaryByteArrayValue)request.Value).Value));
                byte[] reply;
                if (Replies.TryGetValue(request.Parameter.ID, out reply))
                {
                    // A null error marks success, and the reply bytes go back as the read value.
                    responses.Add(new ReadResponseInfo(request.ID, request.Parameter, null) { DataValue = new BinaryByteArrayValue(reply) });
                }
                else
                {
                    // An unanswered command comes back as a read error, which the handlers report
                    // as a failure.
                    responses.Add(new ReadResponseInfo(request.ID, request.Parameter, new DataAccessErrorInfo(DataAccessError.Read)));
                }
            }
            return new Done { Responses = responses };
        }

        /// <summary>
        /// Direct reads are never answered, because this device speaks only through command writes.
        /// </summary>
        public override IAsyncResult BeginRead(IEnumerable<ReadRequestInfo> readRequests, Fdt.ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            var responses = new List<TransactionResponseInfo>();
            foreach (var request in readRequests)
            {
                responses.Add(new ReadResponseInfo(request.ID, request.Parameter, new DataAccessErrorInfo(DataAccessError.Read)));
            }
            return new Done { Responses = responses };
        }
    }

    /// <summary>
    /// Tests reach the scripted device through the adaptor's Device property.
    /// </summary>
    internal sealed class HartDeviceAdaptor : DataAccessAdaptor<HartCommandDevice>
    {
    }

    /// <summary>
    /// Part 195 (SELVATRA advanced function handlers and HART tables) over 176
    /// (HartParameterAccessor) and 173 (HartParameterAccess), assembled as the SELVATRA
    /// functions assemble them; and 192's leave-service-mode handler. Write protect is read with
    /// command 140 for parameter 20100, its state in the first data byte after the echoed id; the
    /// user role PIN is written with command 180 as a 16-bit number, most significant byte first.
    /// </summary>
    public class SelvatraUserRoleTests
    {
        private readonly HartDeviceAdaptor adaptor = new HartDeviceAdaptor();
        private readonly HartParameterAccessor accessor;

        public SelvatraUserRoleTests()
        {
            // Wiring the parameter and command tables this way means every command a handler
            // issues ends up in HartCommandDevice.BeginWrite.
            accessor = new HartParameterAccessor
            {
                Parameters = new HartParameters().GetParameters(),
                ReadCmdParameters = new ReadCmdParametersDictionary().GetReadCmdParameters(),
                WriteCmdParameters = new WriteCmdParametersDictionary().GetWriteCmdParameters(),
                ParameterAccess = new HartParameterAccess(adaptor)
                {
                    ReadCommands = new ReadCommands().GetReadCommands(),
                    WriteCommands = new WriteCommands().GetWriteCommands(),
                },
            };
        }

        /// <summary>
        /// Assert.IsType fails the test if the handler answers with any other message type.
        /// </summary>
        private ReadWriteProtectResponseMessage ReadWriteProtect()
        {
            return Assert.IsType<ReadWriteProtectResponseMessage>(
                new HartReadWriteProtectRequestHandler(accessor).ProcessDtmMessage(new ReadWriteProtectRequestMessage()));
        }

        // ---- 195 ----

        [Theory]
        [InlineData(0, false)]
        [InlineData(1, true)]
        public void WriteProtectIsReadFromTheDeviceState(byte state, bool isProtected)
        {
            // The reply is response code 0, status 0, the echoed id 0x4E 0x84, and then the state
            // byte. State 0 reads as unprotected and state 1 as protected.
            adaptor.Device.Replies["ExecCommand140"] = new byte[] { 0, 0, 0x4E, 0x84, state };

            var response = ReadWriteProtect();

            Assert.True(response.IsSucceed);
            Assert.Equal(isProtected, response.IsProtected);
            // The request carries only the two-byte parameter id, with no further data.
            var sent = Assert.Single(adaptor.Device.Sent);
            Assert.Equal("ExecCommand140", sent.Key);
            Assert.Equal(new byte[] { 0x4E, 0x84 }, sent.Value);   // 20100
        }

        [Fact]
        public void WriteProtectIsNotKnownWhenTheDeviceDoesNotAnswer()
        {
            // Replies is empty here, so command 140 gets the read error and IsSucceed is false.
            Assert.False(ReadWriteProtect().IsSucceed);
        }

        [Fact]
        public void ConfigFolderIsNotKnownWhenTheDeviceDoesNotAnswerTheIdentityReads()
        {
            // No reply is scripted, so the identity reads fail; the path stays null and the error
            // is DeviceDataAccessFail.
            var response = Assert.IsType<GetConfigInformationResponseMessage>(
                new HartGetConfigInformationRequestHandler(accessor).ProcessDtmMessage(new GetConfigInformationRequestMessage()));

            Assert.False(response.IsSucceed);
            Assert.Null(response.Config.RelativePath);
            Assert.Equal(AccessError.DeviceDataAccessFail, response.ErrorInfo.Error);
        }

        [Fact]
        public void TheUserRolePinIsWrittenAsANumberWithCommand180()
        {
            // The scripted reply echoes the written value after response code 0 and status 0.
            adaptor.Device.Replies["ExecCommand180"] = new byte[] { 0, 0, 0x04, 0xD2 };

            var response = Assert.IsType<WriteUserRoleResponseMessage>(
                new HartWriteUserRoleRequestHandler(accessor).ProcessDtmMessage(new WriteUserRoleRequestMessage { UserRolePinCode = "1234" }));

            Assert.True(response.IsSucceed);
            var sent = Assert.Single(adaptor.Device.Sent);
            Assert.Equal("ExecCommand180", sent.Key);
            // "1234" is 4 * 256 + 210, that is 0x04 then 0xD2, high byte first.
            Assert.Equal(new byte[] { 0x04, 0xD2 }, sent.Value);
        }

        [Theory]
        [InlineData("abc")]
        [InlineData("70000")]   // more than 16 bits
        public void APinThatIsNotA16BitNumberIsRefusedWithoutDeviceTraffic(string pin)
        {
            // "abc" does not parse, and 70000 exceeds 65535. Both give InvalidParameter, and the
            // empty Sent shows the check happens before any command is sent.
            var response = Assert.IsType<WriteUserRoleResponseMessage>(
                new HartWriteUserRoleRequestHandler(accessor).ProcessDtmMessage(new WriteUserRoleRequestMessage { UserRolePinCode = pin }));

            Assert.False(response.IsSucceed);
            Assert.Equal(AccessError.InvalidParameter, response.ErrorInfo.Error);
            Assert.Empty(adaptor.Device.Sent);
        }

        // ---- 192 ----

        private sealed class RecordingAccessor : Welbetor.IA.Dtm.Device.AdvFunc.Interfaces.IFunctionComponentAdaptor
        {
            /// <summary>
            /// Keeps the last value written for each id.
            /// </summary>
            public readonly Dictionary<string, DataValue> Written = new Dictionary<string, DataValue>();
            /// <summary>
            /// Values that reads can find. It is empty unless a test fills it, so every read fails
            /// by default.
            /// </summary>
            public readonly Dictionary<string, DataValue> Device = new Dictionary<string, DataValue>();
            public IFunctionAdaptor FunctionAdaptor { get; set; }
            public Welbetor.IA.Device.AdvFunc.Datatypes.TraceLog.TraceLogger TraceLogger => null;
            public Welbetor.IA.Dtm.AdvFunc.Comm.DatasetAccess DatasetAccess { get; set; }
            /// <summary>
            /// Members a handler under test is not expected to call throw, so an unexpected call
            /// fails the test at once.
            /// </summary>
            public bool ReadParameter(string id, out Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.ReadParameterResponseInfo response) { throw new NotSupportedException(); }
            public bool ReadParameter(List<string> ids, out List<Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.ReadParameterResponseInfo> responses)
            {
                // Every requested id gets a response; an id that is not in Device gets a null
                // Value.
                responses = ids.ConvertAll(id => new Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.ReadParameterResponseInfo { Id = id, Value = Device.ContainsKey(id) ? Device[id] : null });
                // Reports success only when every id was found.
                return ids.TrueForAll(Device.ContainsKey);
            }
            public bool WriteParameter(string id, DataValue value, out Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.WriteParameterResponseInfo response)
            {
                // Overwrites any earlier value, and always reports success.
                Written[id] = value;
                response = new Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.WriteParameterResponseInfo { Id = id };
                return true;
            }
            public bool WriteParameter(Dictionary<string, DataValue> values, out List<Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.WriteParameterResponseInfo> responses) { throw new NotSupportedException(); }
            public bool SaveToDataset(Dictionary<string, DataValue> values, out List<Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.SaveToDatasetResponseInfo> responses) { throw new NotSupportedException(); }
            public bool LoadFromDataset(IList<string> ids, out List<Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.LoadFromDatasetResponseInfo> responses) { throw new NotSupportedException(); }
        }

        [Fact]
        public void NoDeviceIdentityWithoutAnAnswer()
        {
            // Device is empty, so the identity read fails and the handler answers with
            // APPLICATION_ACCESS_ERROR.
            var response = Assert.IsType<GetDeviceInfoFromDeviceResponseMessage>(
                new Welbetor.IA.Dtm.VerificationTool.BL.CA.HART.MessageHandlers.HartReadDeviceTypeIDRequestHandler(new RecordingAccessor())
                    .ProcessDtmMessage(new GetDeviceInfoFromDeviceRequestMessage()));

            Assert.False(response.IsSucceed);
            Assert.Equal(AccessError.APPLICATION_ACCESS_ERROR, response.ErrorInfo.Error);
        }

        [Theory]
        [InlineData(UserRoles.SERVICE, 21323)]
        [InlineData(UserRoles.ENGINEER, 17997)]
        [InlineData(UserRoles.Customer, 0)]
        [InlineData(UserRoles.Maintenance, 0)]
        public void LeavingServiceModeWritesTheRoleCodeToServiceMode(UserRoles role, int code)
        {
            // A fresh recorder per case, so Written holds only this role's write.
            var recorder = new RecordingAccessor();

            var response = Assert.IsType<LeaveServiceModeResponseMessage>(
                new CaLeave(recorder).ProcessDtmMessage(new LeaveServiceModeRequestMessage { UserRole = role }));

            Assert.True(response.IsSucceed);
            // The cast fails the test if "Service Mode" was not written or was written as
            // something other than a byte array.
            var bytes = Assert.IsType<BinaryByteArrayValue>(recorder.Written["Service Mode"]).Value;
            // BitConverter reads the bytes in machine byte order, so the first byte is the low
            // byte on little-endian machines. Customer and Maintenance both write 0.
            Assert.Equal(code, BitConverter.ToUInt16(bytes, 0));
        }
    }
}
