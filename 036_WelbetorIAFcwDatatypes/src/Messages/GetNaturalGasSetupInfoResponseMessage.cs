/*
 * Returns a NaturalGasSetupInfo as the single required member. This is the same type that the
 * three FillXAgaArray request messages send, so one value can flow both ways. The constructor
 * stores the argument without checks.
 */
using Welbetor.IA.Fcw.Datatypes.NaturalGasSetup;
using System.Runtime.Serialization;


namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetNaturalGasSetupInfoResponseMessage : FcwResponseMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name='naturalGasSetupInfo'>天然ガス用パラメータ情報。</param>
        public GetNaturalGasSetupInfoResponseMessage(NaturalGasSetupInfo naturalGasSetupInfo)
        {
            this.NaturalGasSetupInfo = naturalGasSetupInfo;
        }

        #endregion

        #region Property

        [DataMember(IsRequired = true)]
        public NaturalGasSetupInfo NaturalGasSetupInfo { get; set; }

        #endregion
    }
}
