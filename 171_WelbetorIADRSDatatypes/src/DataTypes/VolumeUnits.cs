using System.Collections.Generic;
using System.ComponentModel;

namespace Welbetor.IA.DRS.Datatypes.DataTypes
{
    /// <summary>
    /// VolumeUnits
    /// </summary>
    public enum VolumeUnits
    {
        /// <summary>
        /// Unit1
        /// </summary>
        [Description("m3")]
        [UnitSystem(UnitSystems.Unit1)]
        m3,

        /// <summary>
        /// Unit2
        /// </summary>
        [Description("ft3")]
        [UnitSystem(UnitSystems.Unit2)]
        ft3,
    };

    /// <summary>
    /// VolumeUnitsExtension
    /// </summary>
    public static class VolumeUnitsExtension
    {
        /// <summary>
        /// volumesProperties
        /// </summary>
        static Dictionary<VolumeUnits, UnitProperty> volumesProperties = new Dictionary<VolumeUnits, UnitProperty>()
        {
            {VolumeUnits.m3, new UnitProperty(){ Ranges = new List<UnitRangeProperty>() { new UnitRangeProperty(0, double.NaN ), new UnitRangeProperty(0, double.NaN ) }, Factor = new UnitFactor(1.0) }}, 
            {VolumeUnits.ft3, new UnitProperty(){ Ranges = new List<UnitRangeProperty>() { new UnitRangeProperty(0, double.NaN ), new UnitRangeProperty(0,double.NaN ) }, Factor = new UnitFactor(0.02831685) }} 
        };

        /// <summary>
        /// Converts an arbitrary volume to a volume in cubic meter.
        /// </summary>
        /// <param name="unit">abritrary unit to be converted</param>
        /// <param name="value">arbitrary volume value</param>
        /// <returns>An arbitrary volume value converted in a volume in cubic meter</returns>
        public static double ToCubicMeter(this VolumeUnits unit, double value)
        {
            // The factor is the size of one unit in cubic meters, so multiplying converts to cubic
            // meters, e.g. 100 ft3 * 0.02831685 = 2.831685 m3. An enum value with no entry in
            // volumesProperties throws KeyNotFoundException.
            return volumesProperties[unit].Factor.Factor * value;
        }

        /// <summary>
        /// Converts a volume in cubic meter to an arbitrary volume.
        /// </summary>
        /// <param name="unit">arbitrary unit to be converted</param>
        /// <param name="value">arbitrary volume value</param>
        /// <returns>A volume in cubic meter converted in an arbitrary volume value</returns>
        public static double FromCubicMeter(this VolumeUnits unit, double value)
        {
            // Inverse of ToCubicMeter, so a round trip returns the input up to floating-point
            // rounding, e.g. 2.831685 m3 / 0.02831685 = 100 ft3. For m3 the factor 1.0 returns the
            // value unchanged.
            return value / volumesProperties[unit].Factor.Factor;
        }

    }
}
