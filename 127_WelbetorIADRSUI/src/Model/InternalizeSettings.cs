namespace Welbetor.IA.DRS.UI.Model
{
    /// <summary>
    /// 起動モード
    /// </summary>
    public enum StartModes
    {
        /// <summary>
        /// オフラインの起動
        /// </summary>
        OfflineMode,

        /// <summary>
        /// オンラインの起動
        /// </summary>
        OnlineMode,
    }

    /// <summary>
    /// Where the tank parameters are loaded from; Default means no external source.
    /// </summary>
    public enum DataSources
    {
        /// <summary>
        /// インストール時以前
        /// </summary>
        Default,
        /// <summary>
        /// 表示データセットのXMLファイルから読み込み（オンライン）
        /// </summary>
        Dataset,
        /// <summary>
        /// ファイルのXMLから読み込み（Standalone or オフライン）
        /// </summary>
        File,
        /// <summary>
        /// 手配データベースから読み込み（オンライン）
        /// </summary>
        Device,
    }

    /// <summary>
    /// 貯蔵タンクの寸法計算の設定方式
    /// </summary>
    public enum TankSettingModes
    {
        /// <summary>
        /// UIから設定する。
        /// </summary>
        UiMode,

        /// <summary>
        /// 外部ファイルから設定する。
        /// </summary>
        UserDefinedMode,
    }
}
