// Stand-in for the FDT frame application: runs one job of the frame with the DTM of this project and prints its
// result. Usage: FdtFrame.exe <job> [device type] [input...]; the device type is the name of a type the DTM
// configuration offers (default: the first one).
using System;
using System.Collections.Generic;
using System.Linq;
using DeviceDtm.Dtm;
using DeviceDtm.Dtm.Messages;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract;

namespace FdtFrame
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            try
            {
                Console.Write(Run(args));
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                return 1;
            }
        }

        public static string Run(params string[] args)
        {
            string job = args.Length > 0 ? args[0] : "types";
            if (job == "types")
            {
                return string.Concat(new DeviceDtm.Dtm.Configuration.DtmConfiguration().GetDeviceTypes(null)
                    .Select(t => string.Format("{0}\t{1}\t{2}\trevision {3}\t{4}\n", t.Identity.Name, t.Identity.Vendor, t.Identity.Id, t.Identity.Version, t.DatasetFormatId.Value)));
            }
            string typeName = args.Length > 1 ? args[1] : new DeviceDtm.Dtm.Configuration.DtmConfiguration().GetDeviceTypes(null).First().Identity.Name;
            var input = args.Skip(2).ToArray();
            var frame = new Frame(typeName);
            switch (job)
            {
                case "read":
                    return Read(frame, input);
                case "dataset":
                    return Dataset(frame);
                case "report":
                    return Report(frame, input.Length > 0 ? input[0] : System.IO.Path.GetTempPath());
                default:
                    throw new ArgumentException("Unknown job " + job);
            }
        }

        private static string Hex(byte[] bytes)
        {
            return bytes == null ? "(none)" : BitConverter.ToString(bytes);
        }

        /// <summary>Creates a new DTM instance (its instance data is saved in the dataset), then opens the saved dataset in a second instance.</summary>
        public static string Dataset(Frame frame)
        {
            frame.Start(DatasetState.DatasetCreate);
            var text = "saved: " + string.Join(", ", ((Fdt.Dtm.CommonComponent.Infrastructure.DtmDataset)frame.Dataset).Keys) + "\n";
            frame.Host.Release(false);
            var second = new Frame(frame.DeviceType.Identity.Name, frame.Device, frame.Dataset);
            second.Start(DatasetState.DatasetLoad);
            var model = (Fdt.Dtm.Infrastructure.DeviceModelProxy)second.Host.DeviceModel;
            text += "loaded: " + string.Join(", ", ((Fdt.Dtm.CommonComponent.Infrastructure.DtmDataset)second.Dataset).Keys) + "\n";
            second.Host.Release(false);
            return text;
        }

        /// <summary>Generates the report of the given id (1 online, 2 offline parameters) into a folder and prints its file.</summary>
        public static string Report(Frame frame, string folder)
        {
            frame.Start(DatasetState.DatasetCreate);
            var reporting = frame.Host.DeviceModel.Reporting;
            var file = reporting.EndGenerateReport(reporting.BeginGenerateReport(2, new Uri(System.IO.Path.GetFullPath(folder)), (p, s) => { }, null, null));
            frame.Host.Release(false);
            return "report: " + file + "\n" + System.IO.File.ReadAllText(System.IO.Path.Combine(folder, file));
        }

        /// <summary>Goes online, reads the device information and the DD variables named by symbol.</summary>
        public static string Read(Frame frame, string[] symbols)
        {
            frame.Start(DatasetState.DatasetCreate);
            frame.GoOnline();
            var ui = new FrameUi();
            var online = frame.Open(KnownFunctions.OnlineParameters.Id, ui);
            var created = Frame.Send<CreateDeviceResponseMessage>(online, new CreateDeviceRequestMessage(KnownFunctions.OnlineParameters.Id));
            var text = "create device: " + created.result + "\n";
            var info = Frame.Send<ReadDeviceInformationResponseMessage>(online, new ReadDeviceInformationRequestMessage(online.InvokeId));
            text += string.Format("device: {0} type {1} ({2}) revision {3} vendor {4} ({5})\n", info.Model, info.DeviceType, info.DeviceTypeId, info.DeviceRevision, info.Vendor, info.VendorId);
            Frame.Send<CreateDragonXResponseMessage>(online, new CreateDragonXRequestMessage(KnownFunctions.OnlineParameters.Id));
            var values = Frame.Send<GetItemValueResponseMessage>(online, new GetItemValueRequestMessage(KnownFunctions.OnlineParameters.Id, symbols.ToList()));
            foreach (var symbol in symbols)
            {
                byte[] value;
                values.Results.TryGetValue(symbol, out value);
                text += symbol + " = " + Hex(value) + "\n";
            }
            frame.Stop();
            return text;
        }
    }
}
