/*
 * Data-contract enum with two members, NumberEnumerator (implicit value 0) and BitEnumerator
 * (implicit value 1).
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Calculations.Datatypes.Parameter
{
    [DataContractAttribute]
    public enum FcwEnumType : int
    {
        [EnumMemberAttribute]
        NumberEnumerator,

        [EnumMemberAttribute]
        BitEnumerator
    }
}
