using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction;

namespace Welbetor.IA.Dtm.VerificationTool.Common.Hart {
    /// <summary>
    /// Write Command of Parameter Access
    /// </summary>
    public abstract class WriteCommand
    {
        /// <summary>
        /// Set Send Data
        /// </summary>
        /// <param name="value">Data Value</param>
        /// <returns>Result</returns>
        public abstract bool SetValue(DataValue value);

        /// <summary>
        /// Get Send Data
        /// </summary>
        /// <returns>Send Data</returns>
        public abstract DataValue GetSendData();

        /// <summary>
        /// Symbol ID of the Command
        /// </summary>
        public string SymbolID { get; set; }

        /// <summary>
        /// Every command is keyed by this identifier; the access class matches the reply's
        /// parameter ID against it, so it must equal the device symbol.
        /// </summary>
        public WriteCommand(string symbolId)
        {
            this.SymbolID = symbolId;
        }

        /// <summary>
        /// Leaves SymbolID null; such a command can never match a reply by parameter ID.
        /// </summary>
        public WriteCommand() { }
    }

    /// <summary>
    /// Write Command with Symbol ID
    /// </summary>
    public class SymbolWriteCommand : WriteCommand
    {
        /// <summary>
        /// Data Value for Write
        /// </summary>
        public DataValue Value { get; private set; }

        public SymbolWriteCommand(string symbolId, DataValue value = null)
            : base(symbolId)
        {
            this.Value = value;
        }

        /// <summary>
        /// Get Send Data
        /// </summary>
        /// <returns>Send Data</returns>
        public override DataValue GetSendData()
        {
            // May be null when neither the constructor nor SetValue supplied a value.
            return Value;
        }

        /// <summary>
        /// Sets the send data.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public override bool SetValue(DataValue value)
        {
            // A null value keeps the previously stored value, so a command built with a default
            // value can be written again with a null argument.
            if (value != null)
            {
                this.Value = value;
            }
            // Always reports success, even when the null value was ignored.
            return true;
        }
    }
}
