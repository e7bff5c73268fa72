/*
 * Torispherical end piece whose Height is derived from Diameter alone and whose C depends on the
 * ratio of wall thickness to diameter; any value written to Height is ignored.
 */
using System;
using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.BL.Resources;

namespace Welbetor.IA.DRS.BL.Sides
{
    // Torispherical type
    public class DIN28011Side : TorisphericalSide
    {
        public override double C
        {
            get
            {
                var r = WallThickness / (WallThickness + Diameter) / 2.0;
                return 0.37802 + 0.05073 * r + 1.3762 * r * r;
            }
        }

        public override double Height
        {
            get
            {
                var _a = 1;
                var _b = 0.1;
                // With Diameter 1 the square root is √0.65 ≈ 0.806, which gives 2·0.194 ≈ 0.388
                // after rounding to three decimals.
                return Math.Round(2 * Diameter * (_a - Math.Sqrt((_a - _b) * (_a - _b) - (_b - 0.5) * (_b - 0.5))), 3);
            }
            set
            {
                // do nothing
            }
        }
    }
}
