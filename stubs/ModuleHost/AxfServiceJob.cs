// Stands in for the old frame's module host: the job of the AXF service module (part 032, ModAXFService). Once the
// host has given the module the user level, the module asks for the service password (baseServiceModuleMain); only
// after it opens its service page (initialization file) and sends its service command 190. The host drives the
// password dialog as for every service module (ServicePasswordJob).
namespace ModuleHost
{
    using DTMAxfService;
    using ModuleBaseActiveX;

    public class AxfServiceJob : ServicePasswordJob
    {
        protected override string Name => "AXF service";

        protected override string Initialization => "AxfService.xml";

        protected override baseServiceModuleMain CreateModule()
        {
            return new ModAXFService();
        }
    }
}
