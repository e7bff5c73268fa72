namespace Welbetor.IA.VerificationTool.Datatypes
{
    /// <summary>
    /// Enums for Resistance test
    /// </summary>
    [System.Serializable]
    public enum ResistanceTypes : int
    {
        /// <summary>
        /// 励磁コイル抵抗
        /// </summary>
        EXC,

        /// <summary>
        /// 信号電極A抵抗
        /// </summary>
        AC,

        /// <summary>
        /// 信号電極B抵抗
        /// </summary>
        BC,

        /// <summary>
        /// Second names the verification UI uses: the coil (EX1 terminal, NF row) and the two
        /// electrodes (A terminal, Input row; B terminal, Output row).
        /// </summary>
        EXCIAWU = EXC,
        InsulationEx2 = EXC,
        NF = EXC,
        A_B = AC,
        InsulationTerA = AC,
        Input = AC,
        B_C = BC,
        InsulationTerB = BC,
        Output = BC,
        EXCType = EXC,
        Ex1c = EXC,
        EX1_C = EXC,
        ACType = AC,
        Ac = AC,
        BCType = BC,
        Bc = BC
    }
}
