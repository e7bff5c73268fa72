/*
 * Wraps a NaturalGasSetupInfo in a data contract request for the Gross1 array fill. The
 * constructor stores the argument as given and does not check it.
 */
using Welbetor.IA.Fcw.Datatypes.NaturalGasSetup;
using System.Runtime.Serialization;


namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class FillXAgaArrayGross1RequestMessage : FcwRequestMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name='naturalGasSetupInfo'>天然ガス用パラメータ情報。</param>
        public FillXAgaArrayGross1RequestMessage(NaturalGasSetupInfo naturalGasSetupInfo)
        {
            this.NaturalGasSetupInfo = naturalGasSetupInfo;
        }

        #endregion

        #region Property

        /// <summary>
        /// IsRequired makes deserialization throw when this element is missing from the message. An
        /// element that is present but null is still accepted.
        /// </summary>
        [DataMember(IsRequired = true)]
        public NaturalGasSetupInfo NaturalGasSetupInfo { get; set; }

        #endregion
    }
}
