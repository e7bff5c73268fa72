/*
 * Test doubles and tests for the advanced-function provider, the dataset and HART parameter
 * access, and the data converter. SyncDataAccess finishes every request inside BeginRead or
 * BeginWrite and hands back a completed Done, so the code under test gets its answer without
 * waiting. ParameterStore keeps a dictionary keyed by parameter ID: each write stores a value, and
 * each read answers from the dictionary. The adaptors wrap one store, so a test can seed or
 * inspect it directly. The provider tests write a uniquely named XML configuration in the
 * constructor and delete it in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Fdt.Dtm.DataAccess;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;
using Welbetor.IA.Dtm.DPharpTI.Service.Datatypes;
using Welbetor.IA.Fcw.Common.Utility;
using Xunit;
using Fcw = Welbetor.IA.Fcw.Calculations.Datatypes.Parameter;

namespace Welbetor.Tests
{
    /// <summary>
    /// A data access that answers at once: BeginRead and BeginWrite make the responses, EndRead
    /// and EndWrite hand them back.
    /// </summary>
    internal abstract class SyncDataAccess : IInstanceDataAccess, IDeviceDataAccess
    {
        /// <summary>
        /// An IAsyncResult that is already complete. EndRead and EndWrite cast to this type, so
        /// passing them an async result created elsewhere throws InvalidCastException.
        /// </summary>
        protected sealed class Done : IAsyncResult
        {
            public List<TransactionResponseInfo> Responses;
            public object AsyncState => null;
            /// <summary>
            /// Each access returns a new event that is already set, so a caller that waits on it
            /// does not block.
            /// </summary>
            public System.Threading.WaitHandle AsyncWaitHandle => new System.Threading.ManualResetEvent(true);
            public bool CompletedSynchronously => true;
            public bool IsCompleted => true;
        }

        /// <summary>
        /// Overrides must return a Done with Responses filled in, because EndRead reads them from
        /// there.
        /// </summary>
        public abstract IAsyncResult BeginRead(IEnumerable<ReadRequestInfo> readRequests, Fdt.ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback, object asyncState);

        public abstract IAsyncResult BeginWrite(IEnumerable<WriteRequestInfo> writeRequests, Fdt.ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback, object asyncState);

        public IEnumerable<TransactionResponseInfo> EndRead(IAsyncResult asyncResult) => ((Done)asyncResult).Responses;

        public IEnumerable<TransactionResponseInfo> EndWrite(IAsyncResult asyncResult) => ((Done)asyncResult).Responses;

        /// <summary>
        /// Cancelling does nothing because the work has already finished by the time BeginRead or
        /// BeginWrite returns.
        /// </summary>
        public void CancelRead(IAsyncResult asyncResult) { }

        public void CancelWrite(IAsyncResult asyncResult) { }

        /// <summary>
        /// The accessors throw away handlers, so subscribers are never called.
        /// </summary>
        public event DataValueChanged OnDataValueChanged { add { } remove { } }
    }

    /// <summary>The frame side of an advanced function: only its data access is used here.</summary>
    internal class DataAccessAdaptor<T> : IFunctionAdaptor where T : SyncDataAccess, new()
    {
        /// <summary>
        /// One instance is created per adaptor, and both data access properties return it. Writes
        /// through either view can therefore be read back through the other.
        /// </summary>
        public readonly T Device = new T();
        public IInstanceDataAccess InstanceDataAccess => Device;
        public IDeviceDataAccess DeviceDataAccess => Device;
        public Fdt.UserInfo UserInfo => null;
        public IDtmRuntimeInformation DtmRuntimeInformation => null;
        /// <summary>
        /// This is the only virtual member, so a derived adaptor can supply an online state;
        /// everything else here is fixed to null.
        /// </summary>
        public virtual IDtmOnlineState DtmOnlineState => null;
        public IFunctionDirectCommunication Communication => null;
        public Fdt.Dtm.CommonComponent.Contract.IDtmLogger DtmLogger => null;
        public Fdt.Dtm.CommonComponent.Contract.DtmOperations.IDtmOperationController DtmOperation => null;
        public Fdt.Frame.Ui.IFrameUi FrameUi => null;
        public Fdt.Frame.ITrace Trace => null;
        public IAdvanceDataAccess AdvanceDataAccess => null;
        public Fdt.Frame.IAuditTrail AuditTrail => null;
        public void SetUiFunctionEvent(Fdt.Dtm.DtmEventMessage message) { }
    }

    /// <summary>
    /// The host's data access as an advanced function sees it: a parameter memory keyed by
    /// parameter id; a write stores the value, a read returns the value last stored and an
    /// unknown id is answered with a read error.
    /// </summary>
    internal sealed class ParameterStore : SyncDataAccess
    {
        /// <summary>
        /// Tests may seed this dictionary directly, bypassing BeginWrite, to set up what a read
        /// will find.
        /// </summary>
        public readonly Dictionary<string, DataValue> Values = new Dictionary<string, DataValue>();

        public override IAsyncResult BeginRead(IEnumerable<ReadRequestInfo> readRequests, Fdt.ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            var responses = new List<TransactionResponseInfo>();
            foreach (var request in readRequests)
            {
                DataValue value;
                // For an unknown ID, TryGetValue leaves value at its default, null. That response
                // then carries a DataAccessError.Read error and no value, while a known ID gets a
                // null error.
                bool known = Values.TryGetValue(request.Parameter.ID, out value);
                responses.Add(new ReadResponseInfo(request.ID, request.Parameter, known ? null : new DataAccessErrorInfo(DataAccessError.Read))
                {
                    DataValue = value,
                });
            }
            // Neither progress nor callback is invoked, so the caller has to call EndRead to get
            // the responses.
            return new Done { Responses = responses };
        }

        public override IAsyncResult BeginWrite(IEnumerable<WriteRequestInfo> writeRequests, Fdt.ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            var responses = new List<TransactionResponseInfo>();
            foreach (var request in writeRequests)
            {
                // The indexer overwrites, so the last write wins, including for duplicate IDs
                // within one batch.
                Values[request.Parameter.ID] = request.Value;
                // Every write response is created without an error, so writes never fail here.
                responses.Add(new WriteResponseInfo(request.ID, request.Parameter));
            }
            return new Done { Responses = responses };
        }
    }

    internal sealed class StoreAdaptor : DataAccessAdaptor<ParameterStore>
    {
        /// <summary>
        /// Exposes Device typed as ParameterStore so tests can reach Values.
        /// </summary>
        public ParameterStore Store => Device;
    }

    /// <summary>
    /// Part 026 (DefaultAdvanceFunctionProvider) with 181's known types provider named in its
    /// configuration, 172 (DatasetAccess), 173 (HartParameterAccess) and 013 (DataConverter).
    /// </summary>
    public class AdvanceFunctionAccessTests : IDisposable
    {
        private readonly string configPath;

        public AdvanceFunctionAccessTests()
        {
            // The provider finds known-type assemblies beside its configuration file: the test's folder (a frame job
            // may have loaded the provider's assembly from the device type's folder, whose name Mono maps by case).
            string dir = Path.GetDirectoryName(typeof(AdvanceFunctionAccessTests).Assembly.Location);
            // The GUID in "N" format gives each test instance its own file name. xUnit builds a
            // fresh instance per test, so each test gets its own configuration and Dispose removes
            // it.
            configPath = Path.Combine(dir, "AdvanceFunctions." + Guid.NewGuid().ToString("N") + ".xml");
            // Function 11 is online-only and names a known types provider assembly. Function 12 is
            // offline and hidden, and it names no assembly.
            File.WriteAllText(configPath,
@"<?xml version=""1.0"" encoding=""utf-8""?>
<AdvanceFunctionConfiguration>
  <AdvanceFunctions>
    <AdvanceFunction name=""Service"" label=""Service"" functionId=""11"" isOnline=""true"" isHidden=""false"">
      <KnownTypesProviderAssemblyInfo assembly=""Welbetor.IA.Dtm.DPharpTI.Service.KnownTypesProvider.dll""
          className=""Welbetor.IA.Dtm.DPharpTI.Service.KnownTypesProvider.KnownTypesProvider"" />
    </AdvanceFunction>
    <AdvanceFunction name=""Report"" label=""Report"" functionId=""12"" isOnline=""false"" isHidden=""true"" />
  </AdvanceFunctions>
</AdvanceFunctionConfiguration>");
        }

        public void Dispose()
        {
            File.Delete(configPath);
        }

        /// <summary>
        /// Init runs right after construction, before any query; every provider test gets its
        /// provider through this method.
        /// </summary>
        private DefaultAdvanceFunctionProvider LoadedProvider()
        {
            var provider = new DefaultAdvanceFunctionProvider(configPath);
            provider.Init();
            return provider;
        }

        // ---- 026 / 181 ----

        [Fact]
        public void ConfiguredFunctionsAreOfferedWithOnlineOnlyOnesDisabledOffline()
        {
            var provider = LoadedProvider();

            // ToDictionary throws if two functions share a FunctionId, so this also checks that
            // the IDs are unique.
            var offline = provider.GetDtmFunctionInfos(false).FunctionItems.Cast<Fdt.Dtm.Functions.UiFunction>().ToDictionary(f => f.FunctionId);
            var online = provider.GetDtmFunctionInfos(true).FunctionItems.Cast<Fdt.Dtm.Functions.UiFunction>().ToDictionary(f => f.FunctionId);

            Assert.Equal(new[] { 11, 12 }, offline.Keys.OrderBy(k => k));
            Assert.Equal("Service", offline[11].Label);
            // Function 11 is configured with isOnline true, so it is offered but disabled when the
            // request is for offline functions.
            Assert.False(offline[11].Enabled);
            Assert.True(offline[12].Enabled);
            Assert.True(offline[12].Hidden);
            Assert.True(online[11].Enabled);
            Assert.True(online[12].Enabled);
        }

        [Fact]
        public void KnownTypesNamedInTheConfigurationCarryAServiceRequestAsAFrameMessage()
        {
            var provider = LoadedProvider();
            // Handing the provider's known types to the serializer lets a derived request message
            // be written under the declared base type. Without them, WriteObject would throw a
            // SerializationException for the unknown derived type.
            var serializer = new DataContractSerializer(typeof(Fdt.Dtm.DtmRequestMessage), provider.KnownTypes);
            var invokeId = Guid.NewGuid();
            var stream = new MemoryStream();

            serializer.WriteObject(stream, new ServiceDtmRequestMessage(invokeId, null));
            stream.Position = 0;
            var back = serializer.ReadObject(stream);

            Assert.Equal(6, provider.KnownTypes.Count());
            Assert.Equal(invokeId, Assert.IsType<ServiceDtmRequestMessage>(back).InvokeId);
        }

        [Fact]
        public void FunctionActionsChangedEventArgsCarryTheirActionItemsThroughTheDataContractSerializer()
        {
            var serializer = new DataContractSerializer(typeof(FunctionActionsChangedEventArgs));
            var stream = new MemoryStream();

            // The application-specific items are passed as null and must still be null after the
            // round trip.
            serializer.WriteObject(stream, new FunctionActionsChangedEventArgs(new[] { new StandardActionItem(StandardActionId.Close, "Exit") }, null));
            stream.Position = 0;
            var back = (FunctionActionsChangedEventArgs)serializer.ReadObject(stream);

            Assert.Equal("Exit", back.StandardActionItems.Single().Label);
            Assert.Null(back.ApplicationSpecificActionItems);
        }

        [Fact]
        public void NoFunctionForAnUnknownIdOrAnEntryWithoutAssembly()
        {
            var provider = LoadedProvider();

            // Function 99 is not configured at all. Function 12 exists but has no assembly to
            // build a function from, so both lookups return null.
            Assert.Null(provider.GetDtmFunction(new StoreAdaptor(), 99));
            Assert.Null(provider.GetDtmFunction(new StoreAdaptor(), 12));
        }

        [Fact]
        public void AMissingOrEmptyConfigurationPathIsRefused()
        {
            // A path to a file that does not exist and an empty path are refused with different
            // exception types.
            Assert.Throws<ArgumentException>(() => new DefaultAdvanceFunctionProvider(configPath + ".missing"));
            Assert.Throws<ArgumentNullException>(() => new DefaultAdvanceFunctionProvider(""));
        }

        // ---- 172 ----

        [Fact]
        public void DatasetWriteThenReadGivesBackTheValue()
        {
            // Over a fresh store, the write puts the value under the parameter's ID, and the read
            // of the same ID finds it.
            var access = new DatasetAccess(new StoreAdaptor());
            var data = new ParameterData { Parameter = new Parameter("AR_BASE_TEMP"), Value = new FloatValue(15.5f) };

            SaveDatasetResponseInfo saved;
            Assert.True(access.Write(data, out saved));
            LoadDatasetResponseInfo loaded;
            Assert.True(access.Read("AR_BASE_TEMP", out loaded));

            Assert.True(saved.IsSucceed);
            Assert.Equal("AR_BASE_TEMP", saved.SymbolId);
            Assert.True(loaded.IsSucceed);
            Assert.Equal(15.5f, loaded.Value.Value.Value);
        }

        [Fact]
        public void DatasetReadOfAnUnknownParameterReportsItsErrorPerParameter()
        {
            var adaptor = new StoreAdaptor();
            adaptor.Store.Values["KNOWN"] = new IntValue(3);
            var access = new DatasetAccess(adaptor);

            List<LoadDatasetResponseInfo> loaded;
            // The responses come back in request order. "MISSING" gets the read error that
            // ParameterStore.BeginRead produces for an unknown ID.
            access.Read(new List<string> { "KNOWN", "MISSING" }, out loaded);

            Assert.Equal(new[] { "KNOWN", "MISSING" }, loaded.Select(l => l.SymbolId));
            Assert.True(loaded[0].IsSucceed);
            Assert.Equal(3, loaded[0].Value.Value.Value);
            Assert.False(loaded[1].IsSucceed);
            Assert.Equal(DataAccessError.Read, loaded[1].ErrorInfo.ErrorType);
        }

        // ---- 173 ----

        private static HartParameterAccess HartAccess(StoreAdaptor adaptor)
        {
            // Only "Damping" is mapped, to the symbol PV_DAMPING, for both reading and writing;
            // any other name has no command.
            return new HartParameterAccess(adaptor)
            {
                ReadCommands = new Dictionary<string, ReadCommand> { { "Damping", new SymbolReadCommand("PV_DAMPING") } },
                WriteCommands = new Dictionary<string, WriteCommand> { { "Damping", new SymbolWriteCommand("PV_DAMPING") } },
            };
        }

        [Fact]
        public void HartWriteThenReadGivesBackTheValue()
        {
            var access = HartAccess(new StoreAdaptor());

            var written = access.Write("Damping", new FloatValue(2.0f));
            var read = access.Read("Damping");

            Assert.True(written.IsSucceed);
            Assert.Null(read.ErrorInfo);
            Assert.Equal(2.0f, read.Value.Value);
        }

        [Fact]
        public void AHartReadThatComesBackWithoutErrorSucceeds()
        {
            var access = HartAccess(new StoreAdaptor());
            access.Write("Damping", new FloatValue(2.0f));

            Assert.True(access.Read("Damping").IsSucceed);
        }

        [Fact]
        public void HartCommandsThatAreNotConfiguredAreNotSent()
        {
            var adaptor = new StoreAdaptor();
            var access = HartAccess(adaptor);

            // An unmapped read returns null and an unmapped write reports failure. The store
            // staying empty shows that no request reached the data access.
            Assert.Null(access.Read("Unknown"));
            Assert.False(access.Write("Unknown", new FloatValue(1f)).IsSucceed);
            Assert.Empty(adaptor.Store.Values);
        }

        [Fact]
        public void HartReadOfAParameterTheDeviceRefusesCarriesTheErrorAndNoValue()
        {
            var access = HartAccess(new StoreAdaptor());

            // The store is empty, so ParameterStore answers with a read error and a null value.
            var read = access.Read("Damping");

            Assert.Null(read.Value);
            Assert.Equal(DataAccessError.Read, read.ErrorInfo.ErrorType);
        }

        // ---- 013 ----

        [Fact]
        public void FcwValuesTravelToTheFdtSideAndBackWithTheirType()
        {
            var values = new Fcw.ParameterDataValue[]
            {
                new Fcw.FloatValue(1.25f), new Fcw.DoubleValue(-3.5), new Fcw.IntValue(42),
                new Fcw.StringValue("FT-101"), new Fcw.ByteArrayValue(new byte[] { 1, 2, 3 }),
            };

            foreach (var value in values)
            {
                // Each value goes to the FDT side and back, and must return with the same CLR
                // type, value type and value.
                var back = DataConverter.ConvertToFcwData(DataConverter.ConvertToFdtData(value));
                Assert.Equal(value.GetType(), back.GetType());
                Assert.Equal(value.ValueType, back.ValueType);
                Assert.Equal(value.Value, back.Value);
            }
        }

        [Fact]
        public void AnFdtEnumValueKeepsIndexLabelAndDescriptor()
        {
            var fdt = new EnumValue(new Fdt.Datatypes.EnumEntry(1137, "bar") { Descriptor = "pressure" });

            var entry = Assert.IsType<Fcw.EnumValue>(DataConverter.ConvertToFcwData(fdt)).Value;

            Assert.Equal(1137u, entry.Index);
            Assert.Equal("bar", entry.Label);
            Assert.Equal("pressure", entry.Descriptor);
        }

        [Fact]
        public void AnEnumerationDropsEntriesWithBlankLabels()
        {
            // The entries at 1134 (whitespace label) and 1135 (null label) are expected to be
            // dropped, leaving 1133 "kPa" and 1137 "bar" in their original order.
            var entries = new Fdt.FdtList<Fdt.Datatypes.EnumEntry>
            {
                new Fdt.Datatypes.EnumEntry(1133, "kPa"),
                new Fdt.Datatypes.EnumEntry(1134, "  "),
                new Fdt.Datatypes.EnumEntry(1135, null),
                new Fdt.Datatypes.EnumEntry(1137, "bar"),
            };
            var info = new Fdt.Datatypes.DatatypeInfo(Fdt.Datatypes.Datatype.Enumerator)
            {
                Enumerator = new Fdt.Datatypes.EnumInfo(Fdt.Datatypes.EnumType.Normal, entries, Fdt.Datatypes.Datatype.Enumerator),
            };

            var fcw = Assert.IsType<Fcw.FcwDataTypeInfoValue>(DataConverter.ConvertToFcwData(new DatatypeInfoValue(info)));

            Assert.Equal(new uint[] { 1133, 1137 }, fcw.Value.Enumerator.EnumEntries.Select(e => e.Index));
            Assert.Equal(new[] { "kPa", "bar" }, fcw.Value.Enumerator.EnumEntries.Select(e => e.Label));
        }

        [Fact]
        public void ValuesWithoutACounterpartConvertToNull()
        {
            // A UIntValue, a BooleanValue, a default EnumValue and null each convert to null
            // rather than throwing.
            Assert.Null(DataConverter.ConvertToFdtData(new Fcw.UIntValue(5)));
            Assert.Null(DataConverter.ConvertToFcwData(new BooleanValue(true)));
            Assert.Null(DataConverter.ConvertToFcwData(new EnumValue()));
            Assert.Null(DataConverter.ConvertToFcwData(null));
        }
    }
}
