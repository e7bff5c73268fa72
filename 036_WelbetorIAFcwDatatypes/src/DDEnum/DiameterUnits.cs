/*
 * Diameter units: millimetres as 0 and inches as 1, each with a YDisplay label.
 */
using Welbetor.IA.Fcw.Resource.Properties;

namespace Welbetor.IA.Fcw.Datatypes.DDEnum
{
    public enum DiameterUnits
    {
        [YDisplay("mm")]
        Millimeter = 0,
        [YDisplay("in")]
        Inch = 1
    }
}
