/*
 * Returns the fluid name method code as an int. The name matches the FluidNameMethodCode that
 * GetDipprChemPositionRequestMessage sends.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class SetFluidNameMethodCodeResponseMessage : FcwResponseMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name='fluidNameMethodCode'>液種名メソッドコード。</param>
        public SetFluidNameMethodCodeResponseMessage(int fluidNameMethodCode)
        {
            // Stored unchanged. Any int, including zero or a negative value, is accepted.
            this.FluidNameMethodCode = fluidNameMethodCode;
        }

        #endregion

        #region Property

        /// <summary>
        /// 液種名メソッドコード。
        /// </summary>
        [DataMember(IsRequired = true)]
        public int FluidNameMethodCode { get; set; }

        #endregion
    }
}
