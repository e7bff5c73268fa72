/*
 * Draws the major and minor tick marks and labels of a bar gauge into two template grids. It also
 * exposes a HorizontalBarGaugeScale that maps values to lengths along the same span. Every
 * registered property change runs three steps in order. OptimizeScaleRange asks WilkinsonExtended
 * for rounded bounds and a step, and falls back to the raw range if that fails. DrawScale then
 * redraws, and GaugeScaleChanged is raised so listeners can read Scale again. OnApplyTemplate
 * draws immediately with the current ScaleMinValue, ScaleMaxValue and ActualMajorDivisionCount,
 * which hold the field defaults 0, 100 and 5 if no property has changed yet. The span drawn is the
 * control's Height, not its rendered size.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Welbetor.Dtm.EddlViewControl.DashBoard
{
    /// <summary>
    /// BarGauge の目盛
    /// </summary>
    [TemplatePart(Name = "PART_Scale", Type = typeof(Grid))]
    [TemplatePart(Name = "PART_Scale_Label", Type = typeof(Grid))]
    public class HorizontalBarGaugeScaleControl : Control
    {
        #region fields

        /// <summary>
        /// Holds the tick rectangles; this grid and the label grid must both be found, or DrawScale
        /// draws nothing.
        /// </summary>
        private Grid scalePart = null;
        private Grid scaleLabelPart = null;
        /// <summary>
        /// Starts equal to the MajorDivisionCount default, so a draw made before any optimization
        /// still divides the span into five.
        /// </summary>
        private int actualMajorDivisionCount = 5;

        #endregion

        #region constructor

        /// <summary>
        /// Overriding DefaultStyleKey makes WPF apply the theme style for this type, and that style
        /// has to supply both Grid parts.
        /// </summary>
        static HorizontalBarGaugeScaleControl()
        {
            //登録
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(HorizontalBarGaugeScaleControl),
                new FrameworkPropertyMetadata(typeof(HorizontalBarGaugeScaleControl)));
        }

        /// <summary>
        /// OnApplyTemplate
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A missing part, or one of another type, gives null here, and DrawScale then returns
            // without drawing.
            this.scalePart = this.GetTemplateChild("PART_Scale") as Grid;
            this.scaleLabelPart = this.GetTemplateChild("PART_Scale_Label") as Grid;

            //目盛を描画
            this.DrawScale();
        }

        #endregion

        #region properties

        #region MinValue

        /// <summary>
        /// Coerced before the change callback sees it, so NaN or infinity becomes 0 instead of
        /// reaching the range optimizer.
        /// </summary>
        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register(
            "MinValue",
            typeof(double),
            typeof(HorizontalBarGaugeScaleControl),
            new PropertyMetadata(0.0, OnRangeValuePropertyChanged, OnMinValueCoerceValueCallback));

        public double MinValue
        {
            get { return (double)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        #endregion

        #region MaxValue

        /// <summary>
        /// Works like MinValue, with 100 as the fallback; a MinValue above MaxValue is allowed and
        /// is reordered in OptimizeScaleRange.
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register(
            "MaxValue",
            typeof(double),
            typeof(HorizontalBarGaugeScaleControl),
            new PropertyMetadata(100.0, OnRangeValuePropertyChanged, OnMaxValueCoerceValueCallback));

        public double MaxValue
        {
            get { return (double)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        #endregion

        /// <summary>
        /// BarGauge.MinValue の ValidateValue
        /// </summary>
        private static object OnMinValueCoerceValueCallback(DependencyObject d, object baseValue)
        {
            return OnRangeValueCoerceValueCallback(d, baseValue, 0);
        }

        /// <summary>
        /// BarGauge.MaxValue の ValidateValue
        /// </summary>
        private static object OnMaxValueCoerceValueCallback(DependencyObject d, object baseValue)
        {
            return OnRangeValueCoerceValueCallback(d, baseValue, 100);
        }

        /// <summary>
        /// Returns the input unchanged when it is a finite double, and the given fallback
        /// otherwise; for example, double.PositiveInfinity set on MaxValue is stored as 100.
        /// </summary>
        private static object OnRangeValueCoerceValueCallback(DependencyObject d, object baseValue, double defaultValue)
        {
            if (baseValue is Double)
            {
                Double dValue = (Double)baseValue;
                if (!Double.IsNaN(dValue) && !Double.IsInfinity(dValue))
                {
                    return baseValue;
                }
            }
            return defaultValue;
        }

        #region MajorDivisionCount

        /// <summary>
        /// Only a target: the count actually drawn is ActualMajorDivisionCount, which the optimizer
        /// may set to a different value.
        /// </summary>
        public static readonly DependencyProperty MajorDivisionCountProperty =
            DependencyProperty.Register(
            "MajorDivisionCount",
            typeof(int),
            typeof(HorizontalBarGaugeScaleControl),
            new PropertyMetadata(5, OnRangeValuePropertyChanged));

        /// <summary>
        /// 主目盛り数
        /// </summary>
        public int MajorDivisionCount
        {
            get { return (int)GetValue(MajorDivisionCountProperty); }
            set { SetValue(MajorDivisionCountProperty, value); }
        }

        /// <summary>
        /// 主目盛数
        /// </summary>
        public int ActualMajorDivisionCount
        {
            // Written by OptimizeScaleRange; setting it directly does not redraw.
            get { return this.actualMajorDivisionCount; }
            set { this.actualMajorDivisionCount = value; }
        }

        #endregion

        #region MinorDivisionCount

        /// <summary>
        /// Number of equal steps between neighbouring major marks, so 5 gives four minor marks per
        /// gap; 0 gives none because the step becomes infinite.
        /// </summary>
        public static readonly DependencyProperty MinorDivisionCountProperty =
            DependencyProperty.Register(
            "MinorDivisionCount",
            typeof(int),
            typeof(HorizontalBarGaugeScaleControl),
            new PropertyMetadata(5, OnRangeValuePropertyChanged));

        /// <summary>
        /// 補助目盛り数
        /// </summary>
        public int MinorDivisionCount
        {
            get { return (int)GetValue(MinorDivisionCountProperty); }
            set { SetValue(MinorDivisionCountProperty, value); }
        }

        #endregion

        #region MajorScaleSize

        /// <summary>
        /// Width and Height go straight to each major tick Rectangle. Changing this, like every
        /// other property here, reruns the whole optimize, draw and notify cycle.
        /// </summary>
        public static readonly DependencyProperty MajorScaleSizeProperty =
            DependencyProperty.Register(
            "MajorScaleSize",
            typeof(Size),
            typeof(HorizontalBarGaugeScaleControl),
            new PropertyMetadata(new Size(10.0, 2.0), OnRangeValuePropertyChanged));

        /// <summary>
        /// 主目盛線のサイズ
        /// </summary>
        public Size MajorScaleSize
        {
            get { return (Size)GetValue(MajorScaleSizeProperty); }
            set { SetValue(MajorScaleSizeProperty, value); }
        }

        #endregion

        #region MinorScaleSize

        public static readonly DependencyProperty MinorScaleSizeProperty =
            DependencyProperty.Register(
            "MinorScaleSize",
            typeof(Size),
            typeof(HorizontalBarGaugeScaleControl),
            new PropertyMetadata(new Size(5.0, 1.0), OnRangeValuePropertyChanged));

        /// <summary>
        /// 補助目盛線のサイズ
        /// </summary>
        public Size MinorScaleSize
        {
            get { return (Size)GetValue(MinorScaleSizeProperty); }
            set { SetValue(MinorScaleSizeProperty, value); }
        }

        #endregion

        #region MajorScaleColor

        public static readonly DependencyProperty MajorScaleColorProperty =
            DependencyProperty.Register(
            "MajorScaleColor",
            typeof(Brush),
            typeof(HorizontalBarGaugeScaleControl),
            new PropertyMetadata(Brushes.Black, OnRangeValuePropertyChanged));

        /// <summary>
        /// 主目盛線の色
        /// </summary>
        public Brush MajorScaleColor
        {
            get { return (Brush)GetValue(MajorScaleColorProperty); }
            set { SetValue(MajorScaleColorProperty, value); }
        }

        #endregion

        #region MinorScaleColor

        public static readonly DependencyProperty MinorScaleColorProperty =
            DependencyProperty.Register(
            "MinorScaleColor",
            typeof(Brush),
            typeof(HorizontalBarGaugeScaleControl),
            new PropertyMetadata(Brushes.Gray, OnRangeValuePropertyChanged));

        /// <summary>
        /// 補助目盛線の色
        /// </summary>
        public Brush MinorScaleColor
        {
            get { return (Brush)GetValue(MinorScaleColorProperty); }
            set { SetValue(MinorScaleColorProperty, value); }
        }

        #endregion

        #region ScaleTextColor

        public static readonly DependencyProperty ScaleTextColorProperty =
            DependencyProperty.Register(
            "ScaleTextColor",
            typeof(Brush),
            typeof(HorizontalBarGaugeScaleControl),
            new PropertyMetadata(Brushes.Black, OnRangeValuePropertyChanged));

        /// <summary>
        /// 主目盛のラベルの色
        /// </summary>
        public Brush ScaleTextColor
        {
            get { return (Brush)GetValue(ScaleTextColorProperty); }
            set { SetValue(ScaleTextColorProperty, value); }
        }

        #endregion

        #region ScaleFontSize

        /// <summary>
        /// Also shifts each label by half of this value relative to its tick in DrawMajorDegree.
        /// </summary>
        public static readonly DependencyProperty ScaleFontSizeProperty =
            DependencyProperty.Register(
            "ScaleFontSize",
            typeof(double),
            typeof(HorizontalBarGaugeScaleControl),
            new PropertyMetadata(SystemFonts.MessageFontSize, OnRangeValuePropertyChanged));

        /// <summary>
        /// 主目盛ラベルのフォントサイズ
        /// </summary>
        public double ScaleFontSize
        {
            get { return (double)GetValue(ScaleFontSizeProperty); }
            set { SetValue(ScaleFontSizeProperty, value); }
        }

        #endregion

        #region ScaleFontFamily

        public static readonly DependencyProperty ScaleFontFamilyProperty =
            DependencyProperty.Register(
            "ScaleFontFamily",
            typeof(FontFamily),
            typeof(HorizontalBarGaugeScaleControl),
            new PropertyMetadata(SystemFonts.MessageFontFamily, OnRangeValuePropertyChanged));

        /// <summary>
        /// 主目盛りラベルのフォント
        /// </summary>
        public FontFamily ScaleFontFamily
        {
            get { return (FontFamily)GetValue(ScaleFontFamilyProperty); }
            set { SetValue(ScaleFontFamilyProperty, value); }
        }

        #endregion

        /// <summary>
        /// 目盛範囲の最適化
        /// </summary>
        private void OptimizeScaleRange()
        {
            // Ordering first lets a reversed range work: MinValue 100 with MaxValue 0 becomes 0 to
            // 100.
            double rawMinValue = (this.MinValue < this.MaxValue) ? this.MinValue : this.MaxValue;
            double rawMaxValue = (this.MaxValue > this.MinValue) ? this.MaxValue : this.MinValue;

            // A difference below Double.Epsilon means the bounds are equal, which would give an
            // empty range; 50 and 50 become 50 to 150.
            if (Math.Abs(rawMinValue - rawMaxValue) < Double.Epsilon)
            {
                rawMaxValue = rawMinValue + 100;
            }

            //最適な値を求める(EDDLの値は変えない)
            WilkinsonExtended wilkinsonExtended = new WilkinsonExtended();
            double actualMinValue;
            double actualMaxValue;
            double tickSize;
            // The out values are used only on success. The rounding below also absorbs floating
            // error: a range of 0.6 with step 0.2 divides to 2.9999999999999996 and still gives 3.
            if (wilkinsonExtended.Easy_wilk_ext(rawMinValue, rawMaxValue, this.MajorDivisionCount, -1, out actualMinValue, out actualMaxValue, out tickSize))
            {
                //最適化に成功
                this.ScaleMinValue = actualMinValue;
                // These bounds are what DrawScale labels and what Scale hands out.
                this.ScaleMaxValue = actualMaxValue;
                // The count is rounded to an int, so a range such as 0–100 with step 20 gives 5.
                this.ActualMajorDivisionCount = (int)Math.Round((actualMaxValue - actualMinValue) / tickSize);
            }
            else
            {
                //最適化できないので EDDl の値を使う
                this.ScaleMinValue = rawMinValue;
                this.ScaleMaxValue = rawMaxValue;
                // The fallback keeps the requested count, so a raw range of 0 to 10 with 5
                // divisions is labelled 0, 2, 4, 6, 8, 10.
                this.ActualMajorDivisionCount = this.MajorDivisionCount;
            }
        }

        /// <summary>
        /// 目盛の描画
        /// </summary>
        private void DrawScale()
        {
            // Property changes made before the template is applied reach this point and return.
            if (this.scalePart == null || this.scaleLabelPart == null)
            {
                return;
            }

            //内容の削除
            this.scaleLabelPart.Children.Clear();
            // Marks are rebuilt from scratch on each call, so repeated property changes never
            // stack them.
            this.scalePart.Children.Clear();

            //差分
            double subVoltage = this.scaleMaxValue - this.ScaleMinValue;
            //目盛の高さ。原点は左上にする。左下に変更する場合は this.ActualHeightを逆算。
            double height = this.Height;
            //主目盛りの差分を求める
            double majorVoltage = subVoltage / this.ActualMajorDivisionCount;
            //主目盛りの高さ差分を求める
            double majorHeight = height / this.ActualMajorDivisionCount;

            //目盛の最小値
            double minVoltage = this.ScaleMinValue;

            // Example: Height 200, range 0 to 100, five divisions. majorHeight is 40 and
            // majorVoltage is 20. The loop draws marks labelled 0 to 80 at offsets 0 to 160, with
            // their minor marks, and leaves barHeight at 200; the check below then adds the mark
            // labelled 100. If Height is unset (NaN), or the count is 0 (0 times infinity is NaN),
            // every comparison fails and nothing is drawn.
            double barHeight = 0;
            //主目盛の数分処理
            for (int i = 0; (barHeight = (majorHeight * i)) < height; i++)
            {
                //主目盛を描く
                this.DrawMajorDegree(minVoltage, barHeight);

                //主目盛から補助目盛を分ける数
                this.DrawMinorDegree(majorHeight, barHeight);

                // Labels build up by repeated addition and value.ToString prints the sum as it is,
                // so a step that is not exact in binary can show long decimals after a few marks.
                minVoltage += majorVoltage;
            }
            // Adds the mark for the upper end; it is skipped if rounding leaves barHeight slightly
            // above height.
            if (barHeight <= height)
            {
                this.DrawMajorDegree(minVoltage, barHeight);
            }
        }

        /// <summary>
        /// 主目盛の描画
        /// </summary>
        /// <param name="value">表示する数値</param>
        /// <param name="height">主目盛の高さ</param>
        private void DrawMajorDegree(double value, double height)
        {
            //主目盛線
            Rectangle scale = new Rectangle()
            {
                Height = this.MajorScaleSize.Height,
                Width = this.MajorScaleSize.Width,
                Fill = this.MajorScaleColor,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                VerticalAlignment = System.Windows.VerticalAlignment.Bottom,
                RenderTransformOrigin = new Point(0.5, 0.5),
                RenderTransform = new TranslateTransform() { X = -height, Y = 5 },
                SnapsToDevicePixels = true
            };

            //目盛ラベル
            TextBlock tb = new TextBlock()
            {
                Text = value.ToString(),
                Foreground = this.ScaleTextColor,
                FontFamily = this.ScaleFontFamily,
                FontSize = this.ScaleFontSize,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                VerticalAlignment = System.Windows.VerticalAlignment.Bottom,
                RenderTransformOrigin = new Point(0.5, 0.5),
                RenderTransform = new TranslateTransform()
                {
                    X = ((-height) + this.ScaleFontSize / 2.0),
                    Y = -2
                }
            };

            //子オブジェクトに加える
            this.scalePart.Children.Add(scale);
            // Each tick is right-aligned and moved left by its offset, so offset 0 sits at the
            // right edge of the grid. Its label is moved by the same offset, less half the font
            // size.
            this.scaleLabelPart.Children.Add(tb);
        }

        /// <summary>
        /// 補助目盛の描画
        /// </summary>
        /// <param name="majorTickHeight">主目盛間の高さ</param>
        /// <param name="majorHeight">主目盛の位置</param>
        private void DrawMinorDegree(double majorTickHeight, double majorHeight)
        {
            //マイナー目盛り差分
            double subMinorScaleHeight = majorTickHeight / this.MinorDivisionCount;
            //主目盛の次の目盛
            double upperBarHeight = majorHeight + majorTickHeight;
            // Clipping to Height keeps the last gap's minor marks inside the span. The strict < in
            // the loop also leaves out the mark that would fall on the next major mark.
            if (upperBarHeight > Height)
            {
                upperBarHeight = Height;
            }
            // With a gap of 40 and MinorDivisionCount 5, the step is 8 and marks land at +8, +16,
            // +24 and +32.
            for (double barHeight = majorHeight + subMinorScaleHeight; barHeight < upperBarHeight; barHeight += subMinorScaleHeight)
            {
                //補助目盛線
                Rectangle scale = new Rectangle()
                {
                    Height = this.MinorScaleSize.Height,
                    Width = this.MinorScaleSize.Width,
                    Fill = this.MinorScaleColor,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                    VerticalAlignment = System.Windows.VerticalAlignment.Bottom,
                    RenderTransformOrigin = new Point(0.5, 0.5),
                    RenderTransform = new TranslateTransform() { X = -barHeight, Y = 5 },
                    SnapsToDevicePixels = true
                };

                //子オブジェクトに加える
                this.scalePart.Children.Add(scale);
            }
        }

        /// <summary>
        /// GaugeScale関係のプロパティ変化通知
        /// </summary>
        private static void OnRangeValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HorizontalBarGaugeScaleControl control = d as HorizontalBarGaugeScaleControl;
            if (control != null)
            {
                try
                {
                    // Registered for every property of this control, colors and fonts included, so
                    // a GaugeScaleChanged handler that reads Scale sees the new bounds. An
                    // exception is logged and stops the remaining steps, so no event is raised for
                    // that change.
                    control.OptimizeScaleRange();

                    control.DrawScale();

                    control.OnScaleChanged();
                }
                catch (Exception ex)
                {
                    DebugTraceLog.WriteLine(string.Format("bar gauge -> OnRangeValuePropertyChanged : error = {0}", ex.Message), false);
                }
            }
        }

        /// <summary>
        /// 終及の値が変更されたときの処理
        /// 更新の自動通知の伝播用
        /// </summary>
        private void OnScaleChanged()
        {
            // The event carries no data, so handlers must read Scale to get the new bounds.
            if (this.GaugeScaleChanged != null)
            {
                this.GaugeScaleChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// 最適化した値を返す
        /// </summary>
        public double ScaleMinValue
        {
            // A plain field: setting it from outside neither redraws nor raises the event, and the
            // next property change overwrites it.
            get { return this.scaleMinValue; }
            set { this.scaleMinValue = value; }
        }

        /// <summary>
        /// 最適化した値を返す
        /// </summary>
        public double ScaleMaxValue
        {
            get { return this.scaleMaxValue; }
            set { this.scaleMaxValue = value; }
        }


        /// <summary>
        /// 変更通知付きGaugeScaleのインスタンスを返す
        /// </summary>
        public HorizontalBarGaugeScale Scale
        {
            get
            {
                // One instance is created lazily and reused, so every caller shares the same
                // object.
                if (this.scale == null)
                {
                    this.scale = new HorizontalBarGaugeScale();
                }
                // Copied on every read, so the shared instance shows the latest optimized range
                // and Height only after Scale is read again. With Height unset, BarHeight is NaN
                // and CalculateAngle returns NaN.
                this.scale.MinValue = this.ScaleMinValue;
                this.scale.MaxValue = this.ScaleMaxValue;
                this.scale.BarHeight = this.Height;
                return this.scale;
            }
        }

        #endregion

        /// <summary>
        /// Raised after each recomputation; as a public field it can also be replaced or invoked by
        /// any holder.
        /// </summary>
        public EventHandler<EventArgs> GaugeScaleChanged = null;

        /// <summary>
        /// 最適化されたScaleの値
        /// </summary>
        private double scaleMinValue = 0.0;
        /// <summary>
        /// Matches the MaxValue default, so a draw before any optimization spans 0 to 100.
        /// </summary>
        private double scaleMaxValue = 100.0;

        /// <summary>
        /// 変更通知付きGaugeScale
        /// </summary>
        private HorizontalBarGaugeScale scale;
    }
}
