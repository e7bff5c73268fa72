/*
 * Serializable snapshot of one parameter result (name, validity flag, value and byte size), plus
 * an extension that duplicates it. ServiceParameter.ParameterValue builds these objects, and the
 * copy routine lets a holder pass one on as a separate instance.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.DRS.Service.Datatypes.Parameter
{
    [DataContract]
    [KnownType(typeof(DataValue))]
    public class ParameterDataValue {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public bool isValid { get; set; }
        [DataMember]
        public DataValue Value { get; set; }
        [DataMember]
        public int ByteSize { get; set; }
    }
    public static class ParameterDataValueExtension
    {
        /// <summary>
        /// Returns null for a null input. Otherwise it builds a new object with the same Name,
        /// isValid and ByteSize; a null Value stays null, and any other Value is passed through
        /// CopyDataValue.
        /// </summary>
        public static ParameterDataValue CopyParameterDataValue(this ParameterDataValue value)
        {
            ParameterDataValue result = null;
            if (value != null)
            {
                result = new ParameterDataValue()
                {
                    Name = value.Name,
                    isValid = value.isValid,
                    ByteSize = value.ByteSize,
                    Value = value.Value == null ? null : value.Value.CopyDataValue()
                };
            }
            return result;
        }
    }
}
