namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Communication
{
    /// <summary>
    /// Enumerates the transaction request priorities for communication.
    /// </summary>
    [System.Flags]
    public enum TransactionPriority
    {
        /// <summary>
        /// Normal priority for communication transaction.
        /// </summary>
        Normal = 0,

        /// <summary>
        /// High priority for communication transaction
        /// </summary>
        High = 0x1, 

        /// <summary>
        /// Exclusive priority for communication transaction.
        /// </summary>
        Exclusive = 0x2
    }
}
