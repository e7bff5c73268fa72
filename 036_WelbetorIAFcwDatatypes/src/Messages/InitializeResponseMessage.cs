/*
 * Reply to the parameterless initialization request. It declares no data members of its own.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class InitializeResponseMessage : FcwResponseMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public InitializeResponseMessage()
        {
        }

        #endregion
    }
}
