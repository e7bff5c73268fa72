/*
 * Unit of device work run by DeviceService; Excute returns true on success.
 */
namespace QualeNor.Service.Operations
{
    public interface IOperation
    {
        bool Excute();
    }
}
