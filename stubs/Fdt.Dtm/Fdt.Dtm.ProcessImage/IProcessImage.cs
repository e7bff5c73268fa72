// Stand-in for the FDT 2 standard library type Fdt.Dtm.ProcessImage.IProcessImage: the process image of a DTM.
namespace Fdt.Dtm.ProcessImage
{
    public interface IProcessImage
    {
    }
}
