/*
 * Exercises the verification tool's device-variable manager, its serialized verification results,
 * the result display rows, the XML report and the AXG simulator and backup helpers. The manager
 * stores typed values by catalogue name and turns them into rollback bytes and back. Results go to
 * bytes and return either as a new object or by replacing the static
 * VerificationToolResult.Instance, so every test that swaps Instance puts the captured one back in
 * a finally block. The simulator is a singleton, so each simulate file loaded into it changes what
 * later reads see.
 */
using System;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Model;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI.Model;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 045 (AXG verification UI): the device variables of one wizard, typed after the
    /// verification tool's catalogue (114's VerificationToolVariables). Part 114: a verification
    /// result travels to the DTM's dataset as serialized bytes and is restored from them.
    /// (VerificationResultsAccess itself needs a FunctionContext, whose WPF members do not load
    /// under Mono.) Part 010: the simulate file of the AXG function's simulate mode and its backup file.
    /// </summary>
    public class VerificationToolAxgTests
    {
        // ---- 045 ----

        [Fact]
        public void AStoredVariableIsGivenBackAndAnUnknownNameIsRefused()
        {
            // A new manager in each test keeps values stored by one fact from showing up in
            // another.
            var variables = new DeviceVariableManager();

            // SetVariableValue returns true only for a name in the catalogue; the unknown name
            // gives false, and reading it later gives null.
            Assert.True(variables.SetVariableValue("Nominal size", new FloatValue(100f)));
            Assert.False(variables.SetVariableValue("No such variable", new FloatValue(1f)));

            Assert.Equal(100f, Assert.IsType<FloatValue>(variables.GetVariableValue("Nominal size")).Value);
            Assert.Null(variables.GetVariableValue("No such variable"));
            Assert.Equal(Datatype.Float, variables.GetVariablesDataType("Nominal size"));
            // An unknown name reports BinaryByteArray as its data type instead of throwing, which
            // is what this line pins down.
            Assert.Equal(Datatype.BinaryByteArray, variables.GetVariablesDataType("No such variable"));
        }

        [Fact]
        public void DecodedEnumerationsAreReadThroughTheirTypedSettings()
        {
            var variables = new DeviceVariableManager();

            // Before any SetEnumValue call, the typed property reads as the enumeration's zero
            // value.
            Assert.Equal((VFOrderFlagType)0, variables.VFOrderFlag);
            // SetEnumValue takes the raw integer, and the typed properties read it back cast to
            // their enumeration, so 1 becomes (VFOrderFlagType)1.
            variables.SetEnumValue("VF order flag", 1);
            variables.SetEnumValue("Select flow sensor", 2);

            Assert.Equal((VFOrderFlagType)1, variables.VFOrderFlag);
            Assert.Equal((SelectFlowSensorType)2, variables.SelectFlowSensor);
        }

        [Fact]
        public void ARollbackParameterCarriesTheValueBytesAndType()
        {
            var variables = new DeviceVariableManager();
            variables.SetVariableValue("Nominal size", new FloatValue(100f));

            // The rollback parameter holds the name, the raw value bytes and the Datatype as an
            // int.
            var rollback = variables.CreateRolbackParameter("Nominal size");

            Assert.Equal("Nominal size", rollback.ParameterName);
            // The expected bytes are those BitConverter gives for 100f, so they follow the
            // machine's byte order.
            Assert.Equal(BitConverter.GetBytes(100f), rollback.Value);
            Assert.Equal((int)Datatype.Float, rollback.ValueType);
            // Passing the rollback bytes back through ConvertVariableFromBytes gives a FloatValue
            // of 100 again, so a rollback restores the stored value.
            Assert.Equal(100f, Assert.IsType<FloatValue>(variables.ConvertVariableFromBytes("Nominal size", new BinaryByteArrayValue(rollback.Value))).Value);
        }

        // ---- 114 ----

        [Fact]
        public void AOneByteEnumerationDecodesToItsValue()
        {
            // The single byte 5 decodes to the unsigned value 5.
            Assert.Equal(5u, DataValueConverter.DecodeEnumeratorValue(new byte[] { 5 }));
        }

        /// <summary>
        /// A fresh GUID in each result lets the tests tell results apart by SaveDataGUID.
        /// </summary>
        private static VerificationToolResult Result()
        {
            return new VerificationToolResult { SaveDataGUID = Guid.NewGuid(), ReportDrawer = "Tanaka", ReportDate = new DateTime(2026, 12, 13) };
        }

        [Fact]
        public void ASerializedResultComesBackAsANewObject()
        {
            // Capturing Instance first lets the test show that building a new result from bytes
            // leaves the shared one untouched.
            var shared = VerificationToolResult.Instance;
            var result = Result();

            var back = VerificationToolResult.DesericalizeToNewVerificationResult(VerificationToolResult.GetSericalizedVerificationResult(result));

            Assert.NotSame(result, back);
            Assert.Equal(result.SaveDataGUID, back.SaveDataGUID);
            Assert.Equal("Tanaka", back.ReportDrawer);
            Assert.Equal(new DateTime(2026, 12, 13), back.ReportDate);
            Assert.Same(shared, VerificationToolResult.Instance);
        }

        [Fact]
        public void LoadedSaveDataReplacesTheSharedResult()
        {
            var shared = VerificationToolResult.Instance;
            var result = Result();
            try
            {
                // The bool-returning variant installs the restored result as Instance instead of
                // handing it back.
                Assert.True(VerificationToolResult.DesericalizeVerificationResult(VerificationToolResult.GetSericalizedVerificationResult(result)));
                Assert.NotSame(shared, VerificationToolResult.Instance);
                Assert.Equal(result.SaveDataGUID, VerificationToolResult.Instance.SaveDataGUID);
            }
            finally
            {
                // Putting the captured instance back keeps later tests in the same run from
                // reading the replaced result.
                VerificationToolResult.Instance = shared;
            }
        }

        [Fact]
        public void SaveDataThatCannotBeRestoredGivesNoResult()
        {
            var shared = VerificationToolResult.Instance;

            // Five arbitrary bytes and a null array both give null rather than an exception.
            Assert.Null(VerificationToolResult.DesericalizeToNewVerificationResult(new byte[] { 1, 2, 3, 4, 5 }));
            Assert.Null(VerificationToolResult.DesericalizeToNewVerificationResult(null));
            // A failed restore returns false and, as the next line checks, does not replace
            // Instance.
            Assert.False(VerificationToolResult.DesericalizeVerificationResult(new byte[] { 1, 2, 3, 4, 5 }));
            Assert.Same(shared, VerificationToolResult.Instance);
        }

        [Fact]
        public void AnAnalogInputCheckStaysUnknownWhileItsSetValueIsNotANumber()
        {
            // The row starts with the result Unknown and a setting value of 12.
            var row = new Welbetor.IA.VerificationTool.UI.ResultModel.AIItemDisplayResult { ResultData = new AnalogInputItemResult { Result = VerificationResults.Unknown, SettingValue = 12f } };

            // The test asserts that once the non-numeric input and the measured value are set, the
            // result is still the preset Unknown.
            row.InputValue = "abc";
            row.MeasuredValue = "12.080";

            Assert.Equal(VerificationResults.Unknown, row.Result);
        }

        [Fact]
        public void AnAnalogOutputCheckIsNotRecalculatedFromAMeasuredValueThatIsNotANumber()
        {
            var row = new Welbetor.IA.VerificationTool.UI.ResultModel.TransmistterVerificationDisplayResult { ResultData = new AnalogOutputItemResult { Result = VerificationResults.None, SettingValue = 50, MeasuredValue = 8f } };

            // The non-numeric measured value is set before the span, and the result still reads
            // None afterward.
            row.MeasuredValue = "abc";
            row.StrSpanValue = "16";

            Assert.Equal(VerificationResults.None, row.Result);
        }

        [Fact]
        public void APulseOutputConnectionNamesTheTransmitterTypeOfTheResult()
        {
            var shared = VerificationToolResult.Instance;
            try
            {
                // The connection view model takes its transmitter type from the shared result, so
                // Instance is replaced first and restored in finally.
                VerificationToolResult.Instance = new VerificationToolResult { TransmitterType = EnumTransmitterType.Type1A };
                Assert.Equal(Welbetor.IA.VerificationTool.Resources.Resources.Label_Connection_1A, new Welbetor.IA.VerificationTool.UI.ViewModel.PulseOutput.ConnectionViewModel(null, 1).TransmitterType);
            }
            finally
            {
                VerificationToolResult.Instance = shared;
            }
        }

        [Fact]
        public void TheXmlReportListsTheLowAndTheHighMF()
        {
            var report = new Welbetor.IA.VerificationTool.UI.Report.ViewModel.ReportViewModel { LowHighMF1 = new Welbetor.IA.VerificationTool.UI.Report.Model.VerificationItem("Low MF", "1.25"), LowHighMF2 = new Welbetor.IA.VerificationTool.UI.Report.Model.VerificationItem("High MF", "2.5") };
            // CreatDeviceConfigInfo is a non-public instance method, so it is reached through
            // reflection; the writer is built with null and the report.
            var info = typeof(VerificationToolResultOutputXml).GetMethod("CreatDeviceConfigInfo", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(new VerificationToolResultOutputXml(null, report), null);

            // The item named "High MF" with the value "2.5" must appear among the device items.
            Assert.Contains(((VerificationToolResultOutputXml.DeviceInformation)info).Items, item => item.Name == "High MF" && item.Value == "2.5");
        }

        // ---- 010 ----

        private static string SimulateFile(string span, string mode)
        {
            // A new GUID in each file name means the two loads read two separate files.
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "axgsim_" + Guid.NewGuid().ToString("N") + ".xml");
            // The XML holds one float parameter under Parameters and one byte-array parameter
            // under a DatasetParameters element marked valid.
            System.IO.File.WriteAllText(path, "<root><DeviceInfo OnlineState=\"true\" />" +
                "<Parameters><Parameter Name=\"Calorie Span\" ValueType=\"Float\" DataByteLenth=\"4\" Value=\"" + span + "\" /></Parameters>" +
                "<DatasetParameters IsValid=\"true\"><Parameter Name=\"Test_mode\" ValueType=\"ByteArray\" Value=\"" + mode + "\" /></DatasetParameters></root>");
            return path;
        }

        [Fact]
        public void ASecondSimulateFileReplacesTheValuesOfTheFirst()
        {
            var simulator = Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Simulator.DtmFunctionSimulator.Instance;
            simulator.LoadSpecificSimulateFile(SimulateFile("1.5", "0001"));
            // Both loads go into the same singleton; the assertions expect the second file's
            // values.
            simulator.LoadSpecificSimulateFile(SimulateFile("2.5", "0002"));

            // The float parameter comes back as a byte array holding the bytes of 2.5f.
            Assert.Equal(BitConverter.GetBytes(2.5f), Assert.IsType<BinaryByteArrayValue>(simulator.GetParameterValue("Calorie Span")).Value);
            DataValue mode;
            Assert.True(simulator.LoadParemeterFromDataset("Test_mode", out mode));
            // The mode string "0002" comes back as the two bytes 0 and 2.
            Assert.Equal(new byte[] { 0, 2 }, Assert.IsType<BinaryByteArrayValue>(mode).Value);
        }

        [Fact]
        public void ABackupFileGivesBackItsParameterButNoValueOfAnotherType()
        {
            // GetTempFileName creates an empty file, and both writes below reuse that path.
            var path = System.IO.Path.GetTempFileName();
            var parameter = new Welbetor.IA.VerificationTool.Datatypes.Parameters.VerificationToolParameterInfo("Calorie Span") { Value = 1.5f };
            Assert.True(Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Utilities.SerializationHelper.SerializeBackupData(path, parameter));
            Assert.Equal(1.5f, Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Utilities.SerializationHelper.DeserializeBackupData<Welbetor.IA.VerificationTool.Datatypes.Parameters.VerificationToolParameterInfo>(path).Value);

            // With a StringBuilder as the value the write still returns true, but reading the file
            // back gives null.
            parameter.Value = new System.Text.StringBuilder("1.5");
            Assert.True(Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Utilities.SerializationHelper.SerializeBackupData(path, parameter));
            Assert.Null(Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Utilities.SerializationHelper.DeserializeBackupData<Welbetor.IA.VerificationTool.Datatypes.Parameters.VerificationToolParameterInfo>(path));
            System.IO.File.Delete(path);
        }
    }
}
