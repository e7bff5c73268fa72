namespace Welbetor.IA.DRS.Datatypes.DataTypes
{
    /// <summary>
    /// This is the UnitSystems enum.
    /// </summary>
    public enum UnitSystems
    {
        /// <summary>
        /// The unit1
        /// </summary>
        Unit1,
        /// <summary>
        /// The unit2
        /// </summary>
        Unit2
    }

    /// <summary>
    /// This is the PressureUnits enum.
    /// </summary>
    public enum PressureUnits
    {
        /// <summary>
        /// The kPa
        /// </summary>
        kPa,
        /// <summary>
        /// The m pa
        /// </summary>
        MPa,
        /// <summary>
        /// The mm h2 o
        /// </summary>
        mmH2O,
        /// <summary>
        /// The m h2 o
        /// </summary>
        mH2O,
        /// <summary>
        /// The in h2 o
        /// </summary>
        inH2O,
        /// <summary>
        /// The ft h2 o
        /// </summary>
        ftH2O,
        /// <summary>
        /// The psi
        /// </summary>
        psi,
        /// <summary>
        /// The mm hg
        /// </summary>
        mmHg,
        /// <summary>
        /// The in hg
        /// </summary>
        inHg,
        /// <summary>
        /// The kgf cm2
        /// </summary>
        kgf_cm2
    };

    /// <summary>
    /// This is the LengthUnits enum.
    /// </summary>
    public enum LengthUnits
    {
        /// <summary>
        /// The m
        /// </summary>
        m,
        /// <summary>
        /// The ft
        /// </summary>
        ft
    };

    /// <summary>
    /// This is the DensityUnits enum.
    /// </summary>
    public enum DensityUnits
    {
        /// <summary>
        /// The g cm3
        /// </summary>
        g_cm3,
        /// <summary>
        /// The lb ft3
        /// </summary>
        lb_ft3
    };

    /// <summary>
    /// This is the Modes enum.
    /// </summary>
    public enum Modes
    {
        /// <summary>
        /// The level
        /// </summary>
        Level,
        /// <summary>
        /// The mass
        /// </summary>
        Mass
    };

    /// <summary>
    /// This is the Bodies enum.
    /// </summary>
    public enum Bodies
    {
        /// <summary>
        /// The uniform cylinder
        /// </summary>
        UniformCylinder,
        /// <summary>
        /// The uniform square column
        /// </summary>
        UniformSquareColumn,
        /// <summary>
        /// The variable square column
        /// </summary>
        VariableSquareColumn,
        /// <summary>
        /// The standard tank
        /// </summary>
        StandardTank
    };
}
