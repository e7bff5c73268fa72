/*
 * Sorts device type id strings into two groups. A fixed set of hexadecimal ids returns true from
 * UseDds. Every other id goes to UseDragonX, including null or the same id in different letter
 * case, such as "0x371e".
 */
namespace Fdt.Dtm.Infrastructure
{
    public class WpfFunctionHelper
    {
        public static bool UseDds(string devTypeId)
        {
            switch (devTypeId)
            {
                case "0x3711":      //YTA310
                case "0x3712":      //YTA510
                    return true;

                case "0x3751":      //YTA530
                    return true;

                case "0x371E":     //YDA101
                    return true;

                case "0x371A":      //YM1001
                case "0x371B":      //YM5001
                case "0x371C":      //YM2001
                    return true;

                case "0x375F":      //THA500
                case "0x3760":      //THA100
                    return true;

                case "0x375C":     //SR300
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// The exact complement of UseDds, so each id selects exactly one of the two.
        /// </summary>
        public static bool UseDragonX(string devTypeId)
        {
            return !UseDds(devTypeId);
        }
    }
}
