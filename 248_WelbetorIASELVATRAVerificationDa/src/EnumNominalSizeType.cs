namespace Welbetor.IA.SELVATRA.Verification.Datatypes
{
    using System.Runtime.Serialization;



    /// <summary>
    /// EnumNominalSizeType
    /// </summary>
    [DataContract]
    public enum EnumNominalSizeType
    {
        /// <summary>
        /// 10mm
        /// </summary>
        [EnumMember]
        NominalSize_10mm = 0,
        /// <summary>
        /// 15mm
        /// </summary>
        [EnumMember]
        NominalSize_15mm = 1,
        /// <summary>
        /// 25mm
        /// </summary>
        [EnumMember]
        NominalSize_25mm = 2,
        /// <summary>
        /// 40mm
        /// </summary>
        [EnumMember]
        NominalSize_40mm = 3,
        /// <summary>
        /// 50mm
        /// </summary>
        [EnumMember]
        NominalSize_50mm = 4,
        /// <summary>
        /// 80mm
        /// </summary>
        [EnumMember]
        NominalSize_80mm = 5,
        /// <summary>
        /// 100mm
        /// </summary>
        [EnumMember]
        NominalSize_100mm = 6,
        /// <summary>
        /// 150mm
        /// </summary>
        [EnumMember]
        NominalSize_150mm = 7,
        /// <summary>
        /// 200mm
        /// </summary>
        [EnumMember]
        NominalSize_200mm = 8,
        /// <summary>
        /// 250mm
        /// </summary>
        [EnumMember]
        NominalSize_250mm = 9,
        /// <summary>
        /// 300mm
        /// </summary>
        [EnumMember]
        NominalSize_300mm = 10,
        /// <summary>
        /// 400mm
        /// </summary>
        [EnumMember]
        NominalSize_400mm = 11,
        /// <summary>
        /// NAN
        /// </summary>
        [EnumMember]
        NominalSize_NAN = 12
    }
}
