using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fdt;
using Fdt.Dtm;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Ofc.Datatypes.Messages;
using Xunit;
using FF = Welbetor.IA.FlowNavigator.FF;

namespace Welbetor.Tests
{
    /// <summary>
    /// The OFC flow coefficient function from the frame stand-in: over HART the advanced function 20006 (part 067's
    /// handlers over HartRequestParameters.xml and the device model's HART data access), on FF part 143's back end as
    /// FlowNavigator FF opens it (FFRequestParameters.xml over part 064's block table, 086's device data access). The
    /// frame plays the flow coefficient screen: unit lists and current units read, the typed values checked and
    /// written to the simulation with their units, the outputs read back (viscosity converted to lb/ft sec), the
    /// simulation cancelled with the values written back.
    /// </summary>
    public class FrameOfcJobTests
    {
        /// <summary>The time stamp of a flow coefficient log line.</summary>
        private const string Time = @"\d{4}-\d\d-\d\d \d\d:\d\d:\d\d";

        [Fact]
        public void OfcOverHartWritesTheSimulationReadsTheOutputsAndCancels()
        {
            Assert.Equal("function 20006: Welbetor.IA.Dtm.Ofc.Functions.Hart.OfcDtmFunction.OfcDtmFunction\n" +
                "protocol HART, units: 3 pressure, 2 temperature, 2 flow rate, 1 density; current kPa MPa degC; static pressure absolute\n" +
                "open simulation: 7 of 7 written\n" +
                "outputs: differential pressure 25 kPa, static pressure 0.15 MPa (abs), external temperature 104 degF, flow rate 1250.5 m3/h, density 10.2 kg/m3\n" +
                "discharge coefficient 0.605, gas expansion factor 0.998, Reynolds number 250000, viscosity 1.08E-05 Pa sec = 7.2573E-06 lb/ft sec\n" +
                "log: \"<time>\", \"Tag name\",\"DeviceName\",\"Flow (m3/h)\",1250.5,\"DP (kPa)\",25,\"SP (MPa)\",0.150000005960464,\"ET (degF)\",104," +
                "\"Discharge coefficient \",0.605000019073486,\"Expansion factor \",0.998000025749207,\"Reynold number \",250000," +
                "\"Density data (kg/m3)\",10.1999998092651,\"Viscosity data (cP)\",1.08000003820052E-05,\"OK\"\n" +
                "cancel simulation: 7 of 7 written\n" +
                "device: ofc_simulation_mode 00, differential_pressure 41-C8-00-00, static_pressure 3E-19-99-9A, external_temperature 42-D0-00-00\n",
                Regex.Replace(FdtFrame.Program.Run("ofc", "QualeNor 375D", "25", "kPa", "0.15", "MPa", "104", "degF", "differential_pressure_unit=12", "static_pressure_unit=237",
                    "external_temperature_unit=32", "static_pressure_type=1", "flow_rate=1250.5", "flow_rate_unit=19", "density_unit=92", "density=10.2",
                    "discharge_coefficient=0.605", "gas_expansion_factor=0.998", "reynolds_number=250000", "viscosity=0.0000108"), Time, "<time>"));
        }

        /// <summary>A value the screen cannot read as a number, or none, is refused: nothing goes to the simulation.</summary>
        [Fact]
        public void OfcRefusesAValueThatIsNoNumber()
        {
            Assert.Equal("function 20006: Welbetor.IA.Dtm.Ofc.Functions.Hart.OfcDtmFunction.OfcDtmFunction\n" +
                "protocol HART, units: 3 pressure, 2 temperature, 2 flow rate, 1 density; current kPa MPa degC; static pressure gauge\n" +
                "refused: ErrorMessage2 DifferentialPressureErrorMessage4 ExternalTemperatureErrorMessage3\n" +
                "cancel simulation: 7 of 7 written\n" +
                "device: ofc_simulation_mode 00, differential_pressure 00-00-00-00, static_pressure 00-00-00-00, external_temperature 00-00-00-00\n",
                FdtFrame.Program.Run("ofc", "QualeNor 375D", "2x5", "kPa", "1.5", "MPa", "", "degC", "differential_pressure_unit=12", "static_pressure_unit=237",
                    "external_temperature_unit=32"));
        }

        [Fact]
        public void AVersion3SimulatedOutputRequestTravelsAsTheBaseRequest()
        {
            var serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(OfcRequestMessage));
            var stream = new System.IO.MemoryStream();
            serializer.WriteObject(stream, new GetSimulatedOutputRequestMessage3());
            stream.Position = 0;
            Assert.Equal("READ_SIMULATED_OUTPUTS_3", Assert.IsType<GetSimulatedOutputRequestMessage3>(serializer.ReadObject(stream)).RequestId);
        }

        /// <summary>
        /// On FF the block is taken out of service around the simulation and put back to automatic (10); the current
        /// units are FF enum parameters read from the device.
        /// </summary>
        [Fact]
        public void OfcOnFFWritesTheSimulationToTheBlocksAndReadsTheOutputs()
        {
            Assert.Equal("protocol FF, units: 76 pressure, 3 temperature, 55 flow rate, 2 density; current kPa MPa degC; static pressure -\n" +
                "open simulation: 9 of 9 written\n" +
                "outputs: differential pressure 25 kPa, static pressure 1.5 MPa, external temperature 40 degC, flow rate 1250.5 m³/h, density 10.2 kg/m³\n" +
                "discharge coefficient 0.605, gas expansion factor 0.998, Reynolds number 250000, viscosity 1.08E-05 Pa sec = 7.2573E-06 lb/ft sec\n" +
                "log: \"<time>\", \"Tag name\",\"DeviceName\",\"Flow (m³/h)\",1250.5,\"DP (kPa)\",25,\"SP (MPa)\",1.5,\"ET (degC)\",40," +
                "\"Discharge coefficient \",0.605000019073486,\"Expansion factor \",0.998000025749207,\"Reynold number \",250000," +
                "\"Density data (kg/m³)\",10.1999998092651,\"Viscosity data (cP)\",1.08000003820052E-05,\"OK\"\n" +
                "cancel simulation: 3 of 3 written\n" +
                "device: FTB.MODE_BLK.TARGET 10, STB.SIMULATE_MODE 00, STB.SIMULATE_DPRESS 41-C8-00-00\n",
                Regex.Replace(FdtFrame.Program.Run("ofcff", "QualeNor 375D", "25", "kPa", "1.5", "MPa", "40", "degC", "DIFF_PRESSURE_UNIT=1133", "STATIC_PRESSURE_UNIT=1132",
                    "EXT_TEMPERATURE_UNIT=1001", "FLOW_VALUE=1250.5", "FLOW_VALUE_UNIT=1349", "DENSITY_UNIT_CODE=1097", "CORRECTION_VALUE_1=10.2",
                    "CORRECTION_VALUE_2=0.605", "CORRECTION_VALUE_3=0.998", "CORRECTION_VALUE_4=250000", "CORRECTION_VALUE_5=0.0000108"), Time, "<time>"));
        }

        /// <summary>
        /// A write of a batch that the FF device data access cannot make (a table entry without a block) is answered
        /// with its error; the other writes of the batch still reach the device and are answered.
        /// </summary>
        [Fact]
        public void OfcFFDeviceDataAccessAnswersEveryWriteOfABatchWithOneItCannotMake()
        {
            var access = new FF.DeviceDataAccess();
            access.Initialize(new FF.Ejx910.ParameterInfoBuilder(false), new FFDevice());
            var results = access.EndWrite(access.BeginWrite(new[]
            {
                new WriteRequestInfo(Guid.NewGuid(), new Parameter("fcwdata")) { Value = new BinaryByteArrayValue(new byte[] { 1 }) },
                new WriteRequestInfo(Guid.NewGuid(), new Parameter("FLOW_TRANSDUCER_BLOCK.0.REF_STATIC_PRESSURE")) { Value = new FloatValue(101.325f) },
            }, null, null, null));
            Assert.Equal(new[] { false, true }, results.Select(r => r.ErrorInfo == null));
        }

        /// <summary>A request whose send fails on FF is answered with null, as a failed read is, not left unanswered.</summary>
        [Fact]
        public void OfcFFAnswersARequestWhoseSendFailsWithNull()
        {
            List<OfcResponseMessage> responses = null;
            new Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.UiDataAccessProxyAgent(new FailingFunction()).ProcessMessage(
                new List<OfcRequestMessage> { new GetSensorOutputRequestMessage() }, r => responses = r);
            Assert.Equal(new OfcResponseMessage[] { null }, responses);
        }

        private class FailingFunction : IYDtmFunction
        {
            public void Initialize(IFunctionAdaptor functionComponent) { }
            public IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState) { callback(null); return null; }
            public FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult) { throw new TimeoutException("no answer from the device"); }
            public void CancelSendMessages(IAsyncResult asyncResult) { }
            public IEnumerable<ParameterInfo> GetParameterInfoCollection() => null;
        }

        private class FFDevice : FF.Interfaces.IAdvanceFunctionAdaptor
        {
            public FF.Datatypes.UserInfo UserInfo => null;
            public string DeviceTag => null;
            public IEnumerable<FF.Interfaces.ParameterInfo> RestorDataSet() => null;
            public bool StoreDataSet(IEnumerable<FF.Interfaces.ParameterInfo> dataSet) => false;
            public FF.Datatypes.ReadResponse ReadDeviceData(FF.Interfaces.ParameterInfo parameter) => null;
            public FF.Datatypes.WriteResponse WriteDeviceData(FF.Interfaces.ParameterInfo parameter, byte[] data, short dataLength) => new FF.Datatypes.WriteResponse(0);
            public void Close() { }
        }
    }
}
