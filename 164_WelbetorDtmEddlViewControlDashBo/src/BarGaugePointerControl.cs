/*
 * Draws the value of a bar gauge as a template rectangle whose Height is animated to that value's
 * position on a BarGaugeScale. The template must supply a Rectangle named PART_Pointer.
 * OnApplyTemplate picks it up and runs a one-time Initialize that animates from 0 to the current
 * value. Later, changes to CurrentValue, the brushes, the thickness or Scale, and the assigned
 * scale's ScaleChanged event, all call Refresh. Refresh hands the work to a RefreshWorker, whose
 * background run of OnRefreshCurrentValue marshals to the dispatcher to compute the target height
 * and animate from the last target, kept in currentPointAngle.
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
    /// バーゲージ用ポインタ コントロールを扱うクラス。
    /// </summary>
    [TemplatePart(Name = "PART_Pointer", Type = typeof(Rectangle))]
    public class BarGaugePointerControl : Control
    {
        #region default value.
        /// <summary>
        /// 初期バーの描画色 を指定する。
        /// </summary>
        private static readonly Brush defaultBarColor;
        #endregion

        #region Dependency Properties.
        /// <summary>
        /// 現在値プロパティ。
        /// </summary>
        public static readonly DependencyProperty CurrentValueProperty =
            DependencyProperty.Register("CurrentValue", typeof(double), typeof(BarGaugePointerControl),
                                        new PropertyMetadata((double)0, new PropertyChangedCallback(OnPropertyChanged)));

        /// <summary>
        /// スケールプロパティ。
        /// </summary>
        public static readonly DependencyProperty ScaleProperty =
            DependencyProperty.Register("Scale", typeof(BarGaugeScale), typeof(BarGaugePointerControl),
                                        new PropertyMetadata(null,
                                        new PropertyChangedCallback(OnScalePropertyChanged)));

        /// <summary>
        /// ポインタ表示色プロパティ。
        /// </summary>
        public static readonly DependencyProperty PointerFillColorProperty =
            DependencyProperty.Register("PointerFillColor", typeof(System.Windows.Media.Brush), typeof(BarGaugePointerControl),
                                        new PropertyMetadata(Brushes.Red, new PropertyChangedCallback(OnPropertyChanged)));

        /// <summary>
        /// ポインタ線描画プロパティ。
        /// </summary>
        public static readonly DependencyProperty PointerStrokeColorProperty =
            DependencyProperty.Register("PointerStrokeColor", typeof(System.Windows.Media.Brush), typeof(BarGaugePointerControl),
                                        new PropertyMetadata(Brushes.Red, new PropertyChangedCallback(OnPropertyChanged)));

        /// <summary>
        /// ポインタ線太さプロパティ。
        /// </summary>
        public static readonly DependencyProperty PointerStrokeThicknessProperty =
            DependencyProperty.Register("PointerStrokeThickness", typeof(double), typeof(BarGaugePointerControl),
                                        new PropertyMetadata((double)1, new PropertyChangedCallback(OnPropertyChanged)));
        #endregion

        /// <summary>
        /// static初期化を行う。
        /// </summary>
        static BarGaugePointerControl()
        {
            // 初期の描画色の作成
            GradientStopCollection gsc = new GradientStopCollection();
            // Horizontal stops: red at the left edge, a white highlight at 30 percent, solid red
            // from 50 to 80 percent and dark gray at the right edge. The points (0,0.5) and
            // (1,0.5) are relative to the painted area, so the gradient runs left to right across
            // it.
            gsc.Add(new GradientStop(Colors.Red, 0.0));
            gsc.Add(new GradientStop(Colors.White, 0.3));
            gsc.Add(new GradientStop(Colors.Red, 0.5));
            gsc.Add(new GradientStop(Colors.Red, 0.8));
            gsc.Add(new GradientStop(Colors.DarkGray, 1.0));
            defaultBarColor
                = new LinearGradientBrush(gsc, new Point(0, 0.5), new Point(1, 0.5));

            // Makes WPF look up the theme style keyed by this type, which is where the template
            // holding PART_Pointer has to come from.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BarGaugePointerControl),
                new FrameworkPropertyMetadata(typeof(BarGaugePointerControl)));
        }

        /// <summary>
        /// テンプレートを適用する。
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The as cast leaves the field null when the part is missing or is not a Rectangle,
            // and AnimateBar then returns without animating.
            valueBarPart = GetTemplateChild("PART_Pointer") as Rectangle;

            // Initialize runs its body only once per instance, so a template applied again later
            // does not replay the start-up animation.
            Initialize();
        }

        /// <summary>
        /// 現在値。
        /// </summary>
        public double CurrentValue
        {
            get { return (double)GetValue(CurrentValueProperty); }
            set { SetValue(CurrentValueProperty, value); }
        }

        /// <summary>
        /// スケール値。
        /// </summary>
        public BarGaugeScale Scale
        {
            get { return (BarGaugeScale)GetValue(ScaleProperty); }
            set { SetValue(ScaleProperty, value); }
        }

        /// <summary>
        /// ポインタ表示色。
        /// </summary>
        public Brush PointerFillColor
        {
            get { return (Brush)GetValue(PointerFillColorProperty); }
            set { SetValue(PointerFillColorProperty, value); }
        }

        /// <summary>
        /// ポインタ線描画色。
        /// </summary>
        public Brush PointerStrokeColor
        {
            get { return (Brush)GetValue(PointerStrokeColorProperty); }
            set { SetValue(PointerStrokeColorProperty, value); }
        }

        /// <summary>
        /// ポインタ線太さ。
        /// </summary>
        public double PointerStrokeThickness
        {
            get { return (double)GetValue(PointerStrokeThicknessProperty); }
            set { SetValue(PointerStrokeThicknessProperty, value); }
        }

        /// <summary>
        /// プロパティの値が変更さた時に呼び出される。
        /// </summary>
        /// <param name="d">コントロール。</param>
        /// <param name="e">変更イベント。</param>
        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Shared by CurrentValue and the three pointer style properties. Each change to any of
            // them recomputes the bar height through Refresh.
            BarGaugePointerControl bgp = d as BarGaugePointerControl;
            if (bgp != null)
            {
                bgp.Refresh();
            }
        }

        /// <summary>
        /// プロパティの値が変更さた時に呼び出される。
        /// </summary>
        /// <param name="d">コントロール。</param>
        /// <param name="e">変更イベント。</param>
        private static void OnScalePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BarGaugePointerControl gpc = d as BarGaugePointerControl;
            if (gpc != null)
            {
                // The subscription moves from the old scale to the new one, so that only the
                // assigned scale can trigger redraws. Setting Scale also queues a redraw.
                if (e.OldValue is GaugeScale)
                {
                    (e.OldValue as GaugeScale).ScaleChanged -= gpc.OnScaledChanged;
                }
                if (e.NewValue is GaugeScale)
                {
                    (e.NewValue as GaugeScale).ScaleChanged += gpc.OnScaledChanged;
                }
                gpc.Refresh();
            }
        }

        /// <summary>
        /// 範囲値が変更された。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnScaledChanged(object sender, EventArgs e)
        {
            // Raised from GaugeScale.RaiseScaleChanged on whatever thread calls it. Refresh only
            // queues the work, so the move to the dispatcher thread happens later in
            // OnRefreshCurrentValue.
            this.Refresh();
        }

        /// <summary>
        /// 再描画。
        /// </summary>
        private RefreshWorker refreshWorker = null;
        /// <summary>
        /// 初期化済み。
        /// </summary>
        private bool isInitialized = false;
        /// <summary>
        /// 現在値。
        /// </summary>
        private double currentPointAngle = 0;
        /// <summary>
        /// アニメーション対象の四角部品。
        /// </summary>
        private Rectangle valueBarPart = null;

        /// <summary>
        /// 現在値の再描画。
        /// </summary>
        private void OnRefreshCurrentValue()
        {
            // This runs as the DoWork of the RefreshWorker on a background thread, so reading the
            // dependency properties and starting the storyboard must happen on the dispatcher
            // thread. Invoke blocks the worker until the UI work ends. That keeps the worker busy,
            // so requests made meanwhile merge into one follow-up run.
            this.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    if (Scale != null)
                    {
                        // The result is a bar height from BarGaugeScale, for example 50 for value
                        // 25 on a 0 to 100 scale with BarHeight 200.
                        var angle = Scale.CalculateAngle(CurrentValue);
                        AnimateBar(currentPointAngle, angle);
                    }
                }
                catch (Exception)
                {
                    // ビューワ終了時にこのメソッドは終了するので無視する。
                }
            }));
        }

        /// <summary>
        /// 再描画する。
        /// </summary>
        public void Refresh()
        {
            // The worker is created on the first call and reused, so all requests from this
            // control share one pending flag.
            if (this.refreshWorker == null)
            {
                this.refreshWorker = new RefreshWorker(this.OnRefreshCurrentValue);
            }

            if (refreshWorker != null)
            {
                refreshWorker.Refresh();
            }
        }

        /// <summary>
        /// 初期化する。
        /// </summary>
        public void Initialize()
        {
            // The flag is set before the work, so any later call does nothing, including one from
            // a second OnApplyTemplate. This holds even if the first attempt threw or found no
            // Scale.
            if (!this.isInitialized)
            {
                this.isInitialized = true;

                try
                {
                    DebugTraceLog.WriteLine("BarGaugePointer -> Initialize()", false);
                    if (Scale != null)
                    {
                        // currentPointAngle starts at 0, so on first use the bar animates from 0
                        // to the height of the current value.
                        AnimateBar(currentPointAngle, Scale.CalculateAngle(CurrentValue));
                    }
                }
                catch (Exception ex)
                {
                    DebugTraceLog.WriteLine(string.Format("BarGaugePointer -> Refresh() : error = {0}", ex.Message), false);
                }
            }
        }

        /// <summary>
        /// バーのアニメーション表示。
        /// </summary>
        /// <param name="oldAngle">旧値。</param>
        /// <param name="newAngle">新値。</param>
        private void AnimateBar(double oldAngle, double newAngle)
        {
            // Without the template part there is nothing to animate, and currentPointAngle keeps
            // its previous value.
            if (valueBarPart == null)
            {
                return;
            }

            DoubleAnimation pointerAnimation = new DoubleAnimation();
            pointerAnimation.From = oldAngle;
            pointerAnimation.To = newAngle;

            // Four milliseconds per unit of height change: moving from 20 to 70 takes 200 ms, and
            // no change gives a zero duration.
            double duration = Math.Abs(oldAngle - newAngle) * 4;
            pointerAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(duration));

            // A new storyboard is built on each call. Beginning one on the same Height property
            // replaces the animation that was running before.
            Storyboard sb = new Storyboard();
            sb.Children.Add(pointerAnimation);

            Storyboard.SetTarget(pointerAnimation, valueBarPart);
            Storyboard.SetTargetProperty(pointerAnimation,new PropertyPath("Height"));

            // When the target equals the last target, no storyboard starts and currentPointAngle
            // is unchanged, so repeated refreshes with the same value cause no visible change.
            if (newAngle != oldAngle)
            {
                this.currentPointAngle = newAngle;
                sb.Begin();
            }
        }
    }
}
