/*
 * Builds a service output model from inline XML tables and raw device values, renders it through
 * the screen and CSV line factories, and checks the decoded parameters, alarm lines and intervals.
 * Xml deserialises each table, Output joins the tables with the values keyed by symbol name, and
 * Render feeds the Layout and a chosen factory to ServiceOutputCreater, so a test changes only the
 * values to change the sheet. Further tests cover date conversion, a HART function subclass that
 * reads two parameters from one command reply, and how a parameter's type name is matched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.DPharpTI.Service.UI.Model;
using Welbetor.IA.DPharpTI.Service.UI.Model.xml;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Commands;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Parameters;
using Welbetor.IA.Dtm.DPharpTI.Service.BL.HART;
using Xunit;
using BusIdRequest = Welbetor.IA.DPharpTI.Service.Datatypes.GetBusIdRequestMessage;
using BusIdResponse = Welbetor.IA.DPharpTI.Service.Datatypes.GetBusIdResponseMessage;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 170 (DPharpTI service UI model): the XML tables of shown parameters, error log and
    /// layout turn the bytes read from the device into the service sheet, as text for the screen
    /// (OutputLineDisplayFactory) or as CSV rows (OutputLineCSVFactory). Values arrive as the
    /// device stores them, most significant byte first. Part 179: the DPharpTI HART function
    /// answers read-parameter and bus-id requests.
    /// </summary>
    public class DPharpTIServiceOutputTests
    {
        /// <summary>
        /// XmlSerializer accepts the single-quoted attributes of the tables below, since XML allows
        /// either quote style.
        /// </summary>
        private static T Xml<T>(string xml) => (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));

        private static BinaryByteArrayValue Bytes(params byte[] b) => new BinaryByteArrayValue(b);

        /// <summary>
        /// ParameterTextLine finds its DisplayParameter through ValueIndex, and the error lines
        /// find their ErrorRecord through RecordIndex, counted from 0. A line with a
        /// VisibleOperation is printed only when the text of SW equals the given string, so exactly
        /// one of "When on" and "When off" appears.
        /// </summary>
        private const string Layout = @"<OutputFormat><Lines>
  <TextLine Content='[Parameters]' />
  <ParameterTextLine Label='PV' ValueIndex='PV' Unit='kPa' />
  <ParameterTextLine Label='Switch' ValueIndex='SW' />
  <ParameterTextLine Label='Span' ValueIndex='SPAN' Unit='%' />
  <ParameterTextLine Label='When on' ValueIndex='PV'>
    <VisibleOperation ValueOne='SW' ValueOneType='Ref' ValueTwo='ON' ValueTwoType='String' OperatorType='String_eq' />
  </ParameterTextLine>
  <ParameterTextLine Label='When off' ValueIndex='PV'>
    <VisibleOperation ValueOne='SW' ValueOneType='Ref' ValueTwo='OFF' ValueTwoType='String' OperatorType='String_eq' />
  </ParameterTextLine>
  <CurrentErrorTitleTextLine Label='Current error' />
  <CurrentErrorAlarmsTextLine />
  <IntervalTextLine Label='Since last error: ' RecordIndex='0' />
  <RecordAlarmsTextLine RecordIndex='0' />
  <RecordTitleTextLine Label='Record 1' RecordIndex='1' />
  <RecordAlarmsTextLine RecordIndex='1' />
  <IntervalTextLine Label='Interval: ' RecordIndex='1' />
  <IntervalTextLine Label='Interval: ' RecordIndex='2' />
</Lines></OutputFormat>";

        /// <summary>
        /// Each DisplayParameter joins the layout's ValueIndex to the SymbolName that keys the
        /// values, then formats the bytes: SW is turned into OFF or ON by the switch cases, and
        /// SPAN is divided by 0x0A before the 0.0 format. Records 0 and 2 share R0, and record 1
        /// alone has an A and a B half.
        /// </summary>
        private static ServiceOutput Output(Dictionary<string, DataValue> values)
        {
            var variables = new ServiceVariables
            {
                DisplayParameters = Xml<DisplayParameters>(@"<DisplayParameters>
  <DisplayParameter ValueIndex='PV' SymbolName='PV' Format='Float' StringFormat='PG4' />
  <DisplayParameter ValueIndex='SW' SymbolName='SW' Format='Unsigned8'>
    <SwitchCaseOperation>
      <Case Value='0' ValueType='Unsigned8' OutputValue='OFF' OutputValueType='String' />
      <Case Value='0x01' ValueType='Unsigned8' OutputValue='ON' OutputValueType='String' />
    </SwitchCaseOperation>
  </DisplayParameter>
  <DisplayParameter ValueIndex='SPAN' SymbolName='SPAN' Format='Unsigned16' StringFormat='0.0'>
    <MathCalculateOperation OperationType='Divide' Value='0x0A' ValueType='Unsigned16' />
  </DisplayParameter>
</DisplayParameters>"),
                ServiceParameters = new DisplayParameters(),
                ErrorRecordParameters = Xml<ErrorRecordParameters>(@"<ErrorRecordParameters RunTimeValueIndex='RT' RunTimeLastErrorValueIndex='RTL'>
  <CurrentError RecordValueIndex='CUR' />
  <Records>
    <ErrorRecord RecordValueIndex='R0' />
    <ErrorRecord RecordValueIndex='R1A' RecordBValueIndex='R1B' IntervalTimeValueIndex='I1' />
    <ErrorRecord RecordValueIndex='R0' IntervalTimeValueIndex='I2' />
  </Records>
  <Parameters>
    <DisplayParameter ValueIndex='RT' SymbolName='RUN_TIME' Format='TotalSec' />
    <DisplayParameter ValueIndex='RTL' SymbolName='RUN_TIME_LAST' Format='TotalSec' />
    <DisplayParameter ValueIndex='CUR' SymbolName='CUR_ERR' Format='Hex' />
    <DisplayParameter ValueIndex='R0' SymbolName='REC0' Format='Hex' />
    <DisplayParameter ValueIndex='R1A' SymbolName='REC1_A' Format='Hex' />
    <DisplayParameter ValueIndex='R1B' SymbolName='REC1_B' Format='Hex' />
    <DisplayParameter ValueIndex='I1' SymbolName='INTERVAL1' Format='Hex' />
    <DisplayParameter ValueIndex='I2' SymbolName='INTERVAL2' Format='Hex' />
  </Parameters>
</ErrorRecordParameters>"),
                RecordMessageProvider = new RecordMessageProvider
                {
                    CurrentErrorMessageTable = Xml<AlarmMessageTable>(@"<AlarmMessageTable><Messages ByteIndex='0'>
  <RecordMessage AlarmNo='AL.01' RecordCode='0x01' RecordValue='CPU FAIL' />
  <RecordMessage AlarmNo='AL.03' RecordCode='0x02' RecordValue='EEPROM FAIL' />
  <RecordMessage AlarmNo='AL.02' RecordCode='0x80' RecordValue='AD FAIL' />
</Messages></AlarmMessageTable>"),
                    // Two halves: B's bytes come first, each half least significant byte first.
                    RecordMessageTable = Xml<AlarmMessageTable>(@"<AlarmMessageTable>
  <Messages ByteIndex='3'><RecordMessage AlarmNo='AL.10' RecordCode='16' RecordValue='P SENSOR' /></Messages>
  <Messages ByteIndex='4'><RecordMessage AlarmNo='AL.42' RecordCode='0x04' RecordValue='P HI' /></Messages>
</AlarmMessageTable>"),
                },
            };
            var output = new ServiceOutput();
            output.Initialize(variables, values);
            return output;
        }

        /// <summary>
        /// Current error 0x81 is 0x80 | 0x01, matching AD FAIL and CPU FAIL but not EEPROM FAIL at
        /// 0x02. For record 1, B taken least significant byte first gives 00 00 00 10 at indexes 0
        /// to 3, and A gives 04 00 00 00 at indexes 4 to 7, so index 3 holds 16 and index 4 holds
        /// 0x04, the two record codes of the table.
        /// </summary>
        private static Dictionary<string, DataValue> DeviceValues() => new Dictionary<string, DataValue>
        {
            { "PV", Bytes(0x42, 0xF6, 0xE9, 0x79) },            // 123.456f
            { "SW", Bytes(0x01) },
            { "SPAN", Bytes(0x01, 0x2C) },                       // 300 / 10
            { "RUN_TIME", Bytes(0x00, 0x01, 0x86, 0xA0) },      // 100000 s
            { "RUN_TIME_LAST", Bytes(0x00, 0x01, 0x6A, 0x03) }, // 7325 s earlier
            { "CUR_ERR", Bytes(0x81) },
            { "REC0", Bytes(0x00, 0x00, 0x00, 0x00) },
            { "REC1_A", Bytes(0x00, 0x00, 0x00, 0x04) },
            { "REC1_B", Bytes(0x10, 0x00, 0x00, 0x00) },
            { "INTERVAL1", Bytes(0x80, 0x05) },                 // seconds, no turn-off
            { "INTERVAL2", Bytes(0x40, 0x03) },                 // 8-hour units, with turn-off
        };

        /// <summary>
        /// CreateOutput returns the sheet as one string; splitting on Environment.NewLine leaves a
        /// last empty element when that string ends with a newline, which the expected screen lines
        /// rely on.
        /// </summary>
        private static string[] Render(OutputLineFactory factory)
        {
            return new ServiceOutputCreater(Xml<OutputFormat>(Layout), factory).CreateOutput()
                .Split(new[] { Environment.NewLine }, StringSplitOptions.None);
        }

        [Fact]
        public void TheScreenSheetShowsDecodedValuesAlarmsAndIntervals()
        {
            var output = Output(DeviceValues());

            // Since last error is 7325 s = 2 × 3600 + 2 × 60 + 5. The second interval is 3 units
            // of 8 hours, 24 hours, shown as 1day 0hour. Alarm lines follow the order of the
            // message table, and record 0, all zero, prints No Error.
            Assert.Equal(new[]
            {
                "[Parameters]",
                "PV 123.5 kPa",
                "Switch ON",
                "Span 30.0 %",
                "When on 123.5",
                "Current error",
                " AL.01 CPU FAIL",
                " AL.02 AD FAIL",
                "Since last error: 2hour 2min 5sec",
                " No Error",
                "Record 1",
                " AL.10 P SENSOR",
                " AL.42 P HI",
                "Interval: 5sec",
                "Interval: 1day 0hour (sample 8 hours) (with Turn-off)",
                "",
            }, Render(new OutputLineDisplayFactory(output)));
        }

        [Fact]
        public void TheCsvSheetQuotesParameterAndAlarmRows()
        {
            var values = DeviceValues();
            // With SW at 0 the switch gives OFF, so the "When off" line replaces "When on".
            values["SW"] = Bytes(0x00);
            var output = Output(values);

            var lines = Render(new OutputLineCSVFactory(output));

            // Plain text lines stay unquoted while parameter rows quote each field; parameter rows
            // with no unit have two fields.
            Assert.Equal(new[] { "[Parameters]", "\"PV\",\"123.5\",\"kPa\"", "\"Switch\",\"OFF\"", "\"Span\",\"30.0\",\"%\"", "\"When off\",\"123.5\"" }, lines.Take(5));
            Assert.Equal(new[] { "\"AL.01\",\"CPU FAIL\"", "\"AL.02\",\"AD FAIL\"" }, lines.Skip(6).Take(2));
            Assert.Contains("\"AL.42\",\"P HI\"", lines);
        }

        [Fact]
        public void WithoutACurrentErrorTheAlarmListHoldsOneNormalEntry()
        {
            var values = DeviceValues();
            values["CUR_ERR"] = Bytes(0x00);

            var alarms = Output(values).GetCurrentAlarms();

            var only = Assert.Single(alarms);
            Assert.Equal("No Error", only.AlarmNo);
            Assert.Equal("Normal", only.RecordState);
            // The last check goes back to the default 0x81 value to show the list holds real
            // alarms when bits are set.
            Assert.Equal(new[] { "AL.01", "AL.02" }, Output(DeviceValues()).GetCurrentAlarms().Select(a => a.AlarmNo));
        }

        [Fact]
        public void RecordsWithAlarmsAreCounted()
        {
            var records = Output(DeviceValues()).DisplayErrorRecords;

            // Errors holds one entry per ErrorRecord in the table, three here, while
            // ErrorRecordCount counts only records with an alarm bit set: records 0 and 2 read the
            // all-zero R0, leaving record 1.
            Assert.Equal(3, records.Errors.Count);
            Assert.Equal(1, records.ErrorRecordCount);
        }

        [Fact]
        public void ADateOutsideTheCalendarShowsNoDate()
        {
            // Day 31 in April, and uninitialised device memory (month and day 0xFF).
            Assert.Null(DataConverter.DateDisplayValue(new byte[] { 31, 4, 120 }, null));
            Assert.Null(DataConverter.DateDisplayValue(new byte[] { 0xFF, 0xFF, 0xFF }, null));
            // The bytes are day, month and year, and the year byte counts from 1900, so 120 gives
            // 2020; the format string is applied only when a date is returned.
            Assert.Equal("2020-06-15", DataConverter.DateDisplayValue(new byte[] { 15, 6, 120 }, "yyyy-MM-dd"));
        }

        // ---- 179 ----

        private sealed class DPharpTIFunction : ServiceDtmFunctionBase
        {
            /// <summary>
            /// Offsets count from after the response code and status bytes, as the reply in the
            /// test shows. Packed ASCII holds 6 bits per character, so 6 bytes carry 48 bits, the 8
            /// characters of DataLength.
            /// </summary>
            private readonly HartStringReadParameter tag = new HartStringReadParameter
            {
                SymbolName = "Tag", ValueType = "String", DataLength = 8, ResStart = 0, ResLength = 6, IsPacedASCIIString = true,
            };

            /// <summary>
            /// Reverse makes the three id bytes come back in the opposite order from the reply.
            /// </summary>
            private readonly HartReadBytesParameter id = new HartReadBytesParameter
            {
                SymbolName = "Device id", ValueType = "BinaryByteArray", DataLength = 3, ResStart = 6, ResLength = 3, Reverse = true,
            };

            protected override List<HartDeviceParameter> GetParameters() =>
                new List<HartDeviceParameter> { tag.CreateHartDeviceParameter(), id.CreateHartDeviceParameter() };

            protected override Dictionary<string, ReadCommand> GetReadCommands() =>
                new Dictionary<string, ReadCommand> { { "ExecCommand13", new JustReadCommand("ExecCommand13") } };

            protected override Dictionary<string, WriteCommand> GetWriteCommands() => new Dictionary<string, WriteCommand>();

            /// <summary>
            /// Both parsers are listed under ExecCommand13, so one reply to that command fills both
            /// parameters.
            /// </summary>
            protected override Dictionary<string, List<ParameterParser>> GetReadCmdParameters() =>
                new Dictionary<string, List<ParameterParser>> { { "ExecCommand13", new List<ParameterParser> { tag.CreateParser(), id.CreateParser() } } };

            protected override Dictionary<string, string> GetWriteCmdParameters() => new Dictionary<string, string>();

            /// <summary>
            /// The as cast yields null for any request that is not of the advanced-function type.
            /// </summary>
            protected override Welbetor.IA.Dtm.Device.AdvFunc.Datatypes.AdvFuncDtmRequestMessage CheckDtmRequestMessage(Fdt.Dtm.DtmRequestMessage request) =>
                request as Welbetor.IA.Dtm.Device.AdvFunc.Datatypes.AdvFuncDtmRequestMessage;
        }

        [Fact]
        public void ParametersOfOneHartReplyAreReadWithOneCommand()
        {
            var adaptor = new HartDeviceAdaptor();
            // Response code, status, "PT-101  " packed into 6 bytes, then 3 id bytes.
            adaptor.Device.Replies["ExecCommand13"] = new byte[] { 0, 0, 0x41, 0x4B, 0x71, 0xC3, 0x18, 0x20, 0x12, 0x34, 0x56 };
            var function = new DPharpTIFunction();
            function.Initialize(adaptor);

            var response = Assert.IsType<ReadParameterResponseMessage>(function.MessageHandlerMananger.ProcessMessage(
                new ReadParameterRequestMessage { Parameters = new List<string> { "Tag", "Device id" } }));

            Assert.True(response.IsSucceed);
            Assert.Equal("PT-101  ", Assert.IsType<StringValue>(response.Responses[0].Value).Value);
            Assert.Equal(new byte[] { 0x56, 0x34, 0x12 }, Assert.IsType<BinaryByteArrayValue>(response.Responses[1].Value).Value);
            // A single sent entry shows that both parameters were served by one command.
            Assert.Equal("ExecCommand13", Assert.Single(adaptor.Device.Sent).Key);
        }

        [Fact]
        public void TheBusIdIsHartAndOtherRequestsFindNoHandler()
        {
            var manager = new DPharpTIFunction().MessageHandlerMananger;

            Assert.Equal("Hart", Assert.IsType<BusIdResponse>(manager.ProcessMessage(new BusIdRequest())).BusId);
            // No write commands or write parameters are defined, and a write request gets null
            // rather than a response.
            Assert.Null(manager.ProcessMessage(new WriteParameterRequestMessage()));
        }

        [Fact]
        public void ParameterTypesAreMatchedByExactNameElseString()
        {
            var entry = new SymbolReadParameter { SymbolName = "PV", ValueType = "Float", DataLength = 4 };
            var parameter = entry.CreateHartDeviceParameter();
            // The parameter built before this change keeps Float; rebuilding with the lower-case
            // name no longer matches exactly and falls back to String.
            entry.ValueType = "float";

            Assert.Equal(Datatype.Float, parameter.ValueType);
            Assert.Equal(4, parameter.DataSize);
            Assert.Equal(Datatype.String, entry.CreateHartDeviceParameter().ValueType);
        }
    }
}
