using Welbetor.IA.Dtm.AdvanceFunction;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.VerificationTool.Common.Hart
{
    /// <summary>
    /// Method Write Command of Parameter
    /// </summary>
    public abstract class HartWriteCommand : WriteCommand
    {
        /// <summary>
        /// Parse Response Data
        /// </summary>
        /// <param name="value">Data Value</param>
        /// <returns>Result</returns>
        public abstract bool ParseResponseData(DataValue value);

        /// <summary>
        /// The identifier must equal the parameter ID of the reply, or the reply is ignored.
        /// </summary>
        public HartWriteCommand(string symbolId)
            : base(symbolId)
        {

        }
    }
}
