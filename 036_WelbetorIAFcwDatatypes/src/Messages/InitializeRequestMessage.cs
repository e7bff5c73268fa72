/*
 * Parameterless initialization request. It declares no data members of its own.
 */
using System.Runtime.Serialization;
namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class InitializeRequestMessage : FcwRequestMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public InitializeRequestMessage()
        {
        }

        #endregion
    }
}
