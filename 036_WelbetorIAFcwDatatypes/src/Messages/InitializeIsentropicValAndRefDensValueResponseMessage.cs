/*
 * Reply to the isentropic value and reference density initialization. It declares no data members
 * of its own.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class InitializeIsentropicValAndRefDensValueResponseMessage : FcwResponseMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public InitializeIsentropicValAndRefDensValueResponseMessage()
        {
        }

        #endregion
    }
}
