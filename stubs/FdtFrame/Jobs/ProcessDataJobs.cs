// Stand-in for the FDT frame application: the process data (IO signals) that the frame asks a DTM instance for: the
// device model's process data (part 133's YProcessData: the signals of the device type's ProcessData.cfg, found by
// the identity of SupportedDevices*.xml, read by IOSignalInfoConfigurationManager), and the lock of one signal under
// the frame's application tag (SetIOSignalInfo, kept in the instance's dataset).
using System.Linq;
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.IO;
using Fdt.Dtm.IO.Hart;

namespace FdtFrame.Jobs
{
    public static class ProcessDataJobs
    {
        /// <summary>
        /// Lists the process data of a new DTM instance for an engineer, locks the signal given as input under the frame
        /// application tag given as input and lists the process data again.
        /// </summary>
        public static string ProcessData(Frame frame, string[] input)
        {
            frame.Start(DatasetState.DatasetCreate, new UserInfo("engineer", UserInfo.UserLevel.Engineer, "project"));
            var processData = frame.Host.DeviceModel.ProcessData;
            var protocolId = frame.DeviceType.BusCategories.First().ProtocolId;
            var text = Signals(processData.EndGetProcessData(processData.BeginGetProcessData(protocolId, null, null)));
            processData.SetIOSignalInfo(protocolId, input[0], input[1], true);
            text += "locked " + input[0] + ":\n" + Signals(processData.EndGetProcessData(processData.BeginGetProcessData(protocolId, null, null)));
            text += "dataset: " + string.Join(", ", ((Fdt.Dtm.CommonComponent.Infrastructure.DtmDataset)frame.Dataset).Keys) + "\n";
            frame.Host.Release(false);
            return text;
        }

        private static string Signals(ProcessDataInfo info)
        {
            var text = "";
            foreach (var signal in info.ProcessDataItems.OfType<IOSignalInfo>())
            {
                var hart = signal as IOSignalInfo<HartIOSignalInfo>;
                text += string.Format("{0}: {1} \"{2}\", {3} {4}, unit {5}, HART {6}, {7}{8}\n", signal.Id, signal.Name, signal.Label, signal.IECDatatype, signal.SignalType,
                    signal.UnitInfoRef == null ? "-" : signal.UnitInfoRef.IOSignalRef.IOSignalId,
                    hart == null || hart.ProtocolSpecificInfo == null ? "-" : hart.ProtocolSpecificInfo.DeviceVariableAssignment + " code " + hart.ProtocolSpecificInfo.DeviceVariableCode,
                    signal.IsLocked ? "locked" : "unlocked", string.IsNullOrEmpty(signal.FrameApplicationTag) ? "" : " by " + signal.FrameApplicationTag);
            }
            return text;
        }
    }
}
