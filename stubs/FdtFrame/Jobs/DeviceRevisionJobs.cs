// Stand-in for the FDT frame application: the device revision selection. The frame plays the selection dialog
// (part 111's WpfDeviceRevisionSelectionFunctionControl): it asks the device model for its custom information, picks
// the revision given as input among the revisions of FunctionInfo.xml and hands the choice back, both through the
// device model's message dispatcher.
using System.Linq;
using DeviceDtm.Dtm.Messages;
using Fdt.Dtm;

namespace FdtFrame.Jobs
{
    public static class DeviceRevisionJobs
    {
        public static string Revision(Frame frame, string[] input)
        {
            frame.Start(DatasetState.DatasetCreate);
            var dialog = frame.OpenDialog(DeviceDtm.Dtm.KnownFunctions.WpfDeviceRevisionSelectionFunction.Id, new FrameUi());
            var customInfo = Frame.Send<GetCustomInfoResponseMessage>(dialog, new GetCustomInfoRequestMessage()).CustomInfo;
            var text = string.Format("revisions: {0} (default {1}, now {2})\n", string.Join(", ", customInfo.DevRevSwitch.SelectDevRevList),
                customInfo.DevRevSwitch.DefaultDevRev, frame.Model.DeviceRevision);
            customInfo.DevRevSwitch.SelectedDevRev = input[0];
            var set = Frame.Send<SetCustomInfoResponseMessage>(dialog, new SetCustomInfoRequestMessage(customInfo));
            var dataset = (DeviceDtm.Dtm.YDeviceDataset)frame.Model.Dataset;
            text += string.Format("selected {0}: {1}; device model revision {2}, dataset revision {3}\n", input[0], set.Result ? "ok" : "refused",
                frame.Model.DeviceRevision, dataset.DtmConfigurationItemData.DevRev);
            frame.Host.Release(false);
            return text;
        }
    }
}
