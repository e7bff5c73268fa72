/*
 * Data-contract types passed through the adaptor: a parameter description, read and write results
 * that each carry a result code, and user details. The result properties have private setters, so
 * only their constructors or the data-contract serializer set them.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.AdvFunc.FF.Interfaces
{
    [DataContract()]
    public class ReadResponse
    {
        [DataMember]
        public int ResultCode { get; private set; }
        [DataMember]
        public byte[] Data { get; private set; }
        [DataMember]
        public short DataLength { get; private set; }

        /// <summary>
        /// Stores the arguments as given, without null checks and without comparing dataLength to
        /// data.Length.
        /// </summary>
        public ReadResponse(byte[] data, short dataLength, int resultCode)
        {
            Data = data;
            DataLength = dataLength;
            ResultCode = resultCode;
        }
    }

    /// <summary>
    /// Mutable description of one device parameter, used for reads, writes and data-set storage;
    /// its value is held as text.
    /// </summary>
    [DataContract()]
    public class ParameterInfo
    {
        [DataMember]
        public string BlockTag { get; set; }

        [DataMember]
        public string ElementName { get; set; }

        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public string ParameterName { get; set; }

        [DataMember]
        public string SymbolName { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public string Unit { get; set; }

        [DataMember]
        public bool IsReadByIndex { get; set; }
    }

    [DataContract()]
    public class WriteResponse
    {
        [DataMember]
        public int ResultCode { get; private set; }

        public WriteResponse(int resultCode)
        {
            ResultCode = resultCode;
        }
    }

    /// <summary>
    /// User details exposed through the adaptor's UserInfo property.
    /// </summary>
    [DataContract()]
    public class UserInfo
    {
        [DataMember]
        public string Level { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Project { get; set; }
    }
}
