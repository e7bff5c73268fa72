// Stand-in for the FDT 2 standard library type Fdt.Hart.HartInfo: helpers that build HART descriptions (physical layers).
namespace Fdt.Hart
{
    public static class HartInfo
    {
        public static PhysicalLayer CreatePhysicalLayerFsk()
        {
            return new PhysicalLayer(PhysicalLayer.PhysicalLayerType.Fsk);
        }
    }
}
