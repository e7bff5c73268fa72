// Stands in for the old frame's module host: the job of the EJA service module (part 137, modEJAService). The
// module asks for the service password before it reads the transmitter (ServicePasswordJob); once opened it reads
// the frequencies (175), the error records and the minimum/maximum records (140, 137), the identity (0) and the
// analog output limits (170) into its panel; it writes the limits (171) and clears the trim data (133). The input
// is the password the host types; "rev3:password" runs the Rev3 transmitter's service (an initialization name with
// Rev3), which also reads the recover count (185) and clears it (186).
namespace ModuleHost
{
    using System.Windows.Forms;
    using DTMEjaService;
    using ModuleBaseActiveX;

    public class EjaServiceJob : ServicePasswordJob
    {
        protected override string Name => "EJA service";

        protected override string Initialization => Variant == "rev3" ? "EjaService_Rev3.xml" : "EjaService.xml";

        public override Control CreatePage()
        {
            // The transmitter's writes: the range limits that 170 reads, the recover count clear, the trim data clear.
            Manager.Device.BlockWrites[171] = 170;
            Manager.Device.ClearCommands[186] = (185, 0);
            Manager.Device.SettingCommands[133] = 0;
            return base.CreatePage();
        }

        protected override baseServiceModuleMain CreateModule()
        {
            return new modEJAService();
        }
    }
}
