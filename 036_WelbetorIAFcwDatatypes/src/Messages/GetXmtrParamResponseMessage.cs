/*
 * Returns an int result code and a PhysicalPropertySetupInformation. The same type is registered
 * as a known type, as on the request.
 */
using Welbetor.IA.Fcw.Calculations.Datatypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    [KnownType(typeof(PhysicalPropertySetupInformation))]
    public class GetXmtrParamResponseMessage : FcwResponseMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="returnValue">戻り値。</param>
        /// <param name="physicalPropertySetupInfo">物性演算設定情報。</param>
        public GetXmtrParamResponseMessage(int returnValue, PhysicalPropertySetupInformation physicalPropertySetupInfo)
        {
            this.ReturnValue = returnValue;
            this.PhysicalPropertySetupInfo = physicalPropertySetupInfo;
        }

        #endregion

        #region Property


        /// <summary>
        /// This is an int, while LoadParametersResponseMessage uses a short. This type defines no
        /// meaning for the values; it only carries them.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int ReturnValue { get; set; }

        /// <summary>
        /// Required, so a reply missing this element fails to deserialize even when ReturnValue is
        /// present.
        /// </summary>
        [DataMember(IsRequired = true)]
        public PhysicalPropertySetupInformation PhysicalPropertySetupInfo { get; set; }

        #endregion
    }
}
