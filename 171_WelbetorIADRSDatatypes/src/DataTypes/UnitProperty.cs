using System;
using System.Collections.Generic;


namespace Welbetor.IA.DRS.Datatypes.DataTypes
{
    /// <summary>
    /// Multiplier from a unit to its base unit; dividing by it converts back, so it must never be
    /// 0.
    /// </summary>
    internal class UnitFactor
    {
        public double Factor { get; set; }

        public UnitFactor(double factor)
        {
            this.Factor = factor;
        }
    }

    /// <summary>
    /// Max is NaN in every shown table, which means no upper bound; any comparison against NaN is
    /// false, so callers have to test for it with double.IsNaN.
    /// </summary>
    internal class UnitRangeProperty
    {
        public double Min { get; set; }
        public double Max { get; set; }
        public UnitRangeProperty(double min, double max)
        {
            this.Min = min;
            this.Max = max;
        }
    }

    /// <summary>
    /// This is the UnitProperty class.
    /// </summary>
    internal class UnitProperty
    {
        /// <summary>
        /// Gets or sets the factor.
        /// </summary>
        /// <value>The factor.</value>
        public UnitFactor Factor { get; set; }
        /// <summary>
        /// Gets or sets the ranges.
        /// </summary>
        /// <value>The ranges.</value>
        public List<UnitRangeProperty> Ranges { get; set; }
    }    

    /// <summary>
    /// This is the PressureUnitsExtension class.
    /// </summary>
    public static class PressureUnitsExtension
    {
        /// <summary>
        /// Factors convert each pressure unit to kPa; for example 10 psi * 6.894757 = 68.94757 kPa.
        /// Every PressureUnits member needs an entry or the lookups throw KeyNotFoundException.
        /// </summary>
        static Dictionary<PressureUnits, UnitProperty> pressureProperties = new Dictionary<PressureUnits, UnitProperty>()
        {
            { PressureUnits.kPa, new UnitProperty()
                {
                    Ranges = new List<UnitRangeProperty>()
                    {
                        new UnitRangeProperty( 0, double.NaN ), 
                    },
                    Factor = new UnitFactor(1.0),                 
                }
            },
            { PressureUnits.MPa, new UnitProperty()
                {
                    Ranges = new List<UnitRangeProperty>()
                    {
                        new UnitRangeProperty( 0, double.NaN ), 
                    },
                    Factor = new UnitFactor(1000.0),                 
                }
            },
            { PressureUnits.mmH2O, new UnitProperty()
                {
                    Ranges = new List<UnitRangeProperty>()
                    {
                        new UnitRangeProperty( 0, double.NaN ), 
                    },
                    Factor = new UnitFactor(0.0098066),                 
                }
            },
            { PressureUnits.mH2O, new UnitProperty()
                {
                    Ranges = new List<UnitRangeProperty>()
                    {
                        new UnitRangeProperty( 0, double.NaN ), 
                    },
                    Factor = new UnitFactor(9.8066),                 
                }
            },
            { PressureUnits.inH2O, new UnitProperty()
                {
                    Ranges = new List<UnitRangeProperty>()
                    {
                        new UnitRangeProperty( 0, double.NaN ), 
                    },
                    Factor = new UnitFactor(0.249174),                 
                }
            },
            { PressureUnits.ftH2O, new UnitProperty()
                {
                    Ranges = new List<UnitRangeProperty>()
                    {
                        new UnitRangeProperty( 0, double.NaN ), 
                    },
                    Factor = new UnitFactor(2.98898),                 
                }
            },
            { PressureUnits.psi, new UnitProperty()
                {
                    Ranges = new List<UnitRangeProperty>()
                    {
                        new UnitRangeProperty( 0, double.NaN ), 
                    },
                    Factor = new UnitFactor(6.894757),                 
                }
            },
            { PressureUnits.mmHg, new UnitProperty()
                {
                    Ranges = new List<UnitRangeProperty>()
                    {
                        new UnitRangeProperty( 0, double.NaN ), 
                    },
                    Factor = new UnitFactor(0.1333224),                 
                }
            },
            { PressureUnits.inHg, new UnitProperty()
                {
                    Ranges = new List<UnitRangeProperty>()
                    {
                        new UnitRangeProperty( 0, double.NaN ), 
                    },
                    Factor = new UnitFactor(3.3863882),                 
                }
            },
            { PressureUnits.kgf_cm2, new UnitProperty()
                {
                    Ranges = new List<UnitRangeProperty>()
                    {
                        new UnitRangeProperty( 0, double.NaN ), 
                    },
                    Factor = new UnitFactor(98.0665),                 
                }
            },                                    
        };

        /// <summary>
        /// Gets the minimum value.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <param name="rangeIndex">Index of the range.</param>
        /// <returns></returns>
        public static double GetMinValue(this PressureUnits unit, int rangeIndex)
        {
            // Each pressure unit has only range 0; any other rangeIndex throws
            // ArgumentOutOfRangeException.
            return pressureProperties[unit].Ranges[rangeIndex].Min;
        }

        /// <summary>
        /// Gets the maximum value.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <param name="rangeIndex">Index of the range.</param>
        /// <returns></returns>
        public static double GetMaxValue(this PressureUnits unit, int rangeIndex)
        {
            return pressureProperties[unit].Ranges[rangeIndex].Max;
        }

        /// <summary>
        /// Tokpas the specified unit.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static double TokPa(this PressureUnits unit, double value)
        {
            return pressureProperties[unit].Factor.Factor * value;
        }

        /// <summary>
        /// Frompas the specified unit.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static double FromkPa(this PressureUnits unit, double value)
        {
            // For example 100 kPa / 6.894757 = about 14.5 psi.
            return value / pressureProperties[unit].Factor.Factor;
        }

        /// <summary>
        /// To the other unit.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <param name="value">The value.</param>
        /// <param name="targetUnit">The target unit.</param>
        /// <returns></returns>
        public static double ToOtherUnit(this PressureUnits unit, double value, PressureUnits targetUnit)
        {
            // Conversion goes through kPa; for example 1 MPa becomes 1000 kPa, then 1000 /
            // 0.249174 = about 4013 inH2O.
            double kPa = TokPa(unit, value);
            return FromkPa(targetUnit, kPa);
        }

        /// <summary>
        /// Froms the other unit.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <param name="value">The value.</param>
        /// <param name="srcUnit">The source unit.</param>
        /// <returns></returns>
        public static double FromOtherUnit(this PressureUnits unit, double value, PressureUnits srcUnit)
        {
            // Same as ToOtherUnit with the roles swapped: this unit is the target and srcUnit is
            // the source.
            double kPa = TokPa(srcUnit, value);
            return FromkPa(unit, kPa);
        }
    }

    /// <summary>
    /// This is the LengthUnitsExtension class.
    /// </summary>
    public static class LengthUnitsExtension
    {
        /// <summary>
        /// Length factors convert to meters; for example 10 ft * 0.3048 = 3.048 m. Each length unit
        /// has two ranges, so rangeIndex may be 0 or 1.
        /// </summary>
        static Dictionary<LengthUnits, UnitProperty> lengthProperties = new Dictionary<LengthUnits, UnitProperty>()
        {
            { LengthUnits.m, new UnitProperty()
                {
                    Ranges = new List<UnitRangeProperty>()
                    {
                        new UnitRangeProperty( 0, double.NaN ), 
                        new UnitRangeProperty( 0, double.NaN ),                         
                    },
                    Factor = new UnitFactor(1.0),                 
                }
            },
            { LengthUnits.ft, new UnitProperty()
                {
                    Ranges = new List<UnitRangeProperty>()
                    {
                        new UnitRangeProperty( 0, double.NaN ), 
                        new UnitRangeProperty( 0, double.NaN ),  
                    },
                    Factor = new UnitFactor(0.3048),                 
                }
            },                                    
        };

        /// <summary>
        /// Gets the minimum value.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <param name="rangeIndex">Index of the range.</param>
        /// <returns></returns>
        public static double GetMinValue(this LengthUnits unit, int rangeIndex)
        {
            return lengthProperties[unit].Ranges[rangeIndex].Min;
        }

        /// <summary>
        /// Gets the maximum value.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <param name="rangeIndex">Index of the range.</param>
        /// <returns></returns>
        public static double GetMaxValue(this LengthUnits unit, int rangeIndex)
        {
            return lengthProperties[unit].Ranges[rangeIndex].Max;
        }

        /// <summary>
        /// To the meter.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static double ToMeter(this LengthUnits unit, double value)
        {
            return lengthProperties[unit].Factor.Factor * value;
        }

        /// <summary>
        /// Froms the meter.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static double FromMeter(this LengthUnits unit, double value)
        {
            // For example 3.048 m / 0.3048 = 10 ft.
            return value / lengthProperties[unit].Factor.Factor;
        }

        /// <summary>
        /// To the other unit.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <param name="value">The value.</param>
        /// <param name="targetUnit">The target unit.</param>
        /// <returns></returns>
        public static double ToOtherUnit(this LengthUnits unit, double value, LengthUnits targetUnit)
        {
            // Goes through meters, so m to ft turns 1 m into 1 / 0.3048 = about 3.281 ft.
            double meter = ToMeter(unit, value);
            return FromMeter(targetUnit, meter);
        }

        /// <summary>
        /// Froms the other unit.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <param name="value">The value.</param>
        /// <param name="srcUnit">The source unit.</param>
        /// <returns></returns>
        public static double FromOtherUnit(this LengthUnits unit, double value, LengthUnits srcUnit)
        {
            double meter = ToMeter(srcUnit, value);
            return FromMeter(unit, meter);
        }
    }

    /// <summary>
    /// This is the DensityUnitsExtension class.
    /// </summary>
    public static class DensityUnitsExtension
    {
        /// <summary>
        /// Density factors convert to g/cm3; for example 62.4 lb/ft3 * 0.01602 = about 1.0 g/cm3.
        /// Only range 0 exists.
        /// </summary>
        static Dictionary<DensityUnits, UnitProperty> densityProperties = new Dictionary<DensityUnits, UnitProperty>()
        {
            { DensityUnits.g_cm3, new UnitProperty()
                {
                    Ranges = new List<UnitRangeProperty>()
                    {
                        new UnitRangeProperty( 0, double.NaN ), 
                    },
                    Factor = new UnitFactor(1.0),                 
                }
            },
            { DensityUnits.lb_ft3, new UnitProperty()
                {
                    Ranges = new List<UnitRangeProperty>()
                    {
                        new UnitRangeProperty( 0, double.NaN ), 
                    },
                    Factor = new UnitFactor(0.01602),                 
                }
            },                     
        };

        /// <summary>
        /// Gets the minimum value.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <param name="rangeIndex">Index of the range.</param>
        /// <returns></returns>
        public static double GetMinValue(this DensityUnits unit, int rangeIndex)
        {
            return densityProperties[unit].Ranges[rangeIndex].Min;
        }

        /// <summary>
        /// Gets the maximum value.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <param name="rangeIndex">Index of the range.</param>
        /// <returns></returns>
        public static double GetMaxValue(this DensityUnits unit, int rangeIndex)
        {
            return densityProperties[unit].Ranges[rangeIndex].Max;
        }

        /// <summary>
        /// To the standar density.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static double ToStandarDensity(this DensityUnits unit, double value)
        {
            return densityProperties[unit].Factor.Factor * value;
        }

        /// <summary>
        /// Froms the standar density.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static double FromStandarDensity(this DensityUnits unit, double value)
        {
            // For example 1.0 g/cm3 / 0.01602 = about 62.42 lb/ft3.
            return value / densityProperties[unit].Factor.Factor;
        }

        /// <summary>
        /// To the other unit.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <param name="value">The value.</param>
        /// <param name="targetUnit">The target unit.</param>
        /// <returns></returns>
        public static double ToOtherUnit(this DensityUnits unit, double value, DensityUnits targetUnit)
        {
            double density = ToStandarDensity(unit, value);
            return FromStandarDensity(targetUnit, density);
        }

        /// <summary>
        /// Froms the other unit.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <param name="value">The value.</param>
        /// <param name="srcUnit">The source unit.</param>
        /// <returns></returns>
        public static double FromOtherUnit(this DensityUnits unit, double value, DensityUnits srcUnit)
        {
            double density = ToStandarDensity(srcUnit, value);
            return FromStandarDensity(unit, density);
        }
    }
   
}
