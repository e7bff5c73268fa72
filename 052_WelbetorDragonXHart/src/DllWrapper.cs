/*
 * Exposes the Windows kernel32 functions that read and set the user's geographic location ID
 * through static wrappers; the read wrapper casts SysGeoClass to the uint the native call takes.
 */
namespace Welbetor.DragonX.Hart
{
    using System.Runtime.InteropServices;

    public class DllWrapper
    {
        [DllImport("kernel32.dll")]
        private static extern int GetUserGeoID(uint SysGeoClass);
        [DllImport("kernel32.dll")]
        private static extern bool SetUserGeoID(int GeoId);
        public static int WrapGetUserGeoID(SysGeoClass sysGeoClass)
        {
            int ret = GetUserGeoID((uint)sysGeoClass);
            return ret;
        }
        public static bool WrapSetUserGeoID(int GeoId)
        {
            bool ret = SetUserGeoID(GeoId);
            return ret;
        }
    }
}
