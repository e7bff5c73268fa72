namespace Welbetor.IA.Dtm.SELVATRA.Verification.BL.HART.MessageHandlers
{
    /// <summary>
    /// Role codes of the "Current role" parameter that the verification handlers fall back on.
    /// </summary>
    public enum EnumControlRoleType : uint
    {
        /// <summary>
        /// No role is in control: the value reported when the role could not be read.
        /// </summary>
        Control_Off = 0
    }
}
