/*
 * Untyped, serializable counterpart of VerificationToolParameter, holding the value as an object
 * and the type as an int Datatype code. VerificationToolParameter.GetParameterInfo produces it and
 * CreateParameterInfo consumes it. Only the constructor can set ParameterName.
 */
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes.Parameters
{
    /// <summary>
    /// 参数信息
    /// </summary>
    [Serializable]
    [DataContract]
    public class VerificationToolParameterInfo
    {
        /// <summary>
        /// 参数信息
        /// </summary>
        /// <param name="parameterName"></param>
        public VerificationToolParameterInfo(string parameterName)
        {
            this.ParameterName = parameterName;
        }

        /// <summary>
        /// 参数名
        /// </summary>
        [DataMember]
        public string ParameterName
        {
            private set;
            get;
        }

        /// <summary>
        /// 值
        /// </summary>
        [DataMember]
        public object Value
        {
            // This must hold exactly the boxed type that matches ValueType, or the unboxing casts
            // in CreateParameterInfo fail.
            get;
            set;
        }

        /// <summary>
        /// 值类型
        /// </summary>
        [DataMember]
        public int ValueType
        {
            get;
            set;
        }
    }
}
