namespace Welbetor.IA.SELVATRA.AdvFunc.Datatypes.Parameters
{
    /// <summary>
    /// Contain parameter's name contant
    /// </summary>
    public class GroupVFParametersName
    {
        /// <summary>
        /// Group-level name for the verification result. It uses an identifier-style string rather
        /// than a spaced parameter name.
        /// </summary>
        public const string VFResult = "VF_Result";
    }
}
