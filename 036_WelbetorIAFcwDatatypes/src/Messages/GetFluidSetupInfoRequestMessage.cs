/*
 * Parameterless request for the current fluid setup. It declares no data members of its own.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetFluidSetupInfoRequestMessage : FcwRequestMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public GetFluidSetupInfoRequestMessage()
        {
        }

        #endregion
    }
}
