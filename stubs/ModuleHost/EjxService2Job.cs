// Stands in for the old frame's module host: the job of the EJX service 2 module (part 115, modEJXService2 with
// ctlService2Panel). The module asks for the service password before it reads the transmitter
// (ServicePasswordJob); once opened it uploads all service parameters (177, 178, 216, 218, 220, 234, 235, 236, 225)
// into its panel, whose copy text is the diagnosis information. The input is the password the host types.
namespace ModuleHost
{
    using LorreLor;
    using ModuleBaseActiveX;

    public class EjxService2Job : ServicePasswordJob
    {
        protected override string Name => "EJX service 2";

        protected override string Initialization => "EjxService2.xml";

        protected override baseServiceModuleMain CreateModule()
        {
            return new modEJXService2();
        }
    }
}
