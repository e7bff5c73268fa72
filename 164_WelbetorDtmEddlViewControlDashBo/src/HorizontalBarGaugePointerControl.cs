/*
 * Animates the width of a template rectangle so that it follows CurrentValue on a scale. A change
 * to CurrentValue or Scale, or a ScaleChanged event from a GaugeScale assigned as Scale, goes
 * through Refresh. Refresh hands the work to a lazily created RefreshWorker. Its callback runs on
 * the UI dispatcher, asks Scale.CalculateAngle for a target, and animates Width from the last
 * target kept in currentPointAngle. Until OnApplyTemplate finds PART_Pointer, AnimateBar does
 * nothing and the stored target stays unchanged.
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
    /// BarGauge の針
    /// </summary>
    [TemplatePart(Name = "PART_Pointer", Type = typeof(Rectangle))]
    public class HorizontalBarGaugePointerControl : Control
    {
        #region fields

        /// <summary>
        /// バーのデフォルトカラー
        /// </summary>
        private static readonly Brush defaultBarColor;

        /// <summary>
        /// Created on the first Refresh call and then reused; it is the only path from value or
        /// scale changes to OnRefreshCurrentValue.
        /// </summary>
        private RefreshWorker refreshWorker = null;
        private bool isInitialized = false;
        /// <summary>
        /// Holds the last result of CalculateAngle that AnimateBar applied to Width. It is the From
        /// of the next animation, so it changes only when an animation actually starts.
        /// </summary>
        private double currentPointAngle = 0d;
        /// <summary>
        /// Null until OnApplyTemplate finds a Rectangle named PART_Pointer; AnimateBar returns
        /// early while it is null.
        /// </summary>
        private Rectangle valueBarPart = null;

        #endregion

        #region constructors

        /// <summary>
        /// The default brush must exist before BarColorProperty is registered with it, so that
        /// property is registered here instead of in a field initializer. The gradient runs left to
        /// right: red at 0, white at 30%, red from 50% to 80%, dark gray at the end.
        /// </summary>
        static HorizontalBarGaugePointerControl()
        {
            //バーにデフォルト色を設定する
            GradientStopCollection gradientStops = new GradientStopCollection();
            gradientStops.Add(new GradientStop(Colors.Red, 0.0));
            gradientStops.Add(new GradientStop(Colors.White, 0.3));
            gradientStops.Add(new GradientStop(Colors.Red, 0.5));
            gradientStops.Add(new GradientStop(Colors.Red, 0.8));
            gradientStops.Add(new GradientStop(Colors.DarkGray, 1.0));

            defaultBarColor = new LinearGradientBrush(
                gradientStops,
                new Point(0.0, 0.5),
                new Point(1.0, 0.5));

            BarColorProperty =
                DependencyProperty.Register(
                "BarColor",
                typeof(Brush),
                typeof(HorizontalBarGaugePointerControl),
                new PropertyMetadata(defaultBarColor));

            //登録
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(HorizontalBarGaugePointerControl),
                new FrameworkPropertyMetadata(typeof(HorizontalBarGaugePointerControl)));
        }

        /// <summary>
        /// OnApplyTemplate
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A missing part, or one that is not a Rectangle, gives null, which leaves the bar
            // unanimated instead of throwing.
            this.valueBarPart = this.GetTemplateChild("PART_Pointer") as Rectangle;

            //バーの初期化
            this.Initialize();
        }
        #endregion

        #region properties

        #region Current Value

        public static readonly DependencyProperty CurrentValueProperty =
            DependencyProperty.Register(
            "CurrentValue",
            typeof(double),
            typeof(HorizontalBarGaugePointerControl),
            new PropertyMetadata(0.0, new PropertyChangedCallback(OnPropertyChanged)));

        public double CurrentValue
        {
            get { return (double)GetValue(CurrentValueProperty); }
            set { SetValue(CurrentValueProperty, value); }
        }

        #endregion

        #region Scale

        /// <summary>
        /// Null by default, so no animation happens until a scale is set.
        /// </summary>
        public static readonly DependencyProperty ScaleProperty =
            DependencyProperty.Register(
            "Scale",
            typeof(BarGaugeScale),
            typeof(HorizontalBarGaugePointerControl),
            new PropertyMetadata(null, OnScalePropertyChanged));

        public BarGaugeScale Scale
        {
            get { return (BarGaugeScale)GetValue(ScaleProperty); }
            set { SetValue(ScaleProperty, value); }
        }

        #endregion

        #region Bar Color

        public static readonly DependencyProperty BarColorProperty;

        /// <summary>
        /// バーの色
        /// </summary>
        public Brush BarColor
        {
            get { return (Brush)GetValue(BarColorProperty); }
            set { SetValue(BarColorProperty, value); }
        }

        #endregion

        #endregion

        #region methods

        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HorizontalBarGaugePointerControl control = d as HorizontalBarGaugePointerControl;
            if (control != null)
            {
                control.Refresh();
            }
        }

        /// <summary>
        /// Moves the ScaleChanged subscription from the old scale to the new one, so only the
        /// current scale triggers refreshes. Only GaugeScale instances are subscribed; the control
        /// then refreshes once for the new scale.
        /// </summary>
        private static void OnScalePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HorizontalBarGaugePointerControl control = d as HorizontalBarGaugePointerControl;
            if (control != null)
            {
                if (e.OldValue is GaugeScale)
                {
                    (e.OldValue as GaugeScale).ScaleChanged -= control.OnScaledChanged;
                }
                if (e.NewValue is GaugeScale)
                {
                    (e.NewValue as GaugeScale).ScaleChanged += control.OnScaledChanged;
                }
                control.Refresh();
            }
        }

        /// <summary>
        /// 目盛リストが変更されたときのイベント
        /// </summary>
        private void OnScaledChanged(object sender, EventArgs e)
        {
            this.Refresh();
        }

        /// <summary>
        /// Worker callback. Dispatcher.Invoke blocks the caller until the update has run on the
        /// control's thread. Any exception, including one from CalculateAngle, is swallowed and the
        /// bar stays where it was.
        /// </summary>
        private void OnRefreshCurrentValue()
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    if (this.Scale != null)
                    {
                        this.AnimateBar(this.currentPointAngle, this.Scale.CalculateAngle(this.CurrentValue));
                    }
                }
                catch (Exception)
                {
                    //NOP
                }
            }));
        }

        /// <summary>
        /// 表示の更新
        /// </summary>
        public void Refresh()
        {
            // queueに入れて、delayを入れながら間引く
            if (refreshWorker == null)
            {
                refreshWorker = new RefreshWorker(this.OnRefreshCurrentValue);
            }
            if (refreshWorker != null)
            {
                refreshWorker.Refresh();
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()
        {
            // Guard so a reapplied template does not move the bar a second time.
            if (this.isInitialized)
            {
                return;
            }

            // Set before the try, so a first attempt that throws is not repeated on a later
            // template application.
            this.isInitialized = true;

            try
            {
                DebugTraceLog.WriteLine("BarGaugePointer -> Initialize()", false);

                // Without a scale the bar keeps its template width until a later Refresh.
                if (this.Scale != null)
                {
                    //バーを現在値の位置にする
                    AnimateBar(this.currentPointAngle, this.Scale.CalculateAngle(this.CurrentValue));
                }
            }
            catch (Exception ex)
            {
                DebugTraceLog.WriteLine(string.Format("BarGaugePointer -> Refresh() : error = {0}", ex.Message), false);
            }
        }

        /// <summary>
        /// バーの描画
        /// </summary>
        /// <param name="oldAngle">移動する前の角度</param>
        /// <param name="newAngle">移動した後の角度</param>
        private void AnimateBar(double oldAngle, double newAngle)
        {
            // Returning here also leaves currentPointAngle untouched, so the next animation still
            // starts from the last value actually animated.
            if (this.valueBarPart == null)
            {
                return;
            }

            //バー長さをアニメーションさせる
            var animation = new DoubleAnimation();

            animation.From = oldAngle;
            animation.To = newAngle;

            //移動距離に合わせて移動時間を変更する
            double durationPerUnit = Math.Abs(oldAngle - newAngle) * 4;
            // The duration is 4 ms per unit of change: going from 20 to 70 gives |20 - 70| * 4 =
            // 200 ms.
            animation.Duration = new Duration(TimeSpan.FromMilliseconds(durationPerUnit));

            var sb = new Storyboard();
            sb.Children.Add(animation);

            Storyboard.SetTarget(animation, valueBarPart);
            Storyboard.SetTargetProperty(animation, new PropertyPath("Width"));
            // Equal targets start no storyboard, so refreshes with an unchanged value do no
            // animation work.
            if (newAngle != oldAngle)
            {
                // Updated only when an animation starts, so it always equals the To of the latest
                // storyboard begun.
                this.currentPointAngle = newAngle;
                sb.Begin();
            }
        }

        #endregion
    }
}
