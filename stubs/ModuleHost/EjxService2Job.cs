// Stands in for the old frame's module host: the job of the EJX service 2 module (part 115, modEJXService2 with
// ctlService2Panel). The module asks for the service password before it reads the transmitter
// (ServicePasswordJob); once opened it uploads all service parameters (177, 178, 216, 218, 220, 234, 235, 236, 225)
// into its panel, whose copy text is the diagnosis information. The input is the password the host types;
// "ejx910:password" runs the EJX910 service (an initialization name with EJX910), which uploads the
// EJX910 parameters and flow data (177, 178, 207, 220, 222, 205, 198, 200, 202, 204, 214, 216). The panel's reset
// of the recover count sends 226 (read by 225), on the EJX910 225 (read by 205).
namespace ModuleHost
{
    using System.Windows.Forms;
    using LorreLor;
    using ModuleBaseActiveX;

    public class EjxService2Job : ServicePasswordJob
    {
        protected override string Name => "EJX service 2";

        protected override string Initialization => Variant == "ejx910" ? "EjxService2_EJX910.xml" : "EjxService2.xml";

        public override Control CreatePage()
        {
            if (Variant == "ejx910")
                Manager.Device.ClearCommands[225] = (205, 3);
            else
                Manager.Device.ClearCommands[226] = (225, 0);
            return base.CreatePage();
        }

        protected override baseServiceModuleMain CreateModule()
        {
            return new modEJXService2();
        }
    }
}
