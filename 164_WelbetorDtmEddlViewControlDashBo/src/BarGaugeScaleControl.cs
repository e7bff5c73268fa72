/*
 * Draws a vertical bar-gauge scale and a limit-line marker for a WPF dashboard.
 * BarGaugeScaleControl turns its MinValue, MaxValue and tick settings into scale limits through
 * WilkinsonExtended. It then fills two template grids with tick rectangles and value labels
 * stacked upward from the bottom, and raises GaugeScaleChanged. Its Scale property passes those
 * limits and its Height to a BarGaugeScale. BarLimitLinePointerControl subscribes to ScaleChanged
 * on its assigned scale and animates the Height of its PART_Pointer grid toward a value computed
 * from CurrentValue, routing each refresh through a RefreshWorker and the dispatcher. Drawing
 * needs the templates applied first; property changes that come earlier only update the computed
 * range.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Welbetor.Dtm.EddlViewControl.DashBoard
{
    /// <summary>
    /// ゲージ領域を表示するコントロールクラスです。
    /// </summary>
    [TemplatePart(Name = "PART_Scale", Type = typeof(Grid))]
    [TemplatePart(Name = "PART_Scale_Label", Type = typeof(Grid))]
    public class BarGaugeScaleControl : Control
    {
        /// <summary>
        /// MinValue 依存性プロパティ
        /// </summary>
        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register(
            "MinValue",
            typeof(double),
            typeof(BarGaugeScaleControl),
            new PropertyMetadata(0.0, OnRangeValuePropertyChanged, OnMinValueCoerceValueCallback));

        /// <summary>
        /// MaxValue 依存性プロパティ
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register(
            "MaxValue",
            typeof(double),
            typeof(BarGaugeScaleControl),
            new PropertyMetadata(100.0, OnRangeValuePropertyChanged, OnMaxValueCoerceValueCallback));

        /// <summary>
        /// ゲージ目盛区間数 依存性プロパティ
        /// </summary>
        public static readonly DependencyProperty MajorDivisionCountProperty = DependencyProperty.Register(
            "MajorDivisionCount",
            typeof(int),
            typeof(BarGaugeScaleControl),
            new PropertyMetadata(5, OnRangeValuePropertyChanged));

        /// <summary>
        /// ゲージ補目盛区間数 依存性プロパティ
        /// </summary>
        public static readonly DependencyProperty MinorDivisionCountProperty = DependencyProperty.Register(
            "MinorDivisionCount",
            typeof(int),
            typeof(BarGaugeScaleControl),
            new PropertyMetadata(5, OnRangeValuePropertyChanged));

        /// <summary>
        /// ゲージ目盛サイズ 依存性プロパティ
        /// </summary>
        public static readonly DependencyProperty MajorScaleSizeProperty = DependencyProperty.Register(
            "MajorScaleSize",
            typeof(Size),
            typeof(BarGaugeScaleControl),
            new PropertyMetadata(new Size(10.0, 2.0), OnRangeValuePropertyChanged));

        /// <summary>
        /// ゲージ補目盛サイズ 依存性プロパティ
        /// </summary>
        public static readonly DependencyProperty MinorScaleSizeProperty = DependencyProperty.Register(
            "MinorScaleSize",
            typeof(Size),
            typeof(BarGaugeScaleControl),
            new PropertyMetadata(new Size(5.0, 1.0), OnRangeValuePropertyChanged));

        /// <summary>
        /// ゲージ目盛色　依存性プロパティ
        /// </summary>
        public static readonly DependencyProperty MajorScaleColorProperty = DependencyProperty.Register(
            "MajorScaleColor",
            typeof(Brush),
            typeof(BarGaugeScaleControl),
            new PropertyMetadata(Brushes.Black, OnRangeValuePropertyChanged));

        /// <summary>
        /// ゲージ補目盛色　依存性プロパティ
        /// </summary>
        public static readonly DependencyProperty MinorScaleColorProperty = DependencyProperty.Register(
            "MinorScaleColor",
            typeof(Brush),
            typeof(BarGaugeScaleControl),
            new PropertyMetadata(Brushes.Gray, OnRangeValuePropertyChanged));

        /// <summary>
        /// ゲージ目盛数値色　依存性プロパティ
        /// </summary>
        public static readonly DependencyProperty ScaleTextColorProperty = DependencyProperty.Register(
            "ScaleTextColor",
            typeof(Brush),
            typeof(BarGaugeScaleControl),
            new PropertyMetadata(Brushes.Black, OnRangeValuePropertyChanged));

        /// <summary>
        /// ゲージ目盛数値文字サイズ　依存性プロパティ
        /// </summary>
        public static readonly DependencyProperty ScaleFontSizeProperty = DependencyProperty.Register(
            "ScaleFontSize",
            typeof(double),
            typeof(BarGaugeScaleControl),
            new PropertyMetadata(SystemFonts.MessageFontSize, OnRangeValuePropertyChanged));

        /// <summary>
        /// ゲージ目盛数値文字フォント　依存性プロパティ
        /// </summary>
        public static readonly DependencyProperty ScaleFontFamilyProperty = DependencyProperty.Register(
            "ScaleFontFamily",
            typeof(FontFamily),
            typeof(BarGaugeScaleControl),
            new PropertyMetadata(SystemFonts.MessageFontFamily, OnRangeValuePropertyChanged));

        #region static methods

        /// <summary>
        /// クラスの静的コンストラクタです。
        /// </summary>
        static BarGaugeScaleControl()
        {
            // Makes WPF look up the default style keyed by this type, which is where the
            // PART_Scale and PART_Scale_Label grids that DrawScale fills must come from.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BarGaugeScaleControl),
                new FrameworkPropertyMetadata(typeof(BarGaugeScaleControl)));
        }

        #endregion

        #region Overrides of FrameworkElement

        /// <summary>
        /// Style またはテンプレートが適用され直されたときに、メソッドを呼び出します。
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // A template without these parts leaves the fields null; DrawScale then returns early
            // and nothing is drawn, with no error raised.
            this.scalePart = this.GetTemplateChild("PART_Scale") as Grid;
            this.scaleLabelPart = this.GetTemplateChild("PART_Scale_Label") as Grid;

            // OptimizeScaleRange runs only from the change callback, so before any property has
            // changed this draws with the field defaults 0, 100 and 5 divisions.
            DrawScale();
        }

        #endregion

        #region properties

        /// <summary>
        /// ゲージ レンジ値小を取得または設定します。
        /// </summary>
        public double MinValue
        {
            get
            {
                return (double)GetValue(MinValueProperty);
            }

            set
            {
                // The value passes OnMinValueCoerceValueCallback first, so NaN or infinity is
                // stored as 0 before the change callback redraws.
                SetValue(MinValueProperty, value);
            }
        }

        /// <summary>
        /// ゲージ レンジ値大を取得または設定します。（依存プロパティ）
        /// </summary>
        public double MaxValue
        {
            get
            {
                return (double)GetValue(MaxValueProperty);
            }

            set
            {
                // Coercion turns NaN or infinity into 100 before the change callback sees it.
                SetValue(MaxValueProperty, value);
            }
        }

        /// <summary>
        /// MinValue 依存性プロパティの CoerceValueCallback デリゲートメソッドです。
        /// </summary>
        /// <param name="d">プロパティは、変更された依存性オブジェクトを表示します。</param>
        /// <param name="baseValue">ValueChanged ハンドラーの実行後に、効果的な値になります。</param>
        /// <returns>強制変換された効果的な値を返します。</returns>
        private static object OnMinValueCoerceValueCallback(
            DependencyObject d, object baseValue)
        {
            // 0 is the fallback for MinValue, the same as its registered default.
            return OnRangeValueCoerceValueCallback(d, baseValue, 0);
        }

        /// <summary>
        /// MaxValue 依存性プロパティの CoerceValueCallback デリゲートメソッドです。
        /// </summary>
        /// <param name="d">プロパティは、変更された依存性オブジェクトを表示します。</param>
        /// <param name="baseValue">ValueChanged ハンドラーの実行後に、効果的な値になります。</param>
        /// <returns>強制変換された効果的な値を返します。</returns>
        private static object OnMaxValueCoerceValueCallback(
            DependencyObject d, object baseValue)
        {
            // 100.0 is the fallback for MaxValue, the same as its registered default.
            return OnRangeValueCoerceValueCallback(d, baseValue, 100.0);
        }

        /// <summary>
        /// Range 値変更の場合、CoerceValueCallback デリゲートメソッドです。
        /// </summary>
        /// <param name="d">プロパティは、変更された依存性オブジェクトを表示します。</param>
        /// <param name="baseValue">ValueChanged ハンドラーの実行後に、効果的な値になります。</param>
        /// <param name="defaultValue">base 値は無限、NaN のばあいのデフォルト値です。</param>
        /// <returns>強制変換された効果的な値を返します。</returns>
        private static object OnRangeValueCoerceValueCallback(
            DependencyObject d, object baseValue, double defaultValue)
        {
            // A boxed value that is not a double also falls through to the fallback. Coercion
            // never compares MinValue with MaxValue; a reversed pair is kept as set and put in
            // order later by OptimizeScaleRange.
            if (baseValue is double)
            {
                double tmpValue = (double)baseValue;
                if (!(double.IsNaN(tmpValue) || double.IsInfinity(tmpValue)))
                {
                    return baseValue;
                }
            }

            // Example: MaxValue set to double.PositiveInfinity is stored as 100.0.
            return defaultValue;
        }

        /// <summary>
        /// ゲージ目盛区間数を取得または設定します。
        /// </summary>
        public int MajorDivisionCount
        {
            get
            {
                return (int)GetValue(MajorDivisionCountProperty);
            }

            set
            {
                // This is the requested count handed to the scale search; the count actually drawn
                // is ActualMajorDivisionCount, which can differ.
                SetValue(MajorDivisionCountProperty, value);
            }
        }

        /// <summary>
        /// ゲージ目盛区間数（Wilkinson's Extended Algorithm実現後）を取得または設定します。
        /// </summary>
        public int ActualMajorDivisionCount
        {
            get
            {
                // Not a dependency property: writing it raises no callback and causes no redraw.
                // OptimizeScaleRange sets it and DrawScale divides by it.
                return this.actualMajorDivisionCount;
            }

            set
            {
                this.actualMajorDivisionCount = value;
            }
        }

        /// <summary>
        /// ゲージ補目盛区間数を取得または設定します。
        /// </summary>
        public int MinorDivisionCount
        {
            get
            {
                return (int)GetValue(MinorDivisionCountProperty);
            }

            set
            {
                // Splits each major interval in DrawMinorDegree; a value of 5 gives four minor
                // ticks between two major ticks.
                SetValue(MinorDivisionCountProperty, value);
            }
        }

        /// <summary>
        /// ゲージ目盛サイズを取得または設定します。
        /// </summary>
        public Size MajorScaleSize
        {
            get
            {
                return (Size)GetValue(MajorScaleSizeProperty);
            }

            set
            {
                // Width becomes the tick length and Height its thickness on the Rectangle built in
                // DrawMajorDegree.
                SetValue(MajorScaleSizeProperty, value);
            }
        }

        /// <summary>
        /// ゲージ補目盛サイズを取得または設定します。
        /// </summary>
        public Size MinorScaleSize
        {
            get
            {
                return (Size)GetValue(MinorScaleSizeProperty);
            }

            set
            {
                // Used the same way for every minor tick rectangle in DrawMinorDegree.
                SetValue(MinorScaleSizeProperty, value);
            }
        }

        /// <summary>
        /// ゲージ目盛色を取得または設定します。
        /// </summary>
        public Brush MajorScaleColor
        {
            get
            {
                return (Brush)GetValue(MajorScaleColorProperty);
            }

            set
            {
                // Colour and font properties share OnRangeValuePropertyChanged, so changing any of
                // them also reruns the range search and rebuilds every tick.
                SetValue(MajorScaleColorProperty, value);
            }
        }

        /// <summary>
        /// ゲージ補目盛色を取得または設定します。
        /// </summary>
        public Brush MinorScaleColor
        {
            get
            {
                return (Brush)GetValue(MinorScaleColorProperty);
            }

            set
            {
                SetValue(MinorScaleColorProperty, value);
            }
        }

        /// <summary>
        /// ゲージ目盛数値色を取得または設定します。
        /// </summary>
        public Brush ScaleTextColor
        {
            get
            {
                return (Brush)GetValue(ScaleTextColorProperty);
            }

            set
            {
                SetValue(ScaleTextColorProperty, value);
            }
        }

        /// <summary>
        /// ゲージ目盛数値文字サイズ　を取得または設定します。
        /// </summary>
        public double ScaleFontSize
        {
            get
            {
                return (double)GetValue(ScaleFontSizeProperty);
            }

            set
            {
                SetValue(ScaleFontSizeProperty, value);
            }
        }

        /// <summary>
        /// ゲージ目盛数値文字フォント を取得または設定します。
        /// </summary>
        public FontFamily ScaleFontFamily
        {
            get
            {
                return (FontFamily)GetValue(ScaleFontFamilyProperty);
            }

            set
            {
                SetValue(ScaleFontFamilyProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// Range 値変更後、処理を実行します。
        /// </summary>
        private void OptimizeScaleRange()
        {
            // Puts the pair in ascending order, so MinValue 80 with MaxValue 20 is treated as the
            // range 20 to 80.
            double minValue = MinValue < MaxValue ? MinValue : MaxValue;
            double maxValue = MaxValue > MinValue ? MaxValue : MinValue;
            // Only a pair that is equal, or nearly so, counts as empty. It is widened by 100, so
            // 50 and 50 become 50 to 150 and the scale never has zero width.
            if (Math.Abs(minValue - maxValue) < double.Epsilon)
            {
                maxValue = minValue + 100;
            }

            WilkinsonExtended wExtend = new WilkinsonExtended();
            double scaleMinValue, scaleMaxValue, scaleStep;

            // The three out values are used only when the call returns true; otherwise the else
            // branch keeps the ordered raw range.
            if (wExtend.Easy_wilk_ext(
                minValue, maxValue, MajorDivisionCount,
                -1, out scaleMinValue, out scaleMaxValue, out scaleStep))
            {
                this.ScaleMinValue = scaleMinValue;
                this.ScaleMaxValue = scaleMaxValue;
                // The tick count comes from the tidy limits and step, not from MajorDivisionCount;
                // limits 0 and 120 with step 20 give 6 divisions. The quotient is rounded to the
                // nearest whole number before the cast.
                this.ActualMajorDivisionCount = (int)Math.Round((scaleMaxValue - scaleMinValue) / scaleStep);
            }
            else
            {
                // On failure the scale uses the requested range and division count.
                this.ScaleMinValue = minValue;
                this.ScaleMaxValue = maxValue;
                this.ActualMajorDivisionCount = this.MajorDivisionCount;
            }
        }

        /// <summary>
        /// ゲージ目盛を描画します。
        /// </summary>
        private void DrawScale()
        {
            // Property changes that arrive before OnApplyTemplate stop here, after
            // OptimizeScaleRange has already stored the new range.
            if (this.scalePart == null || this.scaleLabelPart == null)
            {
                return;
            }

            // 初期化
            this.scaleLabelPart.Children.Clear();
            // Each redraw rebuilds all ticks and labels from scratch, so children from earlier
            // draws never pile up.
            this.scalePart.Children.Clear();

            // 主目盛を描画
            double range = this.ScaleMaxValue - this.ScaleMinValue;
            // This reads the explicit Height, not ActualHeight. If Height is unset it is NaN,
            // every comparison below is false, and no tick or label is drawn.
            double height = this.Height;

            // 主目盛と主目盛の距離（像の長さ）
            double majorTickValue = range / ActualMajorDivisionCount;
            // 主目盛と主目盛の距離（実際の長さ）
            double majorTickHeight = height / ActualMajorDivisionCount;
            // 現在値
            double currentValue = this.ScaleMinValue;
            // 現在位置
            double currentHeight = 0;

            // 主目盛を描画
            for (int i = 0; (currentHeight = (majorTickHeight * i)) < height; i++)
            {
                // Major目盛
                DrawMajorDegree(currentValue, currentHeight);

                // Minor目盛
                DrawMinorDegree(majorTickHeight, currentHeight);

                // 次の主目盛
                currentValue = currentValue + majorTickValue;
            }

            // The loop stops at the first position not below height, so a tick landing exactly on
            // the top edge is drawn here, without minor ticks. Example: Height 200, range 0 to 100
            // and 5 divisions give steps of 40 px and 20. The loop draws 0, 20, 40, 60 and 80 at 0
            // to 160 px and ends with currentHeight 200, and this adds the label 100 at the top.
            if (currentHeight <= height)
            {
                // Major目盛
                DrawMajorDegree(currentValue, currentHeight);
            }
        }

        /// <summary>
        /// ゲージランプ用の主目盛を描画します。
        /// </summary>
        /// <param name="value">主目盛数値</param>
        /// <param name="height">主目盛高さ</param>
        private void DrawMajorDegree(double value, double height)
        {
            // Ticks are bottom-aligned in the grid and lifted by a negative Y translation, so
            // height counts upward from the bottom edge; X 5.0 shifts each tick 5 px right.
            Rectangle pointer = new Rectangle();
            pointer.Height = this.MajorScaleSize.Height;
            pointer.Width = this.MajorScaleSize.Width;
            pointer.Fill = this.MajorScaleColor;
            pointer.HorizontalAlignment = HorizontalAlignment.Right;
            pointer.VerticalAlignment = VerticalAlignment.Bottom;
            pointer.RenderTransformOrigin = new Point(0.5, 0.5);
            pointer.RenderTransform = new TranslateTransform() { X = 5.0, Y = -height };
            pointer.SnapsToDevicePixels = true;//綺麗に描画されるように設定

            TextBlock degreeLabel = new TextBlock();
            // Default ToString formatting is used, so the label shows the double built by repeated
            // additions in DrawScale with no rounding applied here.
            degreeLabel.Text = value.ToString();
            degreeLabel.Foreground = this.ScaleTextColor;
            degreeLabel.FontFamily = this.ScaleFontFamily;
            degreeLabel.FontSize = this.ScaleFontSize;
            degreeLabel.HorizontalAlignment = HorizontalAlignment.Right;
            degreeLabel.VerticalAlignment = VerticalAlignment.Bottom;
            degreeLabel.RenderTransformOrigin = new Point(0.5, 0.5);
            // Adding half the font size lowers the label by that amount relative to its tick, and
            // X -2.0 moves it 2 px left.
            degreeLabel.RenderTransform = new TranslateTransform() { X = -2.0, Y = -height + (this.ScaleFontSize / 2) };

            // Ticks and labels go to separate grids, so PART_Scale holds only rectangles and
            // PART_Scale_Label holds only text.
            this.scalePart.Children.Add(pointer);
            this.scaleLabelPart.Children.Add(degreeLabel);
        }

        /// <summary>
        /// ゲージランプ用の補目盛を描画します。
        /// </summary>
        /// <param name="majorTickHeight">主目盛と主目盛の距離（実際の長さ）</param>
        /// <param name="majorHeight">主目盛位置</param>
        private void DrawMinorDegree(double majorTickHeight, double majorHeight)
        {
            // 主目盛と補目盛の距離（実際の長さ）
            double minorTickHeight = majorTickHeight / this.MinorDivisionCount;

            // 次の主目盛位置
            double nextMajorTickHeight = majorHeight + majorTickHeight;
            // Clamps the last interval to the bar height, so minor ticks never go past the top
            // edge even when the next major position lies beyond it.
            if (nextMajorTickHeight > this.Height)
            {
                nextMajorTickHeight = this.Height;
            }

            // 補目盛
            for (double height = majorHeight + minorTickHeight; height < nextMajorTickHeight; height += minorTickHeight)
            {
                // The loop starts one minor step above the major tick and stops before the next
                // major position, so neither end gets a minor tick. A majorTickHeight of 40 with
                // MinorDivisionCount 5 gives ticks at 8, 16, 24 and 32 px above it. A count of 0
                // makes the step infinite and draws none.
                Rectangle pointerMinor = new Rectangle();
                pointerMinor.Height = this.MinorScaleSize.Height;
                pointerMinor.Width = this.MinorScaleSize.Width;
                pointerMinor.Fill = this.MinorScaleColor;
                pointerMinor.HorizontalAlignment = HorizontalAlignment.Right;
                pointerMinor.VerticalAlignment = VerticalAlignment.Bottom;
                pointerMinor.RenderTransformOrigin = new Point(0.5, 0.5);
                pointerMinor.RenderTransform = new TranslateTransform() { X = 5.0, Y = -height };
                pointerMinor.SnapsToDevicePixels = true;//綺麗に描画されるように設定

                this.scalePart.Children.Add(pointerMinor);
            }
        }

        /// <summary>
        /// MinValue、 MaxValue変更後、処理を実行します。
        /// </summary>
        /// <param name="d">変更された依存性オブジェクト。</param>
        /// <param name="e">このイベントに関するデータが格納されています。</param>
        private static void OnRangeValuePropertyChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // One change callback serves every property of the scale control, including colours
            // and fonts.
            BarGaugeScaleControl gaugeScaleCtrl = d as BarGaugeScaleControl;
            if (gaugeScaleCtrl != null)
            {
                try
                {
                    // Order matters. The range must be recomputed before DrawScale reads it, and
                    // GaugeScaleChanged listeners are told only after both steps, so a read of
                    // Scale then sees the new limits.
                    gaugeScaleCtrl.OptimizeScaleRange();

                    gaugeScaleCtrl.DrawScale();

                    gaugeScaleCtrl.OnScaleChanged();
                }
                catch (Exception e1)
                {
                    // An exception in any step skips the steps after it and is only written to the
                    // debug trace, so the control may keep its old drawing or a partly rebuilt
                    // one.
                    DebugTraceLog.WriteLine(
                        string.Format("bar gauge -> OnRangeValuePropertyChanged : error = {0}",
                        e1.Message), false);
                }
            }
        }

        /// <summary>
        /// Template grids found in OnApplyTemplate; they stay null until then, and DrawScale takes
        /// null as its signal to skip drawing.
        /// </summary>
        private Grid scalePart = null;
        private Grid scaleLabelPart = null;

        /// <summary>
        /// Starts at 5, so a draw before any range change uses five major divisions.
        /// </summary>
        private int actualMajorDivisionCount = 5;

        /// <summary>
        /// ゲージ目盛が変更された時のイベント
        /// </summary>
        public EventHandler<EventArgs> GaugeScaleChanged = null;

        /// <summary>
        /// ゲージ目盛が変更された後、処理を実行します。
        /// </summary>
        private void OnScaleChanged()
        {
            // GaugeScaleChanged is a public delegate field, not an event, so outside code can also
            // assign or invoke it. It is called synchronously with this control as sender.
            if (this.GaugeScaleChanged != null)
            {
                this.GaugeScaleChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// These are plain fields, not dependency properties: they change only through
        /// OptimizeScaleRange or direct assignment and raise no notification.
        /// </summary>
        private double scaleMinValue = 0;
        /// <summary>
        /// ゲージ目盛範囲最小値を取得または設定します。
        /// </summary>
        public double ScaleMinValue
        {
            get { return this.scaleMinValue; }
            set { this.scaleMinValue = value; }
        }

        private double scaleMaxValue = 100;
        /// <summary>
        /// ゲージ目盛範囲最大値を取得または設定します。
        /// </summary>
        public double ScaleMaxValue
        {
            get { return this.scaleMaxValue; }
            set { this.scaleMaxValue = value; }
        }

        private BarGaugeScale scale;
        /// <summary>
        /// Limit ゲージ用目盛を取得します。
        /// </summary>
        public BarGaugeScale Scale
        {
            get
            {
                // One BarGaugeScale is created on first read and reused afterwards.
                if (scale == null)
                {
                    scale = new BarGaugeScale();
                }

                // Each read copies the current limits and Height into the shared instance, so that
                // instance is updated only when this getter runs.
                scale.MinValue = this.ScaleMinValue;
                scale.MaxValue = this.ScaleMaxValue;
                scale.BarHeight = this.Height;
                return scale;
            }
        }
    }

    /// <summary>
    /// バーゲージの高リミット/低リミットを表すＧＵＩオブジェクトの実装クラスです。
    /// </summary>
    public class BarLimitLinePointer : BarGaugePointer
    {
        /// <summary>
        /// リミットラインタイプ 依存性プロパティ
        /// </summary>
        public static readonly DependencyProperty LimitLineTypeProperty = DependencyProperty.Register(
            "LimitLineType",
            typeof(LimitLineTypes),
            typeof(BarLimitLinePointer),
            new PropertyMetadata(LimitLineTypes.Unknown));

        /// <summary>
        /// リミットラインタイプ を取得または設定します。
        /// </summary>
        public LimitLineTypes LimitLineType
        {
            get
            {
                return (LimitLineTypes)GetValue(LimitLineTypeProperty);
            }

            set
            {
                // NotifyPropertyChanged runs only through this wrapper; a binding or a direct
                // SetValue call changes the value without it.
                SetValue(LimitLineTypeProperty, value);
                NotifyPropertyChanged("LimitLineType");
            }
        }
    }

    /// <summary>
    /// ゲージ領域を表示するコントロールクラスです。
    /// </summary>
    [TemplatePart(Name = "PART_Pointer", Type = typeof(Grid))]
    public class BarLimitLinePointerControl : Control
    {
        /// <summary>
        /// バーゲージの背景色
        /// </summary>
        private static readonly Brush defaultBarColor;

        /// <summary>
        /// CurrentValue 依存性プロパティ
        /// </summary>
        public static readonly DependencyProperty CurrentValueProperty = DependencyProperty.Register(
            "CurrentValue",
            typeof(double),
            typeof(BarLimitLinePointerControl),
            new PropertyMetadata(0.0, OnPropertyChanged));

        /// <summary>
        /// Scale 依存性プロパティ
        /// </summary>
        public static readonly DependencyProperty ScaleProperty = DependencyProperty.Register(
            "Scale",
            typeof(BarGaugeScale),
            typeof(BarLimitLinePointerControl),
            new PropertyMetadata(null, OnScalePropertyChanged));

        /// <summary>
        /// ポインタ色 依存性プロパティ
        /// </summary>
        public static readonly DependencyProperty PointerFillColorProperty = DependencyProperty.Register(
            "PointerFillColor",
            typeof(Brush),
            typeof(BarLimitLinePointerControl),
            new PropertyMetadata(Brushes.Red, OnPropertyChanged));

        /// <summary>
        /// ポインタ枠線色 依存性プロパティ
        /// </summary>
        public static readonly DependencyProperty PointerStrokeColorProperty = DependencyProperty.Register(
            "PointerStrokeColor",
            typeof(Brush),
            typeof(BarLimitLinePointerControl),
            new PropertyMetadata(Brushes.Red, OnPropertyChanged));

        /// <summary>
        /// ポインタ枠幅 依存性プロパティ
        /// </summary>
        public static readonly DependencyProperty PointerStrokeThicknessProperty = DependencyProperty.Register(
            "PointerStrokeThickness",
            typeof(double),
            typeof(BarLimitLinePointerControl),
            new PropertyMetadata(1.0, OnPropertyChanged));

        /// <summary>
        /// リミットラインタイプ 依存性プロパティ
        /// </summary>
        public static readonly DependencyProperty LimitLineTypeProperty = DependencyProperty.Register(
            "LimitLineType",
            typeof(LimitLineTypes),
            typeof(BarLimitLinePointerControl),
            new PropertyMetadata(LimitLineTypes.Unknown));

        /// <summary>
        /// クラスの静的コンストラクタです。
        /// </summary>
        static BarLimitLinePointerControl()
        {
            // Builds a gradient across the width: red at the left edge, a white highlight at 30%
            // and dark grey at the right edge. It is created once, in the static constructor, and
            // shared by all instances.
            GradientStopCollection grads = new GradientStopCollection();
            grads.Add(new GradientStop(Colors.Red, 0));
            grads.Add(new GradientStop(Colors.White, 0.3));
            grads.Add(new GradientStop(Colors.Red, 0.5));
            grads.Add(new GradientStop(Colors.Red, 0.8));
            grads.Add(new GradientStop(Colors.DarkGray, 1));
            defaultBarColor = new LinearGradientBrush(grads, new Point(0, 0.5), new Point(1, 0.5));

            // Makes WPF look up the default style keyed by this type, which is where PART_Pointer
            // must come from.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BarLimitLinePointerControl),
                new FrameworkPropertyMetadata(typeof(BarLimitLinePointerControl)));
        }

        /// <summary>
        /// Style またはテンプレートが適用され直されたときに、メソッドを呼び出します。
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Without PART_Pointer, valueBarPart stays null and AnimateBar returns without
            // animating.
            this.valueBarPart = this.GetTemplateChild("PART_Pointer") as Grid;

            // Initialize acts only once per control, so applying a template again later does not
            // reset the bar.
            Initialize();
        }

        /// <summary>
        /// ゲージ 現在リミット値を取得または設定します。（依存プロパティ）
        /// </summary>
        public double CurrentValue
        {
            get
            {
                return (double)GetValue(CurrentValueProperty);
            }

            set
            {
                // Each change reaches Refresh through OnPropertyChanged; unlike the scale's range
                // properties, no coercion is registered here.
                SetValue(CurrentValueProperty, value);
            }
        }

        /// <summary>
        /// ゲージ 目盛を取得または設定します。（依存プロパティ）
        /// </summary>
        public BarGaugeScale Scale
        {
            get
            {
                return (BarGaugeScale)GetValue(ScaleProperty);
            }

            set
            {
                // Setting this swaps ScaleChanged subscriptions in OnScalePropertyChanged but does
                // not call Refresh itself; the bar moves on the next scale change or property
                // change.
                SetValue(ScaleProperty, value);
            }
        }

        /// <summary>
        /// ポインタの色を取得または設定します。（依存プロパティ）
        /// </summary>
        public Brush PointerFillColor
        {
            get
            {
                return (Brush)GetValue(PointerFillColorProperty);
            }

            set
            {
                SetValue(PointerFillColorProperty, value);
            }
        }

        /// <summary>
        /// ポインタの枠線色を取得または設定します。（依存プロパティ）
        /// </summary>
        public Brush PointerStrokeColor
        {
            get
            {
                return (Brush)GetValue(PointerStrokeColorProperty);
            }

            set
            {
                SetValue(PointerStrokeColorProperty, value);
            }
        }

        /// <summary>
        /// ポインタの枠幅を取得または設定します。（依存プロパティ）
        /// </summary>
        public double PointerStrokeThickness
        {
            get
            {
                return (double)GetValue(PointerStrokeThicknessProperty);
            }

            set
            {
                SetValue(PointerStrokeThicknessProperty, value);
            }
        }

        /// <summary>
        /// リミットラインタイプ を取得または設定します。（依存プロパティ）
        /// </summary>
        public LimitLineTypes LimitLineType
        {
            get
            {
                return (LimitLineTypes)GetValue(LimitLineTypeProperty);
            }

            set
            {
                // No change callback is registered for this property, so setting it neither
                // refreshes nor redraws the bar.
                SetValue(LimitLineTypeProperty, value);
            }
        }

        // CurrentValue, PointerFillColor, PointerStrokeColor,  PointerStrokeThickness変更後、処理を実行します。
        // <param name="d">変更された依存性オブジェクト。</param>
        // <param name="e">このイベントに関するデータが格納されています。</param>
        private static void OnPropertyChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BarLimitLinePointerControl valueBarCtrl = d as BarLimitLinePointerControl;

            if (valueBarCtrl != null)
            {
                valueBarCtrl.Refresh();
            }
        }

        // Scale変更後、処理を実行します。
        // <param name="d">変更された依存性オブジェクト。</param>
        // <param name="e">このイベントに関するデータが格納されています。</param>
        private static void OnScalePropertyChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BarLimitLinePointerControl valueBarCtrl = d as BarLimitLinePointerControl;

            if (valueBarCtrl != null)
            {
                // Detaching from the old scale first means a replaced scale no longer refreshes
                // this control. While subscribed, the scale's event holds a reference to this
                // control. Both checks test for GaugeScale, so a value that is not one gets no
                // subscription.
                if (e.OldValue is GaugeScale)
                {
                    (e.OldValue as GaugeScale).ScaleChanged -= valueBarCtrl.OnScaledChanged;
                }

                if (e.NewValue is GaugeScale)
                {
                    (e.NewValue as GaugeScale).ScaleChanged += valueBarCtrl.OnScaledChanged;
                }
            }
        }

        /// <summary>
        /// ゲージ目盛変更時に処理を実行します。
        /// </summary>
        /// <param name="sender">イベントをリクエストするオブジェクト(BarGaugeScale)。</param>
        /// <param name="e">このイベントに関するデータが格納されています。</param>
        private void OnScaledChanged(
            object sender, EventArgs e)
        {
            // Takes the same Refresh path as a property change, so a scale change re-animates the
            // bar using the current Scale.
            this.Refresh();
        }

        /// <summary>
        /// 値バー 現在値を更新します。
        /// </summary>
        private void OnRefreshCurrentValue()
        {
            // Dispatcher.Invoke runs the body synchronously on the control's dispatcher thread,
            // whatever thread called this method. The storyboard and the Height it animates are
            // touched only there, and the caller waits until the body finishes.
            this.Dispatcher.Invoke(
                new Action(() =>
                {
                    try
                    {
                        // Without a scale nothing moves. Exceptions from CalculateAngle or from
                        // starting the animation are dropped by the empty catch.
                        if (Scale != null)
                        {
                            // The start is the last recorded target and the end is CalculateAngle
                            // plus baseHeight, so each move animates from where the previous one
                            // was aimed.
                            AnimateBar(this.currentPointAngle, Scale.CalculateAngle(CurrentValue) + this.baseHeight);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }));
        }

        //リフレッシュワーカー
        private RefreshWorker refreshWorker = null;

        /// <summary>
        /// 値バー　更新。
        /// </summary>
        public void Refresh()
        {
            // リフレッシュワーカーなかったら、新たに作る
            if (refreshWorker == null)
            {
                // Created on the first Refresh and reused after that, wrapping
                // OnRefreshCurrentValue as the action it runs.
                refreshWorker = new RefreshWorker(new Action(OnRefreshCurrentValue));
            }

            // リフレッシュワーカー　実行処理
            if (refreshWorker != null)
            {
                // After creation this check always passes, and the refresh request is handed to
                // the worker.
                refreshWorker.Refresh();
            }
        }

        /// <summary>
        /// Added to every animation target, so a CalculateAngle result of 0 gives a Height of 16.
        /// </summary>
        private readonly double baseHeight = 16;//Pointerの高さ
        private bool isInitialized = false;
        /// <summary>
        /// Holds the last animation target. Despite its name it is used as a Height value, and it
        /// starts at 0.
        /// </summary>
        private double currentPointAngle = 0;//現在の回転角度

        /// <summary>
        /// 値バー初期化。
        /// </summary>
        public void Initialize()
        {
            // The flag is set before the try, so a later call does not retry a first animation
            // that failed.
            if (!isInitialized)
            {
                this.isInitialized = true;

                try
                {
                    if (Scale != null)
                    {
                        // Moves the bar from 0 to the position of the scale minimum. If there is
                        // no Scale when the template is applied, nothing is animated and the bar
                        // waits for a Refresh.
                        AnimateBar(this.currentPointAngle, Scale.CalculateAngle(Scale.MinValue) + this.baseHeight);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// 値バー 現在値設定、指定された現在値（範囲のある）の値を表示するため、画面操作に現在値設定。
        /// </summary>
        /// <param name="oldAngle">ポインタ前の角度</param>
        /// <param name="newAngle">ポインタ後の角度</param>
        private void AnimateBar(double oldAngle, double newAngle)
        {
            // Returns before currentPointAngle is touched, so without the template part the
            // recorded position stays as it was.
            if (valueBarPart == null)
            {
                return;
            }

            DoubleAnimation animationBar = new DoubleAnimation();

            animationBar.From = oldAngle;
            animationBar.To = newAngle;

            // Duration is 4 ms per unit of change: moving from 16 to 116 takes 400 ms, and an
            // unchanged value gives a zero duration.
            double animationBarDuration = Math.Abs(oldAngle - newAngle) * 4;
            animationBar.Duration = new Duration(TimeSpan.FromMilliseconds(animationBarDuration));

            // Create a storyboard to apply the animationBar.
            Storyboard sbBar = new Storyboard();
            sbBar.Children.Add(animationBar);
            Storyboard.SetTarget(animationBar, valueBarPart);
            // Both values are applied to the grid's Height, so oldAngle and newAngle carry heights
            // in device-independent pixels here.
            Storyboard.SetTargetProperty(animationBar, new PropertyPath("Height"));

            // The target is recorded only when it differs, so the next animation's From equals
            // this one's To.
            if (newAngle != oldAngle)
            {
                currentPointAngle = newAngle;//アニメーション可視化オブジェクトとの同期
                sbBar.Begin();
            }
            sbBar.Begin();
        }

        /// <summary>
        /// ゲージ領域を描画する値バー Pointer オブジェクト
        /// </summary>
        private Grid valueBarPart = null;
    }
}
