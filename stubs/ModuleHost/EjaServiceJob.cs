// Stands in for the old frame's module host: the job of the EJA service module (part 137, modEJAService). The
// module asks for the service password before it reads the transmitter (ServicePasswordJob); once opened it reads
// the frequencies (175), the error records and the minimum/maximum records (140, 137), the identity (0) and the
// analog output limits (170) into its panel. The input is the password the host types.
namespace ModuleHost
{
    using DTMEjaService;
    using ModuleBaseActiveX;

    public class EjaServiceJob : ServicePasswordJob
    {
        protected override string Name => "EJA service";

        protected override string Initialization => "EjaService.xml";

        protected override baseServiceModuleMain CreateModule()
        {
            return new modEJAService();
        }
    }
}
