/*
 * Parameterless request for the AGA natural gas setup. The matching reply carries a method name
 * and the Y21 list of doubles.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetNaturalGasSetupAgaInfoRequestMessage : FcwRequestMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public GetNaturalGasSetupAgaInfoRequestMessage()
        {
        }

        #endregion
    }
}
