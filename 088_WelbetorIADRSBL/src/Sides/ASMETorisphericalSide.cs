/*
 * Torispherical end piece that adds a knuckle radius. Its C factor is computed from WallThickness,
 * Diameter and KnuckleRadius, and its parameter check adds a positive-radius rule after the base
 * wall-thickness check.
 */
using System.Globalization;
using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.BL.Resources;

namespace Welbetor.IA.DRS.BL.Sides
{
    // Torispherical type
    public class ASMETorisphericalSide : TorisphericalSide
    {
        public double KnuckleRadius { get; set; }

        public override double C
        {
            get
            {
                // d is twice the sum of WallThickness and Diameter; for example, Diameter 1 and
                // WallThickness 0.01 give d 2.02 and wd ≈ 0.00495.
                var d = (WallThickness + Diameter) * 2.0;
                var wd = WallThickness / d;
                return 0.30939 + 1.7197 * (KnuckleRadius - 0.06 * d) / Diameter / 2.0 - 0.16116 * wd + 0.98997 * wd * wd;
            }
        }

        public override bool CheckParameters(System.Globalization.CultureInfo cultureInfo, out string errorMessage)
        {
            errorMessage = null;
            // The base check runs first, so a bad wall thickness is reported before the knuckle
            // radius is checked.
            if (!base.CheckParameters(cultureInfo, out errorMessage))
            {
                return false;
            }

            if (this.KnuckleRadius <= 0)
            {
                errorMessage = Strings.ErrorMsg_InvalidKnuckleRadius;
                return false;
            }
            return true;
        }
    }
}
