/*
 * Request and response pair for dataset initialization: the request carries an array of item base
 * information in Variables, and the response adds nothing to its base type.
 */
using System.Runtime.Serialization;
using Welbetor.Dds.Hart;

namespace DeviceDtm.Dtm.Messages
{
    /// <summary>
    /// 初期化リクエスト
    /// </summary>
    [DataContract]
    public class InitDatasetRequestMessage : Fdt.Dtm.DtmRequestMessage
    {
        public InitDatasetRequestMessage()
        { 
        }

        [DataMember]
        public IItemBaseInformation[] Variables { get; set; } 
    }
    /// <summary>
    /// 初期化レスポンス
    /// </summary>
    [DataContract]
    public class InitDatasetResponseMessage : Fdt.Dtm.DtmResponseMessage
    {

    }

}
