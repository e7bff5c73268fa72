using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Ofc.Datatypes.MessageInfos
{
    /// <summary>
    /// Input parameters for Unit Item.
    /// </summary>
    [DataContract]
    public class UnitItem
    {
        /// <summary>
        /// Gets or sets Index value.
        /// </summary>
        [DataMember]
        public uint Index
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Label value.
        /// </summary>
        [DataMember]
        public string Label
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Description value.
        /// </summary>
        [DataMember]
        public string Description
        {
            get;
            set;
        }
    }
}
