/*
 * Read commands hold a symbol ID and post-process the value read for it; SymbolReadCommand hands
 * that value back unchanged.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.AdvFunc.Comm
{
    public abstract class ReadCommand
    {
        public abstract DataValue ParseResponseData(DataValue value);

        public string SymbolID { get; set; }

        public ReadCommand(string symbolId)
        {
            SymbolID = symbolId;
        }
        public ReadCommand()
        { }
    }

    public class SymbolReadCommand : ReadCommand
    {
        public SymbolReadCommand(string symbolId)
            : base(symbolId)
        {
        }

        /// <summary>
        /// Returns the given value as it is, null included, so no conversion is applied.
        /// </summary>
        public override DataValue ParseResponseData(DataValue value)
        {
            DataValue ret = null;
            if (value != null)
            {
                ret = value;
            }
            return ret;
        }
    }
}
