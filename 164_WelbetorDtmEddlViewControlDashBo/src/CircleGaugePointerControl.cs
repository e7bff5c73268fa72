/*
 * Rotates a template Path so that it points at CurrentValue on a CircleGaugeScale. OnApplyTemplate
 * captures PART_Pointer and calls Initialize, which makes the first move once. After that, changes
 * to the value, pointer styling or scale, and ScaleChanged events from the scale, call Refresh.
 * Refresh hands the work to a lazily created RefreshWorker, whose callback OnRefreshCurrentValue
 * switches to the UI thread and calls AnimatePointer. AnimatePointer turns the angle step into a
 * rotation animation and records the new angle in currentPointAngle, which each later animation
 * starts from.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Welbetor.Dtm.EddlViewControl.DashBoard
{
    [TemplatePart(Name = "PART_Pointer", Type = typeof(Path))]
    public class CircleGaugePointerControl : Control
    {
        static CircleGaugePointerControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CircleGaugePointerControl), new FrameworkPropertyMetadata(typeof(CircleGaugePointerControl)));
        }

        #region Dependency Properties

        public static readonly DependencyProperty CurrentValueProperty = DependencyProperty.Register("CurrentValue", typeof(double), typeof(CircleGaugePointerControl),
             new PropertyMetadata(0.0, new PropertyChangedCallback(OnPropertyChanged)));
        public double CurrentValue
        {
            get { return (double)this.GetValue(CurrentValueProperty); }
            set { this.SetValue(CurrentValueProperty, value); }
        }

        public static readonly DependencyProperty ScaleProperty =
             DependencyProperty.Register("Scale", typeof(CircleGaugeScale), typeof(CircleGaugePointerControl),
             new PropertyMetadata(null, new PropertyChangedCallback(OnScalePropertyChanged)));
        public CircleGaugeScale Scale
        {
            get { return (CircleGaugeScale)this.GetValue(ScaleProperty); }
            set { this.SetValue(ScaleProperty, value); }
        }

        public static readonly DependencyProperty PointerLengthProperty = 
            DependencyProperty.Register("PointerLength", typeof(double), typeof(CircleGaugePointerControl),
            new PropertyMetadata(160.0, new PropertyChangedCallback(OnPropertyChanged)));
        public double PointerLength
        {
            get { return (double)this.GetValue(PointerLengthProperty); }
            set { this.SetValue(PointerLengthProperty, value); }
        }

        public static readonly DependencyProperty PointerWidthProperty =
            DependencyProperty.Register("PointerWidth", typeof(double), typeof(CircleGaugePointerControl),
            new PropertyMetadata(10.0, new PropertyChangedCallback(OnPropertyChanged)));
        public double PointerWidth
        {
            get { return (double)this.GetValue(PointerWidthProperty); }
            set { this.SetValue(PointerWidthProperty, value); }
        }

        public static readonly DependencyProperty PointerFillColorProperty = 
            DependencyProperty.Register("PointerFillColor", typeof(Brush), typeof(CircleGaugePointerControl),
            new PropertyMetadata(System.Windows.Media.Brushes.Red, new PropertyChangedCallback(OnPropertyChanged)));
        public Brush PointerFillColor
        {
            get { return (Brush)this.GetValue(PointerFillColorProperty); }
            set { this.SetValue(PointerFillColorProperty, value); }
        }

        public static readonly DependencyProperty PointerStrokeColorProperty = 
            DependencyProperty.Register("PointerStrokeColor", typeof(Brush), typeof(CircleGaugePointerControl),
            new PropertyMetadata(System.Windows.Media.Brushes.Red, new PropertyChangedCallback(OnPropertyChanged)));
        public Brush PointerStrokeColor
        {
            get { return (Brush)this.GetValue(PointerStrokeColorProperty); }
            set { this.SetValue(PointerStrokeColorProperty, value); }
        }

        public static readonly DependencyProperty PointerStrokeThicknessProperty = 
            DependencyProperty.Register("PointerStrokeThickness", typeof(double), typeof(CircleGaugePointerControl),
            new PropertyMetadata(1.0, new PropertyChangedCallback(OnPropertyChanged)));
        public double PointerStrokeThickness
        {
            get { return (double)this.GetValue(PointerStrokeThicknessProperty); }
            set { this.SetValue(PointerStrokeThicknessProperty, value); }
        }

        #endregion

        /// <summary>
        /// Created on the first Refresh and reused afterwards, so every refresh request goes
        /// through this one worker.
        /// </summary>
        private RefreshWorker refreshWorker = null;
        private bool isInitialized = false;

        /// <summary>
        /// Rotation angle last sent to an animation. It starts at 0, so the first move rotates from
        /// 0 degrees. It is updated when an animation starts, so a new move begins from the
        /// previous target even if the pointer has not reached it yet.
        /// </summary>
        private double currentPointAngle = 0;
        /// <summary>
        /// Stays null until the template supplies a Path named PART_Pointer. AnimatePointer does
        /// nothing while it is null.
        /// </summary>
        private Path pointerPart = null;

        /// <summary>
        /// Applies the template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.pointerPart = this.GetTemplateChild("PART_Pointer") as Path;
            // On the first template application this makes the initial move. Later re-applications
            // only recapture the part, because Initialize runs its body once.
            this.Initialize();
        }

        #region Dependency Property Changed Handler

        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CircleGaugePointerControl control = d as CircleGaugePointerControl;
            if (control != null)
            {
                control.Refresh();
            }
        }

        private static void OnScalePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CircleGaugePointerControl control = d as CircleGaugePointerControl;
            if (control != null)
            {
                if (e.OldValue is GaugeScale)
                {
                    (e.OldValue as GaugeScale).ScaleChanged -= control.OnScaledChanged;
                }
                if (e.NewValue is GaugeScale)
                {
                    (e.NewValue as GaugeScale).ScaleChanged += control.OnScaledChanged;
                    // Moves the pointer onto the new scale right away. Clearing the scale to null
                    // does not refresh.
                    control.Refresh();
                }
            }
        }

        private void OnScaledChanged(object sender, EventArgs e)
        {
            // The scale's limits or angles changed, so the same value now maps to a new angle.
            this.Refresh();
        }

        #endregion

        #region Public Methods

        private void OnRefreshCurrentValue()
        {
            // apply on Dispatcher UI thread
            this.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    if (this.Scale != null)
                    {
                        this.AnimatePointer(this.currentPointAngle, this.Scale.CalculateAngle(this.CurrentValue));
                    }
                }
                catch (Exception)
                {
                }
            }));
        }

        public void Refresh()
        {
            if (this.refreshWorker == null)
            {
                // Built with OnRefreshCurrentValue as its callback. RefreshWorker decides when
                // that callback runs.
                this.refreshWorker = new RefreshWorker(this.OnRefreshCurrentValue);
            }

            if (this.refreshWorker != null)
            {
                this.refreshWorker.Refresh();
            }
        }

        /// <summary>
        /// Unlike Refresh, this animates directly on the calling thread without going through the
        /// worker.
        /// </summary>
        public void Initialize()
        {
            // The flag is set before the scale is checked, so if Scale is still null here this first
            // move never happens.
            if (!this.isInitialized)
            {
                this.isInitialized = true;
                try
                {
                    if (this.Scale != null)
                    {                       
                        // Animates from the stored angle to the current value.
                        this.AnimatePointer(this.currentPointAngle, this.Scale.CalculateAngle(this.CurrentValue));
                    }
                }
                catch (Exception)
                {
                }

            }

        }

        #endregion

        #region Animations

        /// <summary>
        /// Animates the pointer.
        /// </summary>
        /// <param name="oldAngle">The old angle.</param>
        /// <param name="newAngle">The new angle.</param>
        private void AnimatePointer(double oldAngle, double newAngle)
        {
            DebugTraceLog.WriteLine(string.Format("oldAngle={0} ==> newAngle={1}", oldAngle.ToString(), newAngle.ToString()), false);

            // CircleGaugeScale.CalculateAngle returns NaN when MinValue equals MaxValue. That NaN
            // angle is replaced by the scale's start angle, so the pointer rests at the beginning
            // of the arc.
            if (this.Scale != null) { newAngle = double.IsNaN(newAngle) ? this.Scale.ScaleStartAngle : newAngle; }
            if (this.pointerPart != null && this.Scale != null)
            {
                DoubleAnimation growAnimation = new DoubleAnimation();

                growAnimation.From = oldAngle;
                growAnimation.To = newAngle;

                // Duration scales with the share of the sweep covered, so a full sweep takes 800
                // ms. For example, with a 270-degree sweep, moving 135 degrees takes 400 ms.
                double duration = Math.Abs(oldAngle - newAngle) * 800 / this.Scale.ScaleSweepAngle;
                growAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(duration));

                Storyboard storyBoard = new Storyboard();
                storyBoard.Children.Add(growAnimation);

                Storyboard.SetTarget(growAnimation, this.pointerPart);
                // The template's Path must have a TransformGroup as its RenderTransform, and the
                // first child of that group must be a RotateTransform. That rotation's Angle is
                // what gets animated.
                Storyboard.SetTargetProperty(growAnimation, new PropertyPath("(Path.RenderTransform).(TransformGroup.Children)[0].(RotateTransform.Angle)", new object[] { }));

                //add condition to prevent error when clicking too fast
                if (newAngle != oldAngle)
                {
                    // Equal angles start no animation and leave the stored angle unchanged, so
                    // repeated refreshes with the same value do nothing.
                    this.currentPointAngle = newAngle;
                    storyBoard.Begin();
                }
            }
        }

        #endregion
    }
}
