using Fdt.Datatypes;
using Welbetor.IA.Dtm.AdvanceFunction;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;


namespace Welbetor.IA.Dtm.VerificationTool.Common.Hart {
    /// <summary>
    /// Read Command of Parameter
    /// </summary>
    public abstract class ReadCommand
    {
        /// <summary>
        /// Parse Result Data to Value
        /// </summary>
        /// <param name="value">Response Data Value</param>
        /// <returns>Parameter Value</returns>
        public abstract DataValue ParseResponseData(DataValue value);


        /// <summary>
        /// Symbol ID
        /// </summary>
        public string SymbolID { get; set; }

        /// <summary>
        /// The identifier is sent as the parameter ID and checked against the reply's parameter ID.
        /// </summary>
        public ReadCommand(string symbolId)
        {
            this.SymbolID = symbolId;
        }

        /// <summary>
        /// Leaves SymbolID null, so replies cannot be matched to this command.
        /// </summary>
        public ReadCommand(){}
    }

    /// <summary>
    /// Read Command with Symbol ID
    /// </summary>
    public class SymbolReadCommand : ReadCommand
    {
        /// <summary>
        /// No conversion is done; the raw reply value is the result.
        /// </summary>
        public SymbolReadCommand(string symbolId)
            : base(symbolId)
        {
                       
        }

        /// <summary>
        /// Parse Result to Result Value
        /// </summary>
        /// <param name="value">Response Data Value</param>
        /// <returns>Parameter Value</returns>
        public override DataValue ParseResponseData(DataValue value)
        {
            // Passes the reply value through unchanged; null in gives null out.
            DataValue returnVal = null;
            if (value != null)
            {
                returnVal = value;
            }
            return returnVal;
        }
    }

    /// <summary>
    /// Method Read Command of Parameter
    /// </summary>
    public abstract class HartReadCommand : ReadCommand
    {
        /// <summary>
        /// Get Send Data
        /// </summary>
        /// <returns>Parameter Value</returns>
        public abstract DataValue GetSendData();

        /// <summary>
        /// These commands are sent as write requests whose reply carries the read value, which is
        /// why they also supply send data.
        /// </summary>
        public HartReadCommand(string symbolId)
            : base(symbolId)
        { 
        
        }  
    }
}
