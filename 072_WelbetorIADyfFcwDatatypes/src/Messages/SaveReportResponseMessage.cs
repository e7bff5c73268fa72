/*
 * Returns the saved report as a single string in Data.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class SaveReportResponseMessage : FcwResponseMessage
    {
        /// <summary>
        /// Required member; it can still hold null or an empty string.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Data { get; set; }

        public SaveReportResponseMessage(string data)
        {
            this.Data = data;
        }
    }
}
