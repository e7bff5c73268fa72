// Stand-in for the FDT 2 standard library type Fdt.Dtm.AccessControl.IDeviceModelRoleAccess: access to the device model in the name of a user role.
namespace Fdt.Dtm.AccessControl
{
    public interface IDeviceModelRoleAccess
    {
    }
}
