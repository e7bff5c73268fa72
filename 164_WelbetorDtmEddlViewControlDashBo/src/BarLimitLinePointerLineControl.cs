/*
 * Draws a bar whose Height grows toward the position of CurrentValue on a BarGaugeScale.
 * OnApplyTemplate captures the template's PART_Pointer grid and then calls Initialize, which
 * animates the bar to the scale minimum. Changes to the value or to any pointer styling property
 * call Refresh. A ScaleChanged event from the attached scale runs Initialize and then Refresh.
 * Both paths go through AnimateBar, and currentPointAngle carries the last target height from one
 * animation into the next.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Welbetor.Dtm.EddlViewControl.DashBoard
{
    [TemplatePart(Name = "PART_Pointer", Type = typeof(Grid))]
    public class BarLimitLinePointerLineControl : Control
    {
        /// <summary>
        /// Fixed offset added to every height taken from the scale. For example, a scale result of
        /// 40 gives a Height of 56.
        /// </summary>
        private readonly double baseHeight = 16;
        /// <summary>
        /// Last target Height passed to an animation. It starts at 0, so the first animation grows
        /// from zero. It is set when an animation starts, not when it ends, so a Refresh during a
        /// running animation starts from the previous target rather than from the height on screen.
        /// </summary>
        private double currentPointAngle = 0;
        /// <summary>
        /// Template grid whose Height is animated. It stays null until the template supplies a Grid
        /// named PART_Pointer, and AnimateBar does nothing while it is null.
        /// </summary>
        private Grid valueBarPart = null;
        /// <summary>
        /// Horizontal gradient from left (0) to right (1): red at the left edge, white at 30
        /// percent, red from 50 to 80 percent and dark gray at the right edge.
        /// </summary>
        private static readonly Brush defaultBarColor;

        static BarLimitLinePointerLineControl()
        {
            GradientStopCollection gradientStops = new GradientStopCollection();
            gradientStops.Add(new GradientStop(Colors.Red, 0));
            gradientStops.Add(new GradientStop(Colors.White, 0.3));
            gradientStops.Add(new GradientStop(Colors.Red, 0.5));
            gradientStops.Add(new GradientStop(Colors.Red, 0.8));
            gradientStops.Add(new GradientStop(Colors.DarkGray, 1));
            defaultBarColor = new LinearGradientBrush(gradientStops, new Point(0, 0.5), new Point(1, 0.5));

            // Points the default style lookup at this type, so the theme style keyed by
            // BarLimitLinePointerLineControl supplies the template that holds PART_Pointer.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BarLimitLinePointerLineControl), new FrameworkPropertyMetadata(typeof(BarLimitLinePointerLineControl)));
        }

        /// <summary>
        /// Applies the template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The 'as' cast gives null rather than throwing if the part is missing or is not a
            // Grid.
            this.valueBarPart = this.GetTemplateChild("PART_Pointer") as Grid;
            // Runs only after the part is captured, because AnimateBar needs it. With no Scale
            // yet, the call does nothing.
            this.Initialize();
        }

        #region Dependency Properties

        /// <summary>
        /// Each change triggers Refresh, which grows the bar from its last target to the height for
        /// the new value.
        /// </summary>
        public static readonly DependencyProperty CurrentValueProperty = DependencyProperty.Register("CurrentValue", typeof(double), typeof(BarLimitLinePointerLineControl),
             new PropertyMetadata(0.0, new PropertyChangedCallback(OnPropertyChanged)));
        public double CurrentValue
        {
            get { return (double)this.GetValue(CurrentValueProperty); }
            set { this.SetValue(CurrentValueProperty, value); }
        }

        /// <summary>
        /// A change of scale object only moves the ScaleChanged subscription. The bar does not move
        /// until that scale raises ScaleChanged or another property changes.
        /// </summary>
        public static readonly DependencyProperty ScaleProperty = DependencyProperty.Register("Scale", typeof(BarGaugeScale), typeof(BarLimitLinePointerLineControl),
            new PropertyMetadata(null, new PropertyChangedCallback(OnScalePropertyChanged)));
        public BarGaugeScale Scale
        {
            get { return (BarGaugeScale)this.GetValue(ScaleProperty); }
            set { this.SetValue(ScaleProperty, value); }
        }

        public static readonly DependencyProperty PointerFillColorProperty =
            DependencyProperty.Register("PointerFillColor", typeof(Brush), typeof(BarLimitLinePointerLineControl),
            new PropertyMetadata(System.Windows.Media.Brushes.Red, new PropertyChangedCallback(OnPropertyChanged)));
        public Brush PointerFillColor
        {
            get { return (Brush)this.GetValue(PointerFillColorProperty); }
            set { this.SetValue(PointerFillColorProperty, value); }
        }

        public static readonly DependencyProperty PointerStrokeColorProperty =
            DependencyProperty.Register("PointerStrokeColor", typeof(Brush), typeof(BarLimitLinePointerLineControl),
            new PropertyMetadata(System.Windows.Media.Brushes.Red, new PropertyChangedCallback(OnPropertyChanged)));
        public Brush PointerStrokeColor
        {
            get { return (Brush)this.GetValue(PointerStrokeColorProperty); }
            set { this.SetValue(PointerStrokeColorProperty, value); }
        }

        public static readonly DependencyProperty PointerStrokeThicknessProperty =
            DependencyProperty.Register("PointerStrokeThickness", typeof(double), typeof(BarLimitLinePointerLineControl),
            new PropertyMetadata(1.0, new PropertyChangedCallback(OnPropertyChanged)));
        public double PointerStrokeThickness
        {
            get { return (double)this.GetValue(PointerStrokeThicknessProperty); }
            set { this.SetValue(PointerStrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Registered with the same refresh callback as the brushes, so changing the width also
        /// re-runs the height animation toward the current value.
        /// </summary>
        public static readonly DependencyProperty PointerLineWidthProperty =
            DependencyProperty.Register("PointerLineWidth", typeof(double), typeof(BarLimitLinePointerLineControl),
            new PropertyMetadata(12.0, new PropertyChangedCallback(OnPropertyChanged)));
        public double PointerLineWidth
        {
            get { return (double)this.GetValue(PointerLineWidthProperty); }
            set { this.SetValue(PointerLineWidthProperty, value); }
        }

        #endregion

        #region Dependency Property Changed Handler

        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BarLimitLinePointerLineControl control = d as BarLimitLinePointerLineControl;
            if (control != null)
            {
                control.Refresh();
            }
        }

        private static void OnScalePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BarLimitLinePointerLineControl control = d as BarLimitLinePointerLineControl;
            if (control != null)
            {
                // Unhooks the previous scale first, so a replaced scale no longer drives this
                // control. The type test also skips null.
                if (e.OldValue is GaugeScale)
                {
                    (e.OldValue as GaugeScale).ScaleChanged -= control.OnScaledChanged;
                }
                if (e.NewValue is GaugeScale)
                {
                    (e.NewValue as GaugeScale).ScaleChanged += control.OnScaledChanged;
                }
            }
        }

        /// <summary>
        /// Initialize aims at the minimum height, and Refresh then starts a second storyboard on
        /// the same Height from that minimum. As a result, the bar restarts from empty and grows to
        /// the current value.
        /// </summary>
        private void OnScaledChanged(object sender, EventArgs e)
        {
            this.Initialize();
            this.Refresh();
        }

        #endregion

        #region Public Methods

        public void Refresh()
        {
            // Any exception, for example from the scale calculation, is logged and dropped, so a
            // property change never fails because of drawing.
            try
            {
                DebugTraceLog.WriteLine(string.Format("BarGaugePointer -> Refresh({0})", this.CurrentValue), false);

                if (this.Scale != null)
                {
                    // For example, a scale result of 100 with a previous target of 16 animates
                    // Height from 16 to 116.
                    this.AnimateBar(this.currentPointAngle, this.Scale.CalculateAngle(this.CurrentValue) + this.baseHeight);
                }
            }
            catch (Exception ex)
            {
                DebugTraceLog.WriteLine(string.Format("BarGaugePointer -> Refresh() : error = {0}", ex.Message), false);
            }
        }

        public void Initialize()
        {
            try
            {
                DebugTraceLog.WriteLine("BarGaugePointer -> Initialize()", false);

                if (this.Scale != null)
                {
                    // Targets the scale minimum plus the base offset, which is an empty bar.
                    this.AnimateBar(this.currentPointAngle, this.Scale.CalculateAngle(this.Scale.MinValue) + this.baseHeight);
                }
            }
            catch (Exception ex)
            {
                DebugTraceLog.WriteLine(string.Format("BarGaugePointer -> Refresh() : error = {0}", ex.Message), false);
            }
        }

        #endregion

        #region Animations

        /// <summary>
        /// Animates the bar.
        /// </summary>
        /// <param name="oldAngle">The old angle.</param>
        /// <param name="newAngle">The new angle.</param>
        private void AnimateBar(double oldAngle, double newAngle)
        {
            if (this.valueBarPart == null)
            {
                return;
            }

            DoubleAnimation growAnimation = new DoubleAnimation();

            growAnimation.From = oldAngle;
            growAnimation.To = newAngle;

            // Four milliseconds per unit of height change, so growing by 100 takes 400 ms. Equal
            // heights give a zero duration.
            double duration = Math.Abs(oldAngle - newAngle) * 4;
            growAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(duration));

            Storyboard storyBoard = new Storyboard();
            storyBoard.Children.Add(growAnimation);

            Storyboard.SetTarget(growAnimation, this.valueBarPart);
            // The animated property is the grid's Height, so the scale's result plus the offset is
            // used directly as a height in device-independent units.
            Storyboard.SetTargetProperty(growAnimation, new PropertyPath("Height", new object[] { }));

            //add condition to prevent error when clicking too fast
            if (newAngle != oldAngle)
            {
                // Only a real change updates the stored target. Equal values leave it untouched.
                this.currentPointAngle = newAngle;
                storyBoard.Begin();
            }
            storyBoard.Begin();
        }

        #endregion Animations
    }
}
