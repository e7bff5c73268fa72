using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.AdvFunc.Comm.Hart
{
    /// <summary>
    /// Hart read command 类
    /// </summary>
    public abstract class HartReadCommand:ReadCommand
    {
        /// <summary>
        /// HartReadCommand： contructor
        /// </summary>
        /// <param name="symbolId">symbol id</param>
        public HartReadCommand(string symbolId) : base(symbolId)
        {
        }

        /// <summary>
        /// get send data 
        /// </summary>
        /// <returns>data value send to transaction device</returns>
        public abstract DataValue GetSendData();
    }
}
