using System.Linq;
using System.Windows;
using Welbetor.IA.Ofc.Datatypes;


namespace Welbetor.IA.Ofc.UI.Common.Conversion
{
    /// <summary>
    /// Provides the static method to convert value of Dynamic viscosity among kinds of unit measurements.
    /// </summary>
    public static class ViscosityDynamicConversion
    {
        /// <summary>
        /// Converts from Pa*s to lbf*s/ft2.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <returns>The converted value.</returns>
        public static double ConvertPaSecToLbFtSec(double value)
        {
            // Multiplies by feet per metre and divides by the pound-mass constant in kilograms, so
            // an input of 1 gives about 0.672.
            return 0.3048 * value / 0.45359237;
        }
    }
}
