/*
 * Elliptical end piece with a fixed shape factor C of 0.5 and a Height that always equals half of
 * Diameter; any value written to Height is discarded.
 */
using Welbetor.IA.DRS.Datatypes.DataTypes;

namespace Welbetor.IA.DRS.BL.Sides
{
    // Elliptical type
    public class ASMEEllipticalSide : EllipticalSide
    {
        public override double C
        {
            get
            {
                return 0.5;
            }
        }

        public override double Height
        {
            get
            {
                return Diameter / 2.0;
            }
            set
            {
                // do nothing
            }
        }
    }
}
