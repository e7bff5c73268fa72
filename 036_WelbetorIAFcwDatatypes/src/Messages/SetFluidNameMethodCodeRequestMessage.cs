/*
 * Sends a fluid name so that a fluid name method code can be set. The string is stored as given,
 * with no null or empty check.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class SetFluidNameMethodCodeRequestMessage : FcwRequestMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name='fluidName'>液種名。</param>
        public SetFluidNameMethodCodeRequestMessage(string fluidName)
        {
            this.FluidName = fluidName;
        }

        #endregion

        #region Property

        /// <summary>
        /// 液種名。
        /// </summary>
        [DataMember(IsRequired = true)]
        public string FluidName { get; set; }

        #endregion
    }
}
