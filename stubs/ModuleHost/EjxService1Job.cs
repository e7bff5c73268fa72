// Stands in for the old frame's module host: the job of the EJX service 1 module (part 131, modEJXService1). The
// module asks for the service password before it reads the transmitter (ServicePasswordJob); once opened it
// uploads the identity and service data (13, 177, 178, 232 or 230 for the EJX910) and the memory cells (238) and
// writes the diagnosis report into its panel. The input is the password the host types; "ejx910:password" runs the
// EJX910 service (an initialization name with EJX910): identity and alarms (13, 177, 178, 230) and the
// EJX910 memory table (238) into the EJX910 report.
namespace ModuleHost
{
    using GalvoVex;
    using ModuleBaseActiveX;

    public class EjxService1Job : ServicePasswordJob
    {
        protected override string Name => "EJX service 1";

        protected override string Initialization => Variant == "ejx910" ? "EjxService1_EJX910.xml" : "EjxService1.xml";

        protected override baseServiceModuleMain CreateModule()
        {
            return new modEJXService1();
        }
    }
}
