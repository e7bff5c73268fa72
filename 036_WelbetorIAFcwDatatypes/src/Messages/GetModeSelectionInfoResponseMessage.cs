/*
 * Returns the mode selection information as the single required member. The value stored is
 * exactly the constructor argument. On the receiving side the serializer sets the property without
 * calling this constructor.
 */
using Welbetor.IA.Fcw.Calculations.Datatypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetModeSelectionInfoResponseMessage : FcwResponseMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="modeSelectionInfo">モード選択情報。</param>
        public GetModeSelectionInfoResponseMessage(ModeSelectionInformation modeSelectionInfo)
        {
            this.ModeSelectionInfo = modeSelectionInfo;
        }

        #endregion

        #region Property

        [DataMember(IsRequired = true)]
        public ModeSelectionInformation ModeSelectionInfo { get; set; }

        #endregion
    }
}
