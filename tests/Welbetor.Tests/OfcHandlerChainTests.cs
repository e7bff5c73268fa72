/*
 * Checks the request chain built by OfcHandlerManager.LoadMessageHandler. Each test sends one
 * request message, then inspects the typed response and what reached the adaptor. OfcAdaptor
 * stands in for the function adaptor. Reads are answered by position from a value array registered
 * under the request id. Writes start from template values registered under the id and are captured
 * in Written. Each test builds its own adaptor and manager, so no state is shared between tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt.Datatypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers;
using Welbetor.IA.Ofc.Datatypes.MessageInfos;
using Welbetor.IA.Ofc.Datatypes.Messages;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 067: the OFC function's request chain (OfcHandlerManager) over its function adaptor.
    /// The adaptor here answers reads from a list of values per request id and records writes, as
    /// the HART function adaptor does with the device.
    /// </summary>
    public class OfcHandlerChainTests
    {
        /// <summary>
        /// Any request id without a registered array makes the dictionary indexer throw
        /// KeyNotFoundException.
        /// </summary>
        private sealed class OfcAdaptor : IOfcFunctionAdaptor
        {
            public readonly Dictionary<string, DataValue[]> ReadValues = new Dictionary<string, DataValue[]>();
            public readonly Dictionary<string, DataValue[]> WriteTemplates = new Dictionary<string, DataValue[]>();
            public readonly List<string> ReadRequestIds = new List<string>();
            /// <summary>
            /// Stays null until some write reaches BeginWrite. The unknown-request test relies on
            /// that.
            /// </summary>
            public List<WriteRequestInfo> Written;
            /// <summary>
            /// Links BeginRead to the ids made by the latest GetReadRequestInfo call. A read must
            /// therefore follow the info call for its own id, with no other id's info call in
            /// between.
            /// </summary>
            private string _lastReadId;

            public IEnumerable<ReadRequestInfo> GetReadRequestInfo(string requestId)
            {
                _lastReadId = requestId;
                ReadRequestIds.Add(requestId);
                // One request per registered value, each with a parameter named by id and index,
                // e.g. "READ_SENSOR_OUTPUTS.3".
                return ReadValues[requestId].Select((v, i) => new ReadRequestInfo(Guid.NewGuid(), new Parameter(requestId + "." + i))).ToList();
            }

            public IEnumerable<TransactionResponseInfo> BeginRead(IEnumerable<ReadRequestInfo> readRequests, Fdt.ProgressCallback<IEnumerable<TransactionResponseInfo>> progress = null, AsyncCallback callback = null, object asyncState = null)
            {
                var values = ReadValues[_lastReadId];
                // The i-th request gets the i-th value of the last id. More requests than values
                // would throw an index error.
                return readRequests.Select((r, i) => (TransactionResponseInfo)new ReadResponseInfo(r.ID, r.Parameter) { DataValue = values[i] }).ToList();
            }

            public IEnumerable<WriteRequestInfo> GetWriteRequestInfo(string requestId)
            {
                // The template objects themselves become the requests' values. That is why the
                // open simulation test can check the first entry with Assert.Same.
                return WriteTemplates[requestId].Select((v, i) => new WriteRequestInfo(Guid.NewGuid(), new Parameter(requestId + "." + i)) { Value = v }).ToList();
            }

            public IEnumerable<TransactionResponseInfo> BeginWrite(IEnumerable<WriteRequestInfo> writeRequests, Fdt.ProgressCallback<IEnumerable<TransactionResponseInfo>> progress = null, AsyncCallback callback = null, object asyncState = null)
            {
                // Keeps the requests as the handler passed them, with whatever values it put in.
                // Each gets one empty write response.
                Written = writeRequests.ToList();
                return Written.Select(w => (TransactionResponseInfo)new WriteResponseInfo(w.ID, w.Parameter)).ToList();
            }
        }

        /// <summary>
        /// A request message type that no handler in the chain handles.
        /// </summary>
        private sealed class UnknownRequest : OfcRequestMessage
        {
        }

        private static EnumValue Unit(uint index, string label)
        {
            // An enum value with one entry. The tests expect handlers to take the entry's index as
            // the unit number, not its label.
            return new EnumValue(new EnumEntry(index, label));
        }

        [Fact]
        public void CurrentUnitsComeFromTheThreeUnitReads()
        {
            var adaptor = new OfcAdaptor();
            // Two units come as enum values and the third as a plain UIntValue. The response takes
            // 5, 12 and 32 in that order.
            adaptor.ReadValues["READ_CURRENT_UNITS_VALUE"] = new DataValue[] { Unit(5, "kPa"), Unit(12, "MPa"), new UIntValue { Value = 32 } };

            var response = new OfcHandlerManager(adaptor).LoadMessageHandler().ProcessDtmMessage(new GetCurrentUnitsRequestMessage());

            var units = Assert.IsType<GetCurrentUnitsResponseMessage>(response).CurrentUnitInfo;
            Assert.Equal(5u, units.DifferentialPressureUnit);
            Assert.Equal(12u, units.StaticPressureUnit);
            Assert.Equal(32u, units.ExternalTemperatureUnit);
        }

        [Fact]
        public void SensorOutputValuesAreTakenByTheirPositionInTheRead()
        {
            var adaptor = new OfcAdaptor();
            // Pairs of value then unit, except for density, whose unit comes first. The last four
            // floats are taken in order as discharge coefficient, gas expansion factor, Reynolds
            // number and viscosity.
            adaptor.ReadValues["READ_SENSOR_OUTPUTS"] = new DataValue[]
            {
                new FloatValue(12.5f), Unit(5, "kPa"),      // differential pressure
                new FloatValue(1.25f), Unit(12, "MPa"),     // static pressure
                new FloatValue(-20f), Unit(32, "degC"),     // external temperature
                new FloatValue(300f), Unit(19, "m3/h"),     // flow rate
                Unit(92, "kg/m3"), new FloatValue(998f),    // density unit, density
                new FloatValue(0.6f), new FloatValue(0.99f), new FloatValue(150000f), new FloatValue(0.001f),
            };

            var response = new OfcHandlerManager(adaptor).LoadMessageHandler().ProcessDtmMessage(new GetSensorOutputRequestMessage());

            var output = Assert.IsType<GetSensorOutputResponseMessage>(response).OutputInfo;
            Assert.Equal(12.5, output.DifferentialPressure);
            Assert.Equal(5u, output.DifferentialPressureUnit);
            Assert.Equal(1.25, output.StaticPressure);
            Assert.Equal(12u, output.StaticPressureUnit);
            Assert.Equal(-20.0, output.ExternalTemperature);
            Assert.Equal(32u, output.ExternalTemperatureUnit);
            Assert.Equal(300.0, output.FlowRate);
            Assert.Equal(19u, output.FlowRateUnit);
            Assert.Equal(92u, output.DensityUnit);
            Assert.Equal(998.0, output.Density);
            // Compared to six decimals because 0.6f widened to double is not exactly 0.6. The
            // exact float values above need no precision.
            Assert.Equal(0.6, output.DischargeCofficient, 6);
            Assert.Equal(0.99, output.GasExpansionFactor, 6);
            Assert.Equal(150000.0, output.ReynoldsNumber);
            Assert.Equal(0.001, output.Viscosity, 6);
        }

        [Fact]
        public void OpenSimulationWritesEachUnitBeforeItsValueAndLeavesTheFirstEntry()
        {
            var adaptor = new OfcAdaptor();
            var first = new UIntValue { Value = 1 };
            // Seven slots: the first holds its own value of 1, and the rest alternate unit and
            // value for the three simulated quantities.
            adaptor.WriteTemplates["OPEN_SIMULATION"] = new DataValue[]
            {
                first, new UIntValue(), new FloatValue(), new UIntValue(), new FloatValue(), new UIntValue(), new FloatValue(),
            };
            var request = new OpenSimulationRequestMessage
            {
                SimulateInfo = new SimulateInformation
                {
                    DifferentialPressureUnit = 5, DifferentialPressure = 40f,
                    StaticPressureUnit = 12, StaticPressure = 2f,
                    ExternalTemperatureUnit = 32, ExternalTemperature = 25f,
                },
            };

            var response = new OfcHandlerManager(adaptor).LoadMessageHandler().ProcessDtmMessage(request);

            Assert.Equal(7, Assert.IsType<OpenSimulationResponseMessage>(response).ResponseInfos.Count);
            // The handler fills slots 1 to 6 with each unit before its value (5, 40, 12, 2, 32,
            // 25) and leaves slot 0 as it was.
            Assert.Equal(new object[] { 1u, 5u, 40f, 12u, 2f, 32u, 25f }, adaptor.Written.Select(w => w.Value.Value).ToArray());
            Assert.Same(first, adaptor.Written[0].Value);
        }

        [Fact]
        public void ARequestNoHandlerKnowsPassesTheWholeChainAndGivesNull()
        {
            var adaptor = new OfcAdaptor();
            // The request passes through the whole chain and the result is null. Neither a read
            // nor a write reaches the adaptor.
            Assert.Null(new OfcHandlerManager(adaptor).LoadMessageHandler().ProcessDtmMessage(new UnknownRequest()));
            Assert.Empty(adaptor.ReadRequestIds);
            Assert.Null(adaptor.Written);
        }
    }
}
