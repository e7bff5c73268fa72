/*
 * Data-contract record that carries an error message and an optional stack trace, which defaults
 * to an empty string. Only the constructor sets them.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Common.DataTypes
{
    [DataContract]
    public class ErrorInformation
    {
        public ErrorInformation(string message,string stackTrace="")
        {
            this.Message = message;
            this.StackTrace = stackTrace;
        }

        [DataMember]
        public string Message { get; private set; }

        [DataMember]
        public string StackTrace { get; private set; }
    }
}
