/*
 * Parameterless request for the primary element setup. It declares no data members of its own.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetPrimaryElementSetupInfoRequestMessage : FcwRequestMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public GetPrimaryElementSetupInfoRequestMessage()
        {
        }

        #endregion
    }
}
