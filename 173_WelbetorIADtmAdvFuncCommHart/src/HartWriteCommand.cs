using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.AdvFunc.Comm.Hart
{
    /// <summary>
    /// Hart Write command 类
    /// </summary>
    public abstract class HartWriteCommand:WriteCommand
    {
        /// <summary>
        /// HartWriteCommand: contructor
        /// </summary>
        /// <param name="symbolId">symbol id</param>
        public HartWriteCommand(string symbolId) : base(symbolId)
        {
        }


        /// <summary>
        /// parse response data value to currend ReadCommand instance value 
        /// </summary>
        /// <param name="value">response data value</param>
        /// <returns>true or false</returns>
        public abstract bool ParseResponseData(DataValue value);
    }
}
