/*
 * Serializable DTM response that declares no data members beyond those of its base.
 */
namespace DeviceDtm.Dtm.Messages {
    using Fdt.Dtm;
    using System.Runtime.Serialization;

    [DataContract]
    public sealed class MethodResultsUpdateResponceMessage : DtmResponseMessage {
        public MethodResultsUpdateResponceMessage() {
        }
    }
}
