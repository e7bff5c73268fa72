/*
 * Parameterless request for the fluid operating range setup. It declares no data members of its
 * own.
 */
using System.Runtime.Serialization;


namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetOperatingRangeSetupInfoRequestMessage : FcwRequestMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public GetOperatingRangeSetupInfoRequestMessage()
        {
        }

        #endregion
    }
}
