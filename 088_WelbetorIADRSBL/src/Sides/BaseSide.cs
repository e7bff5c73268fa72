/*
 * Common base for tank end pieces: it holds orientation, diameter and height, and derives the
 * deepest fill and the full volume from them. Volume passes MaximizeDepth into the subclass's
 * CalculateVolume, so each subclass supplies the geometry while the base sets how deep the piece
 * can be filled.
 */
using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.BL.Resources;
using System.Globalization;

namespace Welbetor.IA.DRS.BL.Sides
{
    public abstract class BaseSide
    {
        public SideOrientation Orientation { get; set; }

        public double Diameter { get; set; }

        public virtual double Height { get; set; }

        /// <summary>
        /// When Orientation.IsHorizontal() is true the depth is twice Diameter, otherwise it is
        /// Height; the volume formulas clamp fill heights to this value.
        /// </summary>
        public double MaximizeDepth
        {
            get
            {
                if (Orientation.IsHorizontal())
                {
                    return 2.0 * Diameter;
                }
                else
                {
                    return Height;
                }
            }
        }

        public double Volume
        {
            get
            {
                return this.CalculateVolume(MaximizeDepth);
            }
        }

        /// <summary>
        /// Each of the four orientations maps to a localized label, and any other value yields
        /// null.
        /// </summary>
        protected string HeightLabel
        {
            get
            {
                switch (this.Orientation)
                {
                    case SideOrientation.Top:
                        return Strings.Label_TopHeight;
                    case SideOrientation.Bottom:
                        return Strings.Label_BottomHeight;
                    case SideOrientation.Left:
                        return Strings.Label_LeftWidth;
                    case SideOrientation.Right:
                        return Strings.Label_RightWidth;
                    default:
                        return null;
                }
            }
        }

        public abstract double CalculateVolume(double height);

        public abstract bool CheckParameters(CultureInfo cultureInfo, out string errorMessage);
    }
}
