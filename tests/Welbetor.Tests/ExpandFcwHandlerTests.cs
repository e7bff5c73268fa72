/*
 * Runs the expanded wizard's primary device code and binary file handlers against a fake
 * calculation engine built on RealProxy. The fake answers each call by method name from a
 * dictionary and logs every name it sees. The primary device tests check that the response carries
 * the engine's device code, its flow calculation mode and a flag for a user defined element or
 * pipe material. The binary file tests check the order validate, initialize, open. They also check
 * that a failed validation stops before the other two steps, and that the failing step's error
 * text becomes the response description.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Welbetor.IA.ExpandFcw.Datatypes.Messages;
using Welbetor.IA.ExpandFcw.MessageHandlers.ActionHandler;
using Welbetor.IA.ExpandFcw.MessageHandlers.PrimaryElementSetupHandler;
using Welbetor.IA.Fcw.Calculations.Datatypes;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 205: the expanded flow configuration wizard's request handlers over the calculation
    /// engine (IFcwCalculations2). The engine here answers the members a test names and records
    /// every call; any other member gives the default of its return type.
    /// </summary>
    public class ExpandFcwHandlerTests
    {
        /// <summary>
        /// Every call made through this proxy's transparent proxy reaches Invoke as a message,
        /// whatever interface member it names.
        /// </summary>
        private sealed class Calculations : RealProxy
        {
            /// <summary>
            /// Keyed by method name alone, so overloads of one name share an answer. Each function
            /// receives the call's argument array, which the binary file test uses to capture a[0].
            /// </summary>
            public readonly Dictionary<string, Func<object[], object>> Answers = new Dictionary<string, Func<object[], object>>();
            /// <summary>
            /// Holds the names in call order, answered or not, so a test can assert the exact
            /// sequence and that nothing else ran.
            /// </summary>
            public readonly List<string> Calls = new List<string>();

            public Calculations() : base(typeof(IFcwCalculations2))
            {
            }

            /// <summary>
            /// Each access asks for the transparent proxy. Calls through it reach the same Invoke
            /// and so share Answers and Calls.
            /// </summary>
            public IFcwCalculations2 Engine => (IFcwCalculations2)GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                // The name is recorded before the answer runs, so a call is listed even when its
                // answer throws.
                Calls.Add(call.MethodName);
                Func<object[], object> answer;
                var returnType = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
                // An unanswered member that returns a value type gets a new default instance, such
                // as 0 for an int or false for a bool. Void and reference returns get null.
                object result = Answers.TryGetValue(call.MethodName, out answer) ? answer(call.Args)
                    : (returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null);
                // No out arguments are passed back (null, count 0), so this fake never sets the
                // engine's out or ref parameters.
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// Answers the three queries whose results the code response reports. For example,
        /// PrimaryDevice(14, 2, "SUS316", "SUS304") gives device code 14, mode 2 and two ordinary
        /// materials.
        /// </summary>
        private static Calculations PrimaryDevice(int code, int mode, string peMaterial, string pipeMaterial)
        {
            var calculations = new Calculations();
            calculations.Answers["GetPrimaryDeviceCode"] = a => code;
            calculations.Answers["GetModeSelectionInfo"] = a => new ModeSelectionInformation { Xmtr_SimpleFlowCalcMode = mode };
            calculations.Answers["GetPrimaryElementSetupInfo"] = a => new PrimaryElementSetupInformation { UI_PEMaterial = peMaterial, UI_PipeMaterial = pipeMaterial };
            return calculations;
        }

        [Fact]
        public void PrimaryDeviceCodeComesWithTheFlowCalculationMode()
        {
            var calculations = PrimaryDevice(14, 2, "SUS316", "SUS304");

            var response = new GetPrimaryDeviceCodeHandler(calculations.Engine, null).ProcessDtmMessage(new GetPrimaryDeviceCodeRequestMessage(CultureInfo.InvariantCulture));

            var codeResponse = Assert.IsType<GetPrimaryDeviceCodeResponseMessage>(response);
            Assert.Equal(14, codeResponse.DeviceCode);
            Assert.Equal(2, codeResponse.SelectedMode);
            Assert.False(codeResponse.IsUserDefinedMaterial);
        }

        // Either material being the user defined one sets the flag; the text is matched exactly.
        [Theory]
        [InlineData("User defined material", "SUS304", true)]
        [InlineData("SUS316", "User defined material", true)]
        [InlineData("user defined material", "SUS304", false)]
        [InlineData(null, null, false)]
        public void UserDefinedMaterialOfTheElementOrThePipeIsReported(string peMaterial, string pipeMaterial, bool expected)
        {
            // Code and mode stay fixed; only the two material strings vary between cases,
            // including both null.
            var calculations = PrimaryDevice(1, 0, peMaterial, pipeMaterial);

            var response = (GetPrimaryDeviceCodeResponseMessage)new GetPrimaryDeviceCodeHandler(calculations.Engine, null)
                .ProcessDtmMessage(new GetPrimaryDeviceCodeRequestMessage(CultureInfo.InvariantCulture));

            Assert.Equal(expected, response.IsUserDefinedMaterial);
        }

        [Fact]
        public void AValidBinaryFileIsLoadedIntoAFreshEngine()
        {
            var calculations = new Calculations();
            byte[] opened = null;
            // A ReturnValue of 0 counts as success here. Initialize has no answer, so it returns
            // its default.
            calculations.Answers["ValidateBinaryFile"] = a => new ResultInfo { ReturnValue = 0 };
            calculations.Answers["OpenBinaryFile"] = a => { opened = (byte[])a[0]; return new ResultInfo { ReturnValue = 0 }; };
            var data = new byte[] { 1, 2, 3 };

            var response = new OpenBinaryFileHandler(calculations.Engine, null).ProcessDtmMessage(new OpenBinaryFileRequestMessage(data));

            Assert.Equal(FcwResult.Succeed, Assert.IsType<OpenBinaryFileResponseMessage>(response).FcwResultInfo.Result);
            // The exact list proves that initialization comes after validation and before opening,
            // and that no other engine member is called.
            Assert.Equal(new[] { "ValidateBinaryFile", "Initialize", "OpenBinaryFile" }, calculations.Calls);
            Assert.Equal(data, opened);
        }

        [Fact]
        public void AFileThatFailsValidationIsNeitherInitializedNorOpened()
        {
            var calculations = new Calculations();
            // A nonzero ReturnValue fails validation, and its ErrorInfo is expected back as the
            // description.
            calculations.Answers["ValidateBinaryFile"] = a => new ResultInfo { ReturnValue = 3, ErrorInfo = "Checksum error" };

            var response = (OpenBinaryFileResponseMessage)new OpenBinaryFileHandler(calculations.Engine, null).ProcessDtmMessage(new OpenBinaryFileRequestMessage(new byte[] { 9 }));

            Assert.Equal(FcwResult.Fail, response.FcwResultInfo.Result);
            Assert.Equal("Checksum error", response.FcwResultInfo.Description);
            Assert.Equal(new[] { "ValidateBinaryFile" }, calculations.Calls);
        }

        [Fact]
        public void AFileThatValidatesButFailsToOpenReportsTheOpenError()
        {
            var calculations = new Calculations();
            calculations.Answers["ValidateBinaryFile"] = a => new ResultInfo { ReturnValue = 0 };
            // Validation passes but opening returns -1, so the description must come from the open
            // result.
            calculations.Answers["OpenBinaryFile"] = a => new ResultInfo { ReturnValue = -1, ErrorInfo = "Version mismatch" };

            var response = (OpenBinaryFileResponseMessage)new OpenBinaryFileHandler(calculations.Engine, null).ProcessDtmMessage(new OpenBinaryFileRequestMessage(new byte[] { 9 }));

            Assert.Equal(FcwResult.Fail, response.FcwResultInfo.Result);
            Assert.Equal("Version mismatch", response.FcwResultInfo.Description);
        }
    }
}
