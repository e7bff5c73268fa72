using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Common.DataTypes
{
    /// <summary>
    /// RCCTのDTM情報データのためのクラスです
    /// </summary>
    public class RcctDtmInfo
    {
        /// <summary>
        /// Model名プロパティの取得と設定が可能です
        /// </summary>
        public string Model { set; get; }

        /// <summary>
        /// DeviceType名プロパティの取得と設定が可能です
        /// </summary>
        public string DeviceType { set; get; }

        /// <summary>
        /// DeviceTypeIDプロパティの取得と設定が可能です
        /// </summary>
        public string DeviceTypeId { set; get; }

        /// <summary>
        /// DeviceRevision名プロパティの取得と設定が可能です
        /// </summary>
        public string DeviceRevision { set; get; }

        /// <summary>
        /// Vendor名プロパティの取得と設定が可能です
        /// </summary>
        public string Vendor { set; get; }

        /// <summary>
        /// VendorIdプロパティの取得と設定が可能です
        /// </summary>
        public string VendorId { set; get; }

        /// <summary>
        /// DeviceTypeIDプロパティの取得と設定が可能です
        /// </summary>
        public uint DeviceTypeIdUint { set; get; }

        /// <summary>
        /// DeviceRevision名プロパティの取得と設定が可能です
        /// </summary>
        public uint DeviceRevisionUint { set; get; }

        /// <summary>
        /// VendorIdプロパティの取得と設定が可能です
        /// </summary>
        public uint VendorIdUint { set; get; }
    }
}
