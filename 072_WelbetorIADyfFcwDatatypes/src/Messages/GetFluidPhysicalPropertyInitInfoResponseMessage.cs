/*
 * Response message returning a FluidPhysicalPropertySetupInitInfo; the matching request type has
 * no members. The parameterless constructor leaves the property null until it is assigned through
 * the public setter.
 */
namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    using System.Runtime.Serialization;

    using Welbetor.IA.Dyf.Fcw.Datatypes.FluidPhysicalPropertySetup;

    /// <summary>
    /// 物性値初期情報応答メッセージ。
    /// </summary>
    [DataContract]
    public class GetFluidPhysicalPropertyInitInfoResponseMessage : FcwResponseMessage
    {
        /// <summary>
        /// 物性値初期情報プロパティ。
        /// </summary>
        [DataMember(IsRequired = true)]
        public FluidPhysicalPropertySetupInitInfo FluidPhysicalPropertySetupInitInfo { get; set; }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public GetFluidPhysicalPropertyInitInfoResponseMessage()
        {
        }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="fluidPhysicalPropertySetupInitInfo">物性値初期情報。</param>
        public GetFluidPhysicalPropertyInitInfoResponseMessage(FluidPhysicalPropertySetupInitInfo fluidPhysicalPropertySetupInitInfo)
        {
            // Stores the given object by reference. IsRequired means a serialized reply must
            // contain this member or it fails to deserialize.
            this.FluidPhysicalPropertySetupInitInfo = fluidPhysicalPropertySetupInitInfo;
        }
    }
}
