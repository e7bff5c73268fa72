namespace Welbetor.IA.DRS.Datatypes.DataTypes
{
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
