namespace Welbetor.DragonX.Hart
{
    /// <summary>
    /// Type of partial representation expression.
    /// </summary>
    public enum ExpressionPartType
    {
        /// <summary>
        /// Unkown.
        /// </summary>
        Unknown,

        /// <summary>
        /// Paths to conditional expression of case.
        /// </summary>
        Case = 3,

        /// <summary>
        /// Case path expression is common to all cases.
        /// </summary>
        Direct,

        /// <summary>
        /// conditional expression if.
        /// </summary>
        If_TruePart,

        /// <summary>
        /// if conditional expression else.
        /// </summary>
        If_FalsePart,

        /// <summary>
        /// Partial as conditional expression select.
        /// </summary>
        Select_DefaultPart,
    }
}
