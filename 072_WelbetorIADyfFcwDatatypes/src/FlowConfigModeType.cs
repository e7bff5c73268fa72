namespace Welbetor.IA.Dyf.Fcw.Datatypes
{
    /// <summary>
    /// Defines the FlowConfigModeType.
    /// </summary>
    public enum FlowConfigModeType
    {
        /// <summary>
        /// Auto
        /// </summary>
        Auto = 0, 
        /// <summary>
        /// Basic
        /// </summary>
        Basic = 1
    }
}
