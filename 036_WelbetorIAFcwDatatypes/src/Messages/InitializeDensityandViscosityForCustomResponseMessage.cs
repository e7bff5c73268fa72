/*
 * Reply to the custom density and viscosity initialization. It declares no data members of its
 * own.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class InitializeDensityandViscosityForCustomResponseMessage : FcwResponseMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public InitializeDensityandViscosityForCustomResponseMessage()
        {
        }

        #endregion
    }
}
