using System;

namespace WPF.MVVM.Componets.XmlSerialization
{
    /// <summary>
    /// XML序列化和反序列化产生的异常类。
    /// </summary>
    public class XmlSerializationException : Exception
    {
        /// <summary>
        /// 默认构造。
        /// </summary>
        public XmlSerializationException()
            : base()
        { }

        /// <summary>
        /// 具有字符串内容的异常。
        /// </summary>
        public XmlSerializationException(string msg)
            : base(msg)
        { }

        /// <summary>
        /// 具有字符串内容的异常。
        /// </summary>
        public XmlSerializationException(string msg, Exception innerException)
            : base(msg, innerException)
        { }


        /// <summary>
        /// 错误编号。
        /// </summary>
        public ulong ErrorCode
        {
            get;
            private set;
        }

        /// <summary>
        /// 构建一个序列和反序列异常。
        /// </summary>
        /// <param name="errorCode">错误代码。</param>
        /// <param name="msg">错误信息，推荐使用常量表。</param>
        public XmlSerializationException(ulong errorCode, string msg)
            :base(msg)
        {
            // ErrorCode is set only by this constructor. The other constructors leave it at 0.
            ErrorCode = errorCode;
        }
    }
}
