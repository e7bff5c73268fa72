// Stand-in for the FDT 2 standard library type Fdt.Communication.AbortDetails: why and by whom a connection was aborted.
using System;
using System.Runtime.Serialization;

namespace Fdt.Communication
{
    [DataContract]
    public class AbortDetails
    {
        public AbortDetails(string reason, string source)
        {
            Reason = reason;
            Source = source;
        }

        [DataMember]
        public string Reason { get; set; }

        [DataMember]
        public string Source { get; set; }
    }
}
