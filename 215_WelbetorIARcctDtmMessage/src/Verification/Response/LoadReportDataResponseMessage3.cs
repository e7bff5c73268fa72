/*
 * Returns report data as device information and verification result items, both fixed by the
 * constructor, plus a success flag set separately. The KnownType attributes register the listed
 * model types with the data-contract serializer. This lets it read and write those runtime types
 * inside the payload.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common;
using System.Runtime.Serialization;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
    /// <summary>
    /// レポート情報取得レスポンスメッセージ
    /// </summary>
    [DataContract]
    [KnownTypeAttribute(typeof(DeviceInformationModel))]
    [KnownTypeAttribute(typeof(EnhancedVerificationModel))]
    [KnownTypeAttribute(typeof(SensorConstantModel))]
    [KnownTypeAttribute(typeof(StandardVerificationModel))]
    [KnownTypeAttribute(typeof(NewDeviceInfomationItems))]
    [KnownTypeAttribute(typeof(NewVerificationResultItems3))]
    public sealed class LoadReportDataResponseMessage3 : AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// データ取得成功時のみフィールドデバイスデータ
        /// 装置情報
        /// </summary>
        [DataMember]
        public NewDeviceInfomationItems DeviceInfoItems
        {
            get;
            // With a private setter, only the constructor or the deserializer assigns this value
            // after creation.
            private set;
        }

        /// <summary>
        /// データ取得成功時のみフィールドデバイスデータ
        /// 検定データ
        /// </summary>
        [DataMember]
        public NewVerificationResultItems3 VerificationResultItems
        {
            get;
            private set;
        }

        /// <summary>
        /// Neither argument is checked, so null items are kept as null, matching the note that data
        /// is present only on success.
        /// </summary>
        public LoadReportDataResponseMessage3(NewDeviceInfomationItems deviceInfoItems, NewVerificationResultItems3 verificationResultItems)
        {
            this.DeviceInfoItems = deviceInfoItems;
            this.VerificationResultItems = verificationResultItems;
        }

        /// <summary>
        /// データ取得成功可否フラグ
        /// </summary>
        [DataMember]
        public bool IsSuccessed
        {
            // This flag is not tied to the items, so a caller must set it in addition to
            // constructing the response.
            get;
            set;
        }

    }
}
