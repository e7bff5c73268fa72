using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
    /// <summary>
    /// FuncId40013 ReadTUHCResult
    /// </summary>
    [DataContract]
    public class CheckTuhcResultDtmResponseMessage : AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// Gets or sets the flag of whether has error
        /// </summary>
        [DataMember]
        public bool HasError { get; private set; }
        
        /// <summary>
        /// Gets or sets the error information
        /// </summary>
        [DataMember]
        public ErrorInformation ErrorInformation { get; private set; }

        /// <summary>
        /// Gets or sets the check tuhc result 
        /// </summary>
        [DataMember]
        public int TuhcResult { get; private set; }

        /// <summary>
        /// Initializes a new CheckTuhcResultDtmResponseMessage instance by result and error code
        /// </summary>
        /// <param name="tuhcResult">check tuhc result</param>
        /// <param name="hasError">has error or not</param>
        /// <param name="errInfo">error Information from device</param>
        public CheckTuhcResultDtmResponseMessage(int tuhcResult, bool hasError = false, ErrorInformation errInfo = null)
        {
            // The result code is an unchecked int carried even when HasError is true, so consumers
            // should read HasError before interpreting TuhcResult.
            this.TuhcResult = tuhcResult;
            this.HasError = hasError;
            // Error information defaults to null on success.
            this.ErrorInformation = errInfo;
        }
    }
}
