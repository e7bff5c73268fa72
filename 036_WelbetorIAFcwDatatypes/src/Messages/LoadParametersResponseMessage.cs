/*
 * Returns a short result value from loading parameters. This type gives the value no meaning, so
 * callers interpret it.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class LoadParametersResponseMessage : FcwResponseMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name='retValue'>戻り値。</param>
        public LoadParametersResponseMessage(short retValue)
        {
            // RetValue is a short, while GetXmtrParamResponseMessage uses an int, so values
            // outside the short range cannot be carried here.
            this.RetValue = retValue;
        }

        #endregion

        #region Property

        /// <summary>
        /// 戻り値。
        /// </summary>
        [DataMember(IsRequired = true)]
        public short RetValue { get; set; }

        #endregion
    }
}
