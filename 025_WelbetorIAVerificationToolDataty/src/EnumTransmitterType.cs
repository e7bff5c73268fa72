namespace Welbetor.IA.VerificationTool.Datatypes
{
    /// <summary>
    /// Vnh_Enum Transmitter Type
    /// </summary>
    [System.Serializable]
    public enum EnumTransmitterType
    {
        /// <summary>
        /// No Data
        /// </summary>
        NAN,

        /// <summary>
        /// 送信器
        /// </summary>
        Type1A,

        /// <summary>
        /// 送信器 + ブースタ
        /// </summary>
        Type4A,

        /// <summary>
        /// Kinds read from the device's transmitter type: 1 transceiver, 2 receiver.
        /// </summary>
        TransmitterTypeTransceiver,
        TransceiverTypeReceiver,

        /// <summary>
        /// Second names the verification UI uses.
        /// </summary>
        Undefined = NAN,
        TransmitterTypeTransmitter = Type1A,
        TransmitterType1A = Type1A,
        Transmitter1A = Type1A,
        TransmitterType4A = Type4A,
        Transmitter4A = Type4A,
        AXG1A = Type1A,
        AXG4A = Type4A
    }
}
