namespace Welbetor.IA.VerificationTool.Datatypes
{
    /// <summary>
    /// Verification Type Valid
    /// Enhanced Verification Tool
    /// </summary>
    [System.Serializable]
    public enum EnhancedVerificationTypeValid : int
    {
        /// <summary>
        /// NA
        /// </summary>
        NAN,

        /// <summary>
        /// AC
        /// </summary>
        ACT,

        /// <summary>
        /// AC1
        /// </summary>
        ACT1,

        /// <summary>
        /// AC2
        /// </summary>
        ACT2,

        /// <summary>
        /// BC
        /// </summary>
        PAS,

        /// <summary>
        /// NM1 test
        /// </summary>
        NM1,

        /// <summary>
        /// NM2 test
        /// </summary>
        NM2,

        /// <summary>
        /// IO validity and output kinds the verification UI works out from the device's IO type.
        /// </summary>
        Unspecified_IO1,
        Valid_IO1,
        Invalid_IO1,
        Valid_IO1_2,
        InvalidTransmitPassive_IO1,
        InvalidActivePulse_IO1,
        InvalidActivePulse_IO1_2,
        Current,
        VoltageAndDigital,
        HighSpeed1,
        HighSpeed2,
        LowSpeed1,
        ActiveCounter,
        PassiveCounter,
        StatusOutput,
        SourcePassive1,
        SourcePassive2,
        SourceEqualAnalogOutput,
        SourceDiffFromAnalogOutput,
        UL,
        LL,
        SafeMode,
        Pulse,
        Poll,
        Bst,
        None = NAN,
        Activate = ACT,
        Passive = PAS
    }
}
