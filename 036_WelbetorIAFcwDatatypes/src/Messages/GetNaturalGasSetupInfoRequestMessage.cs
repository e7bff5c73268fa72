/*
 * Parameterless request for the natural gas setup. It is answered by
 * GetNaturalGasSetupInfoResponseMessage.
 */
using System.Runtime.Serialization;


namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetNaturalGasSetupInfoRequestMessage : FcwRequestMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public GetNaturalGasSetupInfoRequestMessage()
        {
        }

        #endregion
    }
}
