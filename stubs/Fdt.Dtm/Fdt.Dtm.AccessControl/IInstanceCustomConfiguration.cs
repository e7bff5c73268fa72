// Stand-in for the FDT 2 standard library type Fdt.Dtm.AccessControl.IInstanceCustomConfiguration: custom access settings of the DTM instance.
namespace Fdt.Dtm.AccessControl
{
    public interface IInstanceCustomConfiguration
    {
    }
}
