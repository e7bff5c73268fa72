/*
 * Sends a report file path together with a CultureInfo object to the service for saving a report.
 */
using System.Globalization;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class SaveReportRequestMessage:FcwRequestMessage
    {
        /// <summary>
        /// Both arguments are stored unchecked; a null culture is sent as a nil element.
        /// </summary>
        public SaveReportRequestMessage(string filePath, CultureInfo cultureInfo)
        {
            FilePath = filePath;
            CultureInfo = cultureInfo;
        }

        /// <summary>
        /// Required members are written alphabetically when no Order is set, so CultureInfo comes
        /// before FilePath.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string FilePath { get; set; }

        [DataMember(IsRequired = true)]
        public CultureInfo CultureInfo { get; set; }
    }
}
