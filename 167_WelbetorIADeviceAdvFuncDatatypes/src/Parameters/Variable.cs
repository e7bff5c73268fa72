/*
 * Describes a named variable with its value, value type and data size; the name is fixed by the
 * constructor, while the other members are publicly settable.
 */
using System;
using System.Runtime.Serialization;

using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Parameters
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(DataValue))]
    [KnownType(typeof(Datatype))]
    public class Variable
    {
        public Variable(string name)
        {
            Name = name;

        }

        #region Members

        [DataMember]
        public string Name { get; private set; }
        [DataMember]
        public DataValue Value { get; set; }
        [DataMember]
        public Datatype ValueType { get; set; }
        /// <summary>
        /// DataSize is stored as given; nothing here checks it against Value or ValueType.
        /// </summary>
        [DataMember]
        public uint DataSize { get; set; }
        #endregion Members
    }

}
