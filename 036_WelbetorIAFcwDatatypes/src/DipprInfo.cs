/*
 * Carries a Dippr entry as a serializable data contract: a name, an integer id and the
 * DipprTmin/DipprTmax and DipprPmin/DipprPmax pairs. Each is a plain property with no checks, so
 * each pair is stored exactly as given, in whatever order.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes
{
    [DataContract]
    public class DipprInfo
    {
        [DataMember]
        public string DipprName
        {
            get;
            set;
        }

        [DataMember]
        public int DipprID
        {
            get;
            set;
        }

        [DataMember]
        public double DipprTmin
        {
            get;
            set;
        }

        [DataMember]
        public double DipprTmax
        {
            get;
            set;
        }

        [DataMember]
        public double DipprPmin
        {
            get;
            set;
        }

        [DataMember]
        public double DipprPmax
        {
            get;
            set;
        }
    }
}
