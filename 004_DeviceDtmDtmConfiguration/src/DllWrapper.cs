/*
 * Exposes the kernel32 user geographic-location calls through public static wrappers. The getter
 * casts the enum value to the uint that GetUserGeoID takes, and the setter passes the id straight
 * through.
 */
using System.Runtime.InteropServices;


namespace DeviceDtm.Dtm.Configuration
{
    public enum SysGeoClass : uint
    {
        GEOCLASS_NATION = 16,
        GEOCLASS_REGION = 14
    }

    public class DllWrapper
    {
        [DllImport("kernel32.dll", EntryPoint = "GetUserGeoID")]
        private static extern int GetUserGeoID(uint SysGeoClass);

        [DllImport("kernel32.dll", EntryPoint = "SetUserGeoID")]
        private static extern bool SetUserGeoID(int GeoId);

        public static int WrapGetUserGeoID(SysGeoClass sysGeoClass)
        {
            return GetUserGeoID((uint)sysGeoClass);
        }

        public static bool WrapSetUserGeoID(int GeoId)
        {
            return SetUserGeoID(GeoId);
        }
    }
}
