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
        /// No expression: the attribute keeps its plain value.
        /// </summary>
        Nothing,

        /// <summary>
        /// Direct expression.
        /// </summary>
        Direct = 4
    }
}
