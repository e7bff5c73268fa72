using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    /// <summary>
    /// A read request with a freshness limit and the attribute to read.
    /// </summary>
    [DataContract]
    public class ReadRequestInfo : TransactionRequestInfo
    {

        [DataMember]
        private UInt32 maximumAge;

        [DataMember]
        private DataAttributeType dataAttributeType;

        public DataAttributeType DataAttributeType
        {
            get { return dataAttributeType; }
            set { this.dataAttributeType = value; }
        }

        /// <summary>
        /// Defines the maximum age of a data value, which is acceptable for an algorithm, before a value refresh from the device is necessary. 
        /// </summary>
        public UInt32 MaximumAge
        {
            get
            {
                return this.maximumAge;
            }
        }

        /// <summary>
        /// Defaults: a maximum age of 0 and the Value attribute. The unit of the age is not defined
        /// here.
        /// </summary>
        public ReadRequestInfo(Guid id, Parameter param, uint maxAge = 0, DataAttributeType attributeType = DataAttributeType.Value) : base(id, param)
        {
            this.maximumAge = maxAge;
            this.dataAttributeType = attributeType;
        }
    }
}
