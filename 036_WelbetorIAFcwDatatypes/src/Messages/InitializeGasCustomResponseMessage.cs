/*
 * Reply to the custom gas initialization. It declares no data members of its own.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class InitializeGasCustomResponseMessage : FcwResponseMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public InitializeGasCustomResponseMessage()
        {
        }

        #endregion
    }
}
