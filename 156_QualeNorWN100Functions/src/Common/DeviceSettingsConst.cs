namespace QualeNor.WN100.Functions.Common
{
    /// <summary>
    /// このデバイスのデータ格納先の名前空間
    /// </summary>
    public static class DeviceSettingsConst
    {
        /// <summary>
        /// 機種コード
        /// </summary>
        public static readonly uint DeviceTypeID = 0x3000;

        /// <summary>
        /// 機能ID オクターブバンド分析
        /// </summary>
        public static readonly uint FunctionIdOctaveBand = 20002;

        /// <summary>
        /// 機能ID 騒音レベル計
        /// </summary>
        public static readonly uint FunctionIdSoundLevel = 20001;


        /// <summary>
        /// オクターブバンド分析AdvancedUIのAssembly名
        /// </summary>
        public static readonly string AssemblyNameOctaveBand = "QualeNor.OctaveBand.WN100.dll";

        /// <summary>
        /// 騒音レベル計AdvancedUIのAssembly名
        /// </summary>
        public static readonly string AssemblyNameSoundLevel = "QualeNor.SoundLevel.WN100.dll";


        /// <summary>
        /// オクターブバンド分析AdvancedUIのViewModelのクラス名
        /// </summary>
        public static readonly string ViewModelOctaveBand = "QualeNor.OctaveBand.WN100.ViewModel.OctaveBandViewModel";

        /// <summary>
        /// 騒音レベル計AdvancedUIのViewModelのクラス名
        /// </summary>
        public static readonly string ViewModelSoundLevel = "QualeNor.SoundLevel.WN100.ViewModel.SoundLevelViewModel";


        /// <summary>
        /// オクターブバンド分析AdvancedUIの型名
        /// </summary>
        public static readonly string ViewTypeNameOctaveBand = "QualeNor.OctaveBand.WN100.Views.OctaveBandView";

        /// <summary>
        /// 騒音レベル計AdvancedUIの型名
        /// </summary>
        public static readonly string ViewTypeNameSoundLevel = "QualeNor.SoundLevel.WN100.Views.SoundLevelView";

        /// <summary>
        /// WELBETORのベンダーコード
        /// </summary>
        public static readonly string WelbetorCode = "594543";
    }
}
