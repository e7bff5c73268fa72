using System;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The frame stand-in's jobs of the verification tool (AXG function 10001, CA function 10006) and of the SELVATRA
    /// verification (7201) and sensor prognosis (7204) functions: each goes through AFP.config, opens the function's
    /// user interface online and hands the DTM function its requests; the device stand-in answers the HART commands.
    /// </summary>
    public class FrameVerificationJobTests
    {
        [Fact]
        public void VerificationToolAxgReadsTheVfParametersFromTheDeviceAndRefusesTheLicence()
        {
            Assert.Equal("function 10001: Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.StandardVFDtmFunction\nread: ok\n" +
                "Calorie Span: 00-00-C0-3F (1.5)\nVerification mode: 02\nlicence: refused\n",
                FdtFrame.Program.Run("verificationtoolaxg", "QualeNor 375D", "1.5", "2", "ABCD-1234"));
        }

        [Fact]
        public void VerificationToolCaWritesTheVerificationModeToTheDevice()
        {
            Assert.Equal("function 10006: Welbetor.IA.Dtm.VerificationTool.BL.CA.HART.VerificationDtmFunction\n" +
                "device type: 371E revision 1\n" +
                "read: ok\nCalorie Span: 1.5\nVerification mode: 2\n" +
                "write Verification mode: ok\n" +
                "read: ok\nCalorie Span: 1.5\nVerification mode: 3\n" +
                "licence: refused\n",
                FdtFrame.Program.Run("verificationtoolca", "QualeNor 375D", "1.5", "2", "3", "ABCD-1234"));
        }

        [Fact]
        public void VerificationToolCaReadsTheVerificationNumberUnderItsWriteKeyWithTheReadCommand()
        {
            var frame = new FdtFrame.Frame("QualeNor 375D");
            frame.Device.UsePairs(FieldDevice.Device.VerificationToolPairs);
            frame.Device.SetHartData(128, new byte[] { 0x2C, 0xEE }, new byte[] { 0x2C, 0xEE, 7 });
            Fdt.Dtm.CommonComponent.Infrastructure.UserInterfaceFunctionComponent ui;
            var function = (Welbetor.IA.Dtm.VerificationTool.BL.HART.VerificationDtmFunctionBase)frame.OpenOnlineFunction(10006, out ui);
            var read = ((Welbetor.IA.Dtm.AdvFunc.Comm.Hart.HartParameterAccess)function.HartParameterAccessor.ParameterAccess).Read("CmdWrite_170_11502");
            frame.CloseFunction(ui);
            Assert.Equal(new byte[] { 0, 0, 0x2C, 0xEE, 7 }, (read.Value as Welbetor.IA.Dtm.AdvanceFunction.DataTypes.BinaryByteArrayValue)?.Value);
        }

        [Fact]
        public void SelvatraVerificationReadsWriteProtectAndRoleAndWritesThePin()
        {
            Assert.Equal("function 7201: Welbetor.IA.Dtm.SELVATRA.Verification.BL.HART.VerificationDtmFunction\n" +
                "write protect: on\ncurrent role: 2\nPIN: ok (device got command 180 04-D2)\nlicence: refused\n",
                FdtFrame.Program.Run("selvatraverification", "QualeNor 375D", "1", "2", "1234", "ABCD-1234"));
        }

        [Fact]
        public void SelvatraVerificationSendsAGeneralBodyAndSensorTypeUnderTheirOwnNames()
        {
            Func<object, string> send = value =>
            {
                var stream = new System.IO.MemoryStream();
                new System.Runtime.Serialization.DataContractSerializer(value.GetType()).WriteObject(stream, value);
                return System.Xml.Linq.XElement.Parse(System.Text.Encoding.UTF8.GetString(stream.ToArray())).Value;
            };
            Assert.Equal("BodyType_General_type", send(Welbetor.IA.Dtm.SELVATRA.Verification.BL.HART.EnmuParameterConvertor.BodyTypeConvertor(0)));
            Assert.Equal("SensorType_GeneralType", send(Welbetor.IA.Dtm.SELVATRA.Verification.BL.HART.EnmuParameterConvertor.SensorTypeConvertor(0)));
        }

        [Fact]
        public void SelvatraMaintenanceWritesTheTlaThatItReadsBack()
        {
            Assert.Equal("function 7204: Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.SensorPrognosisDtmFunction\n" +
                "TLA: 2.5\nwrite TLA: ok\nTLA: 7.25\nwrite protect: off\n",
                FdtFrame.Program.Run("selvatramaintenance", "QualeNor 375D", "2.5", "7.25"));
        }
    }
}
