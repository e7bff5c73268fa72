/*
 * Elliptical end piece whose Height is derived from Diameter and whose C grows with the ratio of
 * wall thickness to diameter; any value written to Height is discarded.
 */
using System;
using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.BL.Resources;

namespace Welbetor.IA.DRS.BL.Sides
{
    public class DIN28013Side : EllipticalSide
    {
        public override double C
        {
            get
            {
                var r = WallThickness / (WallThickness + Diameter) / 2.0;
                return 0.49951 + 0.10462 * r + 2.3227 * r * r;
            }
        }

        public override double Height
        {
            get
            {
                var _a = 0.8;
                var _b = 0.154;
                // With Diameter 1 the root is √0.2976 ≈ 0.546, which gives 2·0.254 ≈ 0.509 after
                // rounding to three decimals.
                return Math.Round(2 * Diameter * (_a - Math.Sqrt((_a - _b) * (_a - _b) - (_b - 0.5) * (_b - 0.5))), 3);
            }
            set
            {
                // do nothing
            }
        }
    }
}
