/*
 * Serializable request carrying a method step's outcome: the step's MethodType, an integer return
 * value, an untyped results object and a flag that defaults to false.
 */
namespace DeviceDtm.Dtm.Messages {
    using Fdt.Dtm;
    using System.Runtime.Serialization;

    [DataContract]
    public sealed class MethodResultsUpdateRequestMessage : DtmRequestMessage {
        public MethodResultsUpdateRequestMessage(MethodType contentsType, int retVal, object results, bool isBitEnumUI = false) {
            this.ContentsType = contentsType;
            this.RetVal = retVal;
            // Stored by reference as given; this class does not fix the type of Results.
            this.Results = results;
            this.IsBitEnumUI = isBitEnumUI;
        }

        [DataMember]
        public MethodType ContentsType { get; private set; }
        [DataMember]
        public int RetVal { get; private set; }
        [DataMember]
        public object Results { get; private set; }
        [DataMember]
        public bool IsBitEnumUI { get; private set; }
    }
}
