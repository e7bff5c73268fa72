/*
 * Asks for mode selection information for a bus identifier and a culture ID. Both values are
 * required and are stored without checks.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetModeSelectionInfoRequestMessage : FcwRequestMessage
    {
        #region Method

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="busID">プロトコル記号。</param>
        /// <param name="cultureID">言語。</param>
        public GetModeSelectionInfoRequestMessage(string busID, int cultureID)
        {
            this.BusID = busID;
            this.CultureID = cultureID;
        }

        #endregion

        #region Property

        /// <summary>
        /// No Order is set on either member, so the serializer writes them alphabetically: BusID
        /// comes before CultureID, whatever the declaration or constructor order.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int CultureID { get; set; }

        [DataMember(IsRequired = true)]
        public string BusID { get; set; }

        #endregion
    }
}
