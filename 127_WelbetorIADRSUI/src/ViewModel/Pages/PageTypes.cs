namespace Welbetor.IA.DRS.UI.ViewModel.Pages
{
    ///<summary>
    /// 向导的每一页的类型
    ///</summary>
    public enum PageTypes
    {
        /// <summary>
        /// Creatorのタイトル
        /// </summary>
        Selection,

        /// <summary>
        /// 計算条件の説明
        /// </summary>
        Configurations,

        /// <summary>
        /// 計算結果
        /// </summary>
        CalculationResult,
    }

    /// <summary>
    /// Marks a result point as ordinary, or as the first or last point of a series.
    /// </summary>
    public enum ResultPointType
    {
        Normal,
        Start,
        End,
        /// <summary>
        /// A point given as a liquid level; its value must lie between 0 and the tank's full point.
        /// </summary>
        LevelPoint
    }
}
