using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.View.Trend
{
    /// <summary>
    ///     TreandChartSettingsクラスのメンバを宣言する
    /// </summary>
    public class TreandChartSettings
    {
        #region Public Property

        /// <summary>
        ///     最大X軸の座標を取得します。
        /// </summary>
        /// <value> X軸の座標 </value>
        public double XMaxValue
        {
            // Fixed at 10000000; there is no setter, so the limit only changes here.
            get { return xMaxValue; }
        }

        /// <summary>
        ///     最大Y軸の座標を取得します。
        /// </summary>
        /// <value> Y軸の座標 </value>        
        public double YMaxValue
        {
            // Fixed at 10000000, like XMaxValue.
            get { return yMaxValue; }
        }

        /// <summary>
        ///     X軸の最小間隔を取得します。
        /// </summary>
        /// <value> X軸の長さ </value>        
        public double GetXMinIntervalValue(TimeUnits timeUnit)
        {
            // Returns the smallest X step for the unit. Day gives 1/60/24 = 1/1440 (about
            // 0.000694), Hour gives 1/60 (about 0.0167), and any other unit keeps 1.
            double xMinIntervalValue = 1;
            switch (timeUnit)
            {
                case TimeUnits.Day:
                    xMinIntervalValue = xMinIntervalValue / 60 / 24;
                    break;
                case TimeUnits.Hour:
                    xMinIntervalValue = xMinIntervalValue / 60;
                    break;
            }
            return xMinIntervalValue;
        }

        /// <summary>
        ///     Y軸の最小間隔を取得します。
        /// </summary>
        /// <value> Y軸の間隔 </value>        
        public double YMinIntervalValue
        {
            // Fixed at 0.5. Unlike the X step, it does not depend on a time unit.
            get { return yMinIntervalValue; }
        }

        /// <summary>
        ///     X軸の最小長さを取得します。
        /// </summary>
        /// <value> X軸の長さ </value>        
        public double XMinPixels
        {
            // Fixed at 2.
            get { return xMinPixels; }
        }

        /// <summary>
        ///     Y軸の最小長さを取得します。
        /// </summary>
        /// <value> Y軸の長さ </value>        
        public double YMinPixels
        {
            get { return yMinPixels; }
        }

        /// <summary>
        ///     UserViewOperationModeの操作モードを取得またセットします
        /// </summary>
        /// <value> UserViewOperationMode  </value>        
        public UserViewOperationMode ViewActionMode
        {
            // Starts as ZoomSelection.
            get { return viewActionMode; }
            set { viewActionMode = value; }
        }

        /// <summary>
        /// Gets or sets whether zoom selection is on. Starts as Enabled.
        /// </summary>
        public ZoomSelectionStates ZoomSelectionState
        {
            get { return zoomSelectionState; }
            set { zoomSelectionState = value; }
        }

        /// <summary>
        ///     軸の方向を取得またセットします
        /// </summary>
        /// <value> ScaleDirections  </value>        
        public ScaleDirections ViewScaleDirections
        {
            // A flags value that starts as X | Y, so both axes are covered until it is changed.
            get { return viewScaleDirections; }
            set { viewScaleDirections = value; }
        }

        #endregion

        #region private

        /// <summary>
        ///     X軸値の最大を表す変数
        /// </summary>
        /// <remarks>
        ///  最大値 設定がある場合の設定値
        /// </remarks>
        private double xMaxValue = 10000000;

        /// <summary>
        ///     Y軸値の最大を表す変数
        /// </summary>
        /// <remarks>
        ///  最大値 設定がある場合の設定値
        /// </remarks>
        private double yMaxValue = 10000000;

        /// <summary>
        ///     Y軸値の最小幅を表す変数
        /// </summary>
        private double yMinIntervalValue = 0.5;

        /// <summary>
        /// X軸値の最小長さを表す変数
        /// </summary>
        /// <remarks>
        /// X軸値の最小長さを表す変数
        /// </remarks>
        private double xMinPixels = 2;

        /// <summary>
        /// Y軸値の最小長さを表す変数
        /// </summary>
        /// <remarks>
        /// Y軸値の最小長さを表す変数
        /// </remarks>
        private double yMinPixels = 2;

        /// <summary>
        ///     UserViewOperationModeを表す変数
        /// </summary>
        /// <remarks>
        /// 操作操作モードを定義する変数
        /// </remarks>
        private UserViewOperationMode viewActionMode = UserViewOperationMode.ZoomSelection;

        /// <summary>
        ///     選択モードを表す変数
        /// </summary>
        /// <remarks>
        /// 選択モードのステータスを定義する変数
        /// </remarks>
        private ZoomSelectionStates zoomSelectionState = ZoomSelectionStates.Enabled;

        /// <summary>
        ///     方向を表す変数
        /// </summary>
        /// <remarks>
        /// 軸の方向
        /// </remarks>
        private ScaleDirections viewScaleDirections = ScaleDirections.X | ScaleDirections.Y;
        #endregion
    }
}
