namespace Welbetor.Dtm.QualeNor.Service.EJA
{
    /// <summary>
    /// HART command numbers of the EJA service reads. Service 1 reads the tag (command 13), the
    /// serial number (177), software revision and manufacture date (178), the alarm words (232)
    /// and device memory (238: 3-byte address, 1-byte length, 4-byte data). Service 2 reads the
    /// identity and calibration blocks (177, 178, 216, 218, 220, 234, 235, 236), the recover
    /// count (225) and device memory (238).
    /// </summary>
    public enum CommandFlag : short
    {
        SVC1ReadCap1 = 13,
        SVC1ReadCap2 = 177,
        SVC1ReadCap3 = 178,
        SVC1ReadCap4 = 232,
        SVC1ReadArray = 238,

        SVC2ReadCap1 = 177,
        SVC2ReadCap2 = 178,
        SVC2ReadCap3 = 216,
        SVC2ReadCap4 = 218,
        SVC2ReadCap5 = 220,
        SVC2ReadCap6 = 234,
        SVC2ReadCap7 = 235,
        SVC2ReadCap8 = 236,
        CfgReadDisplayRefresh = 225,
        SVC2ReadMemory = 238,
    }

    /// <summary>
    /// Read steps of the service screens, in the order the data models build their commands.
    /// </summary>
    public enum ReadSubCommand
    {
        SVC1_READ_POINTER_0 = 0,
        SVC1_READ_POINTER_1 = 1,
        SVC1_READ_POINTER_2 = 2,
        SVC1_READ_POINTER_3 = 3,

        SVC2_READ_POINTER_0 = 0,
        SVC2_READ_POINTER_1 = 1,
        SVC2_READ_POINTER_2 = 2,
        SVC2_READ_POINTER_3 = 3,
        SVC2_READ_POINTER_4 = 4,
        SVC2_READ_POINTER_5 = 5,
        SVC2_READ_POINTER_6 = 6,
        SVC2_READ_POINTER_7 = 7,
        SVC2_READ_POINTER_8 = 8,
        SVC2_READ_POINTER_9 = 9,
    }
}
