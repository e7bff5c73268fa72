namespace Welbetor.IA.VerificationTool.UI.Model
{
    /// <summary>
    /// Values of StandardVFSequence.VerificationMode, the byte written to "Verification mode"
    /// (as VerificationModeType: no flow 0).
    /// </summary>
    public static class StandardVFVerificationMode
    {
        public const ushort NoFlow = 0;
    }
}
