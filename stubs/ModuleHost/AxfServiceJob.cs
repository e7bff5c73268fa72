// Stands in for the old frame's module host: the job of the AXF service module (part 032, ModAXFService). Once the
// host has given the module the user level, the module asks for the service password (baseServiceModuleMain); only
// after it opens its service page (initialization file) and sends its service command 190. The host drives the
// password dialog as for every service module (ServicePasswordJob). The device is the AXF converter
// (LoopTestDevice's AXFA11, which answers 190); the host's data set holds its flow rate and unit (its PV), which
// the service page of AxfService.xml observes.
namespace ModuleHost
{
    using DTMAxfService;
    using ModuleBaseActiveX;

    public class AxfServiceJob : ServicePasswordJob
    {
        protected override string Name => "AXF service";

        protected override string Initialization => "AxfService.xml";

        public override System.Windows.Forms.Control CreatePage()
        {
            LoopTestDevice.Setup(Manager.Device, "axfa11");
            Manager.SetValue("flow_rate", Manager.Device.PV.Value);
            Manager.SetValue("flow_units", Manager.Device.PV.Unit);
            return base.CreatePage();
        }

        protected override baseServiceModuleMain CreateModule()
        {
            return new ModAXFService();
        }
    }
}
