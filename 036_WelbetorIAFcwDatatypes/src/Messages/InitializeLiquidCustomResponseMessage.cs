/*
 * Reply to the custom liquid initialization. It declares no data members of its own.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class InitializeLiquidCustomResponseMessage : FcwResponseMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public InitializeLiquidCustomResponseMessage()
        {
        }

        #endregion
    }
}
