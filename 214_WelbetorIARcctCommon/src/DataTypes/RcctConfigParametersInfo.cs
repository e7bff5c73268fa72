/*
 * Data-contract carriers for one configuration parameter (its id, variable and item names,
 * datatype, current value, download order and mode, visibility and concentration set) and for an
 * entry made of an index and a label. The KnownType attributes let the data-contract serializer
 * accept EnumEntryStub and Datatype instances where the declared member type is broader, such as
 * the object-typed Value.
 */
using System;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Rcct.Common.DataTypes
{
    [KnownType(typeof(EnumEntryStub))]
    [KnownType(typeof(Datatype))]
    [Serializable]
    [DataContract]
    public class RcctConfigParametersInfo
    {
        private int id;
        private string ddVariable;
        private string itemName;
        private Datatype datatype;
        private object configValue;
        private int? downloadOrder;
        private int? downloadMode;

        /// <summary>
        /// The constructor fills only id, names, datatype and download order. Value, DownloadMode,
        /// Visibility and ConcentrationSet keep their defaults until their setters are called.
        /// </summary>
        public RcctConfigParametersInfo(int id, string DDVariable, string itemName, Datatype datatype, int? downloadOrder)
        {
            this.id = id;
            this.ddVariable = DDVariable;
            this.itemName = itemName;
            this.datatype = datatype;
            this.downloadOrder = downloadOrder;
        }

        [DataMember]
        public int ItemId { get { return id; } set { id = value; } }

        [DataMember]
        public string DDVariableName { get { return ddVariable; } set { ddVariable = value; } }

        [DataMember]
        public string ParameterItemName { get { return itemName; } set { itemName = value; } }

        [DataMember]
        public Datatype ConfigDatatype { get { return datatype; } set { datatype = value; } }

        /// <summary>
        /// Declared as object, so a value round-trips only if its runtime type is one the
        /// serializer knows, such as the KnownType entries above.
        /// </summary>
        [DataMember]
        public object Value { get { return configValue; } set { configValue = value; } }

        [DataMember]
        public int? DownloadOrder { get { return downloadOrder; } set { downloadOrder = value; } }

        [DataMember]
        public int? DownloadMode { get { return downloadMode; } set { downloadMode = value; } }

        [DataMember]
        public Visibility Visibility { get; set; }

        /// <summary>
        /// The concentration set (1 to 4) the parameter belongs to; null for parameters of no set.
        /// </summary>
        [DataMember]
        public int? ConcentrationSet { get; set; }
    }

    [Serializable]
    [DataContract]
    public class EnumEntryStub
    {
        #region Public Properties

        [DataMember]
        public uint Index { get; set; }

        [DataMember]
        public string Label { get; set; }

        #endregion Public Properties
    }
}
