// Stand-in for the FDT 2 standard library type Fdt.Communication.CommunicationError: why a communication transaction failed.
namespace Fdt.Communication
{
    public class CommunicationError
    {
        public string ErrorDescriptor { get; set; }
    }
}
