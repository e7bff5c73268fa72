/*
 * Serializable record of a parameter name, its value as raw bytes and an int type code. Unlike
 * VerificationToolParameterInfo, every property can be set publicly, and there is a parameterless
 * constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes.Parameters
{
    [Serializable]
    [DataContract]
    public class VerificationToolRollbackParameter
    {
        public VerificationToolRollbackParameter()
        {
        }

        [DataMember]
        public string ParameterName
        {
            get;
            set;
        }


        [DataMember]
        public byte[] Value
        {
            get;
            set;
        }

        [DataMember]
        public int ValueType
        {
            get;
            set;
        }
    }
}
