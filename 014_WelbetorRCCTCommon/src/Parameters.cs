namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// Types of the cooeficient level.
    /// </summary>
    public enum CoefficientLevel
    {
        /// <summary>
        /// Linear is zero, so it is the default value of an uninitialised field.
        /// </summary>
        Linear = 0,
        Squared
    }
    /// <summary>
    /// Type of the calculation.
    /// </summary>
    public enum CalculationType
    {
        Standard = 0,
        Advance
    }

    /// <summary>
    ///  Types of the algorithm.
    /// </summary>
    public enum Algorithm
    {
        WSF = 0,
        LM
    }

}
