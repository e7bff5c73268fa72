/*
 * Write commands hold a symbol ID and supply the value to send; SymbolWriteCommand stores a value
 * and returns it as the send data.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.AdvFunc.Comm
{
    public abstract class WriteCommand
    {
        public abstract bool SetValue(DataValue value);
        public abstract DataValue GetSendData();

        public string SymbolID { get; set; }
        public WriteCommand(string symbolId)
        {
            SymbolID = symbolId;
        }
        public WriteCommand()
        { }
    }

    public class SymbolWriteCommand : WriteCommand
    {
        public DataValue Value { get; private set; }
        public SymbolWriteCommand(string symbolId, DataValue value = null) : base(symbolId)
        {
            Value = value;
        }

        /// <summary>
        /// Null when no value was given at construction and none was set since.
        /// </summary>
        public override DataValue GetSendData()
        {
            return Value;
        }

        /// <summary>
        /// A null argument is ignored and keeps the current Value, yet the method still returns
        /// true.
        /// </summary>
        public override bool SetValue(DataValue value)
        {
            if (value != null)
            {
                Value = value;
            }
            return true;
        }
    }
}
