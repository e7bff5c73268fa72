/*
 * Lists the kinds of value a parameter's data can hold, as a data contract whose members serialize
 * by name, so renaming one changes the wire format.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.DRS.Service.Datatypes.Parameter
{
    [DataContract]
    public enum ParameterDataValueTypes11
    {
        /// <summary>
        /// Being zero, Unknown is the value an unassigned field of this enum holds.
        /// </summary>
        [EnumMember]
        Unknown = 0,
        [EnumMember]
        Int32 = 1,
        [EnumMember]
        UInt32 = 2,
        [EnumMember]
        Int16 = 3,
        [EnumMember]
        UInt16 = 4,
        [EnumMember]
        String = 5,
        [EnumMember]
        ByteArray = 6,
        [EnumMember]
        DataTime = 7,
        [EnumMember]
        Float = 8
    }
}
