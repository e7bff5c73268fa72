// Stand-in for the FDT 2 standard library type Fdt.Dtm.ConnectMode: whether a DTM connects to its device as soon as communication is allowed (online) or only on demand (offline).
namespace Fdt.Dtm
{
    public enum ConnectMode
    {
        Offline,
        Online,
        /// <summary>Connects when an online function needs the device.</summary>
        AutomaticConnect
    }
}
