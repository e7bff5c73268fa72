/*
 * Base for tank shapes that turn a liquid level into a volume and a level difference and that
 * validate their own settings. In Mode1 the zero and full levels come straight from ZeroPoint and
 * FullPoint; in any other mode they are derived from ZeroPressure and FullPressure as a head above
 * ReferencePoint. Subclasses supply Height, CalculateVolume and CalculatePressure. CheckParameters
 * runs the range checks and then hands over to CheckCalculationResult, which evaluates those
 * formulas at both levels.
 */
using System.Globalization;
using Welbetor.IA.DRS.BL.Resources;
using DataTypes = Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.BL.Sides;

namespace Welbetor.IA.DRS.BL.Tanks
{
    public abstract class BaseTank
    {
        #region Constants

        /// <summary>
        /// Gravitational acceleration, used to turn a pressure in kPa into a liquid head as P /
        /// (Density * g).
        /// </summary>
        protected const double g = 9.8;

        #endregion

        #region Properties
        
        public DataTypes.ParameterModes Mode { get; set; }
        public double BottomPoint {
            get
            {
                return 0.0;
            }
        }
        public double ReferencePoint { get; set; }
        public double ZeroPoint { get; set; }
        public double FullPoint { get; set; }
        public abstract double Height { get; }
        public double ZeroPressure { get; set; }
        public double FullPressure { get; set; }
        public double Density { get; set; }
        public DataTypes.PressureUnits PressureUnit { get; set; }
        public double ZeroHeight
        {
            get
            {
                if (Mode == DataTypes.ParameterModes.Mode1)
                {
                    return ZeroPoint;
                }
                else
                {
                    // The pressure is converted to kPa and divided by Density * g, then offset by
                    // the reference. For example, 19.6 kPa with Density 2 gives 19.6 / 19.6 = 1,
                    // so the zero level is ReferencePoint + 1. FullHeight below uses the same
                    // conversion.
                    return DataTypes.PressureUnitsExtension.TokPa(PressureUnit, ZeroPressure) / (Density * g) + ReferencePoint;
                }
            }
        }
        public double FullHeight
        {
            get
            {
                if (Mode == DataTypes.ParameterModes.Mode1)
                {
                    return FullPoint;
                }
                else
                {
                    return DataTypes.PressureUnitsExtension.TokPa(PressureUnit, FullPressure) / (Density * g) + ReferencePoint;
                }
            }
        }

        #endregion

        #region Protected Methods

        protected BaseTank()
        {
        }

        #endregion

        #region Common Methods

        public abstract double CalculateVolume(double height);
        public abstract double CalculatePressure(double height);

        /// <summary>
        /// On the first rule that fails, returns false with a localized message. The order is:
        /// reference point, then the mode-specific levels, then the formula check.
        /// </summary>
        public virtual bool CheckParameters(CultureInfo cultureInfo , out string errorMessage)
        {
            errorMessage = string.Empty;

            // ReferencePoint must lie in [0, Height). Zero levels must be at least ReferencePoint
            // and below Height, so a reference at Height would leave no valid zero level.
            if (ReferencePoint < BottomPoint || ReferencePoint >= this.Height)
            {
                errorMessage = Strings.ErrorMsg_InvalidReferencePoint;
                return false;
            }

            if (this.Mode == DataTypes.ParameterModes.Mode1)
            {
                // This and the next check enforce ReferencePoint ≤ ZeroPoint < FullPoint ≤ Height.
                if (ZeroPoint < ReferencePoint || ZeroPoint >= this.Height)
                {
                    errorMessage = Strings.ErrorMsg_InvalidZeroPoint;
                    return false;
                }

                if (this.FullPoint <= ZeroPoint || this.FullPoint > this.Height)
                {
                    errorMessage = Strings.ErrorMsg_InvalidFullPoint;
                    return false;
                }

            }
            else if (this.Mode != DataTypes.ParameterModes.Mode1)
            {
                // Checked before ZeroHeight and FullHeight are read, because both divide by
                // Density * g.
                if (Density <= 0.0d)
                {
                    errorMessage = Strings.ErrorMsg_InvalidDensity;
                    return false;
                }

                // Pressure of a full column from ReferencePoint to Height, converted back to
                // PressureUnit. It appears only in the error messages as the upper bound for the
                // user.
                double maxPressure = DataTypes.PressureUnitsExtension.FromkPa(PressureUnit, Density * g * (Height - ReferencePoint));

                // The derived levels must keep the same ordering as in Mode1.
                if (this.ZeroHeight < ReferencePoint || this.ZeroHeight >= this.Height)
                {
                    errorMessage = string.Format(Strings.ErrorMsg_InvalidZeroPressure, maxPressure.ToString("F4", cultureInfo), DataTypes.EnumHelper.GetDisplayName(this.PressureUnit));
                    return false;
                }

                if (FullHeight <= ZeroHeight || FullHeight > Height)
                {
                    errorMessage = string.Format(Strings.ErrorMsg_InvalidFullPressure, maxPressure.ToString("F4", cultureInfo), DataTypes.EnumHelper.GetDisplayName(this.PressureUnit));
                    return false;
                }

            }

            return this.CheckCalculationResult(out errorMessage);

        }

        /// <summary>
        /// Requires no NaN values, a zero volume of at least 0, a full volume above 0 and above the
        /// zero volume, and a full pressure above the zero pressure.
        /// </summary>
        public virtual bool CheckCalculationResult(out string errorMessage)
        {
            errorMessage = string.Empty;

            try
            {
                double zeroHeight = ZeroHeight;
                double fullHeight = FullHeight;
                double zeroVolume = this.CalculateVolume(zeroHeight);
                double fullVolume = this.CalculateVolume(fullHeight);
                double zeroPressure = this.CalculatePressure(zeroHeight);
                double fullPressure = this.CalculatePressure(fullHeight);

                bool result = !double.IsNaN(zeroVolume) && (zeroVolume >= 0.0d)
                    && !double.IsNaN(fullVolume) && (fullVolume > 0.0d) && (fullVolume > zeroVolume)
                    && !double.IsNaN(zeroPressure) && !double.IsNaN(fullPressure) && (fullPressure > zeroPressure);

                if (!result)
                {
                    errorMessage = Strings.ErrorMsg_InvalidTankParametersSetting;
                }

                return result;

            }
            catch 
            {
                // Any exception, such as TankCalculationException for a level outside the shape's
                // range, is reported as the same generic settings error.
                errorMessage = Strings.ErrorMsg_InvalidTankParametersSetting;
            }

            return false;
        }


        #endregion       
    }
}
