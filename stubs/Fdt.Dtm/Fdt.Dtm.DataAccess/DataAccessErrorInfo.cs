// Stand-in for the FDT 2 standard library type Fdt.Dtm.DataAccess.DataAccessErrorInfo: the error of one failed data access, its kind and a text.
using System.Runtime.Serialization;

namespace Fdt.Dtm.DataAccess
{
    [DataContract]
    public class DataAccessErrorInfo
    {
        public DataAccessErrorInfo()
        {
        }

        public DataAccessErrorInfo(DataAccessError errorType)
        {
            ErrorType = errorType;
        }

        [DataMember]
        public DataAccessError ErrorType { get; set; }

        [DataMember]
        public string Descriptor { get; set; }
    }
}
