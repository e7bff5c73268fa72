using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    /// <summary>
    /// Reply to setting the fluid setup. It declares no data members of its own.
    /// </summary>
    [DataContract]
    public class SetFluidSetupInfoResponseMessage : FcwResponseMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public SetFluidSetupInfoResponseMessage()
        {
        }

        #endregion
    }
}
