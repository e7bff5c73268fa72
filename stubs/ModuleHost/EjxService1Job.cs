// Stands in for the old frame's module host: the job of the EJX service 1 module (part 131, modEJXService1). The
// module asks for the service password before it reads the transmitter (ServicePasswordJob); once opened it
// uploads the identity and service data (13, 177, 178, 232 or 230 for the EJX910) and the memory cells (238) and
// writes the diagnosis report into its panel. The input is the password the host types.
namespace ModuleHost
{
    using GalvoVex;
    using ModuleBaseActiveX;

    public class EjxService1Job : ServicePasswordJob
    {
        protected override string Name => "EJX service 1";

        protected override string Initialization => "EjxService1.xml";

        protected override baseServiceModuleMain CreateModule()
        {
            return new modEJXService1();
        }
    }
}
