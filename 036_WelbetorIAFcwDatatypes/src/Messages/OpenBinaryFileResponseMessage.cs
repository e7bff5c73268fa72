/*
 * Returns the outcome of opening binary data as an FcwResultInfo, which is also registered as a
 * known type for the serializer.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    [KnownType(typeof(FcwResultInfo))]
    public class OpenBinaryFileResponseMessage : FcwResponseMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name='result'> Fcw実行結果情報</param>
        public OpenBinaryFileResponseMessage(FcwResultInfo result)
        {
            // The result is stored as given. A missing element fails deserialization, but an
            // element that is present and nil does not.
            this.FcwResultInfo = result;
        }

        #endregion

        #region Property

        [DataMember(IsRequired = true)]
        public FcwResultInfo FcwResultInfo { get; set; }

        #endregion
    }
}
