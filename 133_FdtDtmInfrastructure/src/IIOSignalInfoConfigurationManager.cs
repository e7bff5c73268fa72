/*
 * Supplies an I/O signal info configuration object.
 */
namespace Fdt.Dtm.Infrastructure
{
    public interface IIOSignalInfoConfigurationManager
    {
        IOSignalInfoConfiguration GetIOSignalInfoConfiguration();
    }
}
