namespace Welbetor.IA.AdvFunc.FF
{
    /// <summary>
    /// Type of parameter.
    /// </summary>
    public enum ParameterType
    {
        /// <summary>
        /// Denotes variable parameter.
        /// </summary>
        Variable = 0,

        /// <summary>
        /// Denotes a record parameter.
        /// </summary>
        Record = 1,

        /// <summary>
        /// Denotes an array parameter.
        /// </summary>
        Array = 2
    }
}
