namespace Welbetor.DragonX.Hart
{
    /// <summary>
    /// Represents the types of conditional expression.
    /// </summary>
    public enum ExpressionType
    {
        /// <summary>
        /// Unkown.
        /// </summary>
        Unknown,

        /// <summary>
        /// conditional expression if.
        /// </summary>
        If,

        /// <summary>
        /// Conditional expression select.
        /// </summary>
        Select,

        /// <summary>
        /// Direct expression.
        /// </summary>
        Direct = 4
    }
}
