/*
 * Returns an FcwResultInfo describing the outcome of opening the binary file.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class OpenBinaryFileResponseMessage : FcwResponseMessage
    {
        public OpenBinaryFileResponseMessage(FcwResultInfo result)
        {
            // Stores the result reference unchecked; null is serialized as nil.
            this.FcwResultInfo = result;
        }

        /// <summary>
        /// Required: a reply without this member fails to deserialize.
        /// </summary>
        [DataMember(IsRequired = true)]
        public FcwResultInfo FcwResultInfo { get; set; }
    }
}
