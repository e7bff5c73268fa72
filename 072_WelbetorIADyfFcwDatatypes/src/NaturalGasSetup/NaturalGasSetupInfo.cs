namespace Welbetor.IA.Dyf.Fcw.Datatypes.NaturalGasSetup
{
    using System.Runtime.Serialization;

    /// <summary>
    /// 天然ガスセットアップ情報。
    /// </summary>
    [DataContract]
    public class NaturalGasSetupInfo
    {
        /// <summary>
        /// 実在気体密度。
        /// </summary>
        [DataMember]
        public double RealGasDensity { get; set; }

        /// <summary>
        /// 炭酸ガスのモル分率。
        /// </summary>
        [DataMember]
        public double CarbonDioxideMole { get; set; }

        /// <summary>
        /// 総発熱量(kj/m3N(15℃)) 換算値。
        /// </summary>
        [DataMember]
        public double UI_VgHv { get; set; }

        /// <summary>
        /// 総発熱量(kj/m3N(15℃)) 単位。
        /// </summary>
        [DataMember]
        public int UI_VgHvUnit { get; set; }

        /// <summary>
        /// 総発熱量(kj/m3N(15℃))。
        /// </summary>
        [DataMember(IsRequired = true)]
        public double UI_VgHvStandard { get; set; }

        /// <summary>
        /// 水素のモル分率。
        /// </summary>
        [DataMember]
        public double HydrogenMole { get; set; }

        /// <summary>
        /// 一酸化炭素のモル分率。
        /// </summary>
        [DataMember]
        public double CarbonMonoxideMole { get; set; }

        /// <summary>
        /// 窒素のモル分率。
        /// </summary>
        [DataMember]
        public double NitrogenMole { get; set; }

        /// <summary>
        /// 極性流体判定用保存エリア（天然ガスセットアップ）。
        /// </summary>
        [DataMember]
        public string Gbl_PhysicalPropertyName { get; set; }
    }
}
