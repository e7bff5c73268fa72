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
    /// under Mono.)
    /// </summary>
    public class VerificationToolAxgTests
    {
        // ---- 045 ----

        [Fact]
        public void AStoredVariableIsGivenBackAndAnUnknownNameIsRefused()
        {
            var variables = new DeviceVariableManager();

            Assert.True(variables.SetVariableValue("Nominal size", new FloatValue(100f)));
            Assert.False(variables.SetVariableValue("No such variable", new FloatValue(1f)));

            Assert.Equal(100f, Assert.IsType<FloatValue>(variables.GetVariableValue("Nominal size")).Value);
            Assert.Null(variables.GetVariableValue("No such variable"));
            Assert.Equal(Datatype.Float, variables.GetVariablesDataType("Nominal size"));
            Assert.Equal(Datatype.BinaryByteArray, variables.GetVariablesDataType("No such variable"));
        }

        [Fact]
        public void DecodedEnumerationsAreReadThroughTheirTypedSettings()
        {
            var variables = new DeviceVariableManager();

            Assert.Equal((VFOrderFlagType)0, variables.VFOrderFlag);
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

            var rollback = variables.CreateRolbackParameter("Nominal size");

            Assert.Equal("Nominal size", rollback.ParameterName);
            Assert.Equal(BitConverter.GetBytes(100f), rollback.Value);
            Assert.Equal((int)Datatype.Float, rollback.ValueType);
            Assert.Equal(100f, Assert.IsType<FloatValue>(variables.ConvertVariableFromBytes("Nominal size", new BinaryByteArrayValue(rollback.Value))).Value);
        }

        // ---- 114 ----

        private static VerificationToolResult Result()
        {
            return new VerificationToolResult { SaveDataGUID = Guid.NewGuid(), ReportDrawer = "Tanaka", ReportDate = new DateTime(2026, 12, 13) };
        }

        [Fact]
        public void ASerializedResultComesBackAsANewObject()
        {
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
                Assert.True(VerificationToolResult.DesericalizeVerificationResult(VerificationToolResult.GetSericalizedVerificationResult(result)));
                Assert.NotSame(shared, VerificationToolResult.Instance);
                Assert.Equal(result.SaveDataGUID, VerificationToolResult.Instance.SaveDataGUID);
            }
            finally
            {
                VerificationToolResult.Instance = shared;
            }
        }

        [Fact]
        public void SaveDataThatCannotBeRestoredGivesNoResult()
        {
            var shared = VerificationToolResult.Instance;

            Assert.Null(VerificationToolResult.DesericalizeToNewVerificationResult(new byte[] { 1, 2, 3, 4, 5 }));
            Assert.Null(VerificationToolResult.DesericalizeToNewVerificationResult(null));
            Assert.False(VerificationToolResult.DesericalizeVerificationResult(new byte[] { 1, 2, 3, 4, 5 }));
            Assert.Same(shared, VerificationToolResult.Instance);
        }
    }
}
