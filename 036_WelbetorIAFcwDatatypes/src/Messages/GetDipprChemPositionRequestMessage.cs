/*
 * Asks for a DIPPR chemical position for a fluid name method code. The int is passed through
 * unchanged.
 */
using System.Runtime.Serialization;


namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetDipprChemPositionRequestMessage : FcwRequestMessage
    {
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name='fluidNameMethodCode'>液種名メソッドコード。</param>
        public GetDipprChemPositionRequestMessage(int fluidNameMethodCode)
        {
            // Any int is accepted here, including zero and negative values. This type does no
            // range check.
            FluidNameMethodCode = fluidNameMethodCode;
        }

        /// <summary>
        /// 液種名メソッドコード。
        /// </summary>
        [DataMember(IsRequired = true)]
        public int FluidNameMethodCode { get; set; }
    }
}
