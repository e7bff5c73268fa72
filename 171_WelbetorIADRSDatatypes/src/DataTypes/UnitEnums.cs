using System.ComponentModel;

namespace Welbetor.IA.DRS.Datatypes.DataTypes
{
    /// <summary>
    /// Unit System
    /// </summary>
    public enum UnitSystems
    {
        /// <summary> SI Units </summary>
        [Description("kg,m (kilogram,meter)")]
        Unit1,
        /// <summary> Imperial Units </summary>
        [Description("lb,ft (pound,feet)")]
        Unit2
    }

    /// <summary>
    /// Pressure Unit
    /// </summary>
    public enum PressureUnits
    {
        /// <summary> kPa </summary>
        [Description("kPa"), UnitSystem(UnitSystems.Unit1)]
        kPa,
        /// <summary> MPa </summary>
        [Description("MPa"), UnitSystem(UnitSystems.Unit1)]
        MPa,
        /// <summary> mmH2O </summary>
        [Description("mmH2O"), UnitSystem(UnitSystems.Unit1)]
        mmH2O,
        /// <summary> mH2O </summary>
        [Description("mH2O"), UnitSystem(UnitSystems.Unit1)]
        mH2O,
        /// <summary> inH2O </summary>
        [Description("inH2O"), UnitSystem(UnitSystems.Unit2)]
        inH2O,
        /// <summary> ftH2O </summary>
        [Description("ftH2O"), UnitSystem(UnitSystems.Unit2)]
        ftH2O,
        /// <summary> psi </summary>
        [Description("psi"), UnitSystem(UnitSystems.Unit2)]
        psi,
        /// <summary> mmHg </summary>
        [Description("mmHg"), UnitSystem(UnitSystems.Unit1)]
        mmHg,
        /// <summary> inHg </summary>
        [Description("inHg"), UnitSystem(UnitSystems.Unit2)]
        inHg,
        /// <summary> kgf/cm2 </summary>
        [Description("kgf/cm2"), UnitSystem(UnitSystems.Unit1)]
        kgf_cm2,
    }

    /// <summary>
    /// Length Unit
    /// </summary>
    public enum LengthUnits
    {
        /// <summary> m </summary>
        [Description("m"), UnitSystem(UnitSystems.Unit1)]
        m,
        /// <summary> ft </summary>
        [Description("ft"), UnitSystem(UnitSystems.Unit2)]
        ft
    }

    /// <summary>
    /// Density Unit
    /// </summary>
    public enum DensityUnits
    {
        /// <summary> g/cm3 </summary>
        [Description("g/cm3"), UnitSystem(UnitSystems.Unit1)]
        g_cm3,
        /// <summary> lb/ft3 </summary>
        [Description("lb/ft3"), UnitSystem(UnitSystems.Unit2)]
        lb_ft3
    }
}
