using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Welbetor.DragonX.Hart
{
    /// <summary>
    /// Serializable container for raw bytes with a status; it starts as an empty array, never null.
    /// </summary>
    [Serializable]
    [DataContract]
    public class DataSource
    {
        public DataSource()
        {
            dataSource = new Byte[ 0 ];
        }

        [DataMember]
        public DataStatus dataStatus 
        { 
            get; 
            set; 
        }

        [DataMember]
        public Byte[] dataSource 
        { 
            get; 
            set; 
        }
    }
}
