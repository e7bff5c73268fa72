// Stand-in for the FDT 2 standard library type Fdt.Dtm.DataAccess.IDeviceData: the data read from and written to the device, by id.
namespace Fdt.Dtm.DataAccess
{
    public interface IDeviceData : IData
    {
    }
}
