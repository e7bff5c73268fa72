namespace Welbetor.Dtm.EddlViewControl.DashBoard
{
    /// <summary>
    /// ゲージのリミットラインの種類。
    /// リミットポインタは値の小さい種類から順に並べて描画される。
    /// </summary>
    public enum LimitLineTypes
    {
        /// <summary>
        /// 未設定(既定値)。リミットの印を描画しない。
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// 高リミット
        /// </summary>
        HighLimit = 1,
        /// <summary>
        /// 低リミット
        /// </summary>
        LowLimit = 2,
        /// <summary>
        /// 高高リミット
        /// </summary>
        HighHighLimit = 3,
        /// <summary>
        /// 低低リミット
        /// </summary>
        LowLowLimit = 4,
    }
}
