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

        /// <summary>
        /// Setting the status to Set marks the bytes as changed until Configured is called.
        /// </summary>
        [DataMember]
        public DataStatus dataStatus 
        { 
            get { return status; } 
            set { status = value; changed |= value == DataStatus.Set; } 
        }

        private DataStatus status;
        private bool changed;

        /// <summary>
        /// True when the bytes were set since they were last handed on.
        /// </summary>
        public bool IsChanged()
        {
            return changed;
        }

        /// <summary>
        /// Marks the bytes as handed on, so they count as changed only after the next Set.
        /// </summary>
        public void Configured()
        {
            changed = false;
        }

        [DataMember]
        public Byte[] dataSource 
        { 
            get; 
            set; 
        }
    }
}
