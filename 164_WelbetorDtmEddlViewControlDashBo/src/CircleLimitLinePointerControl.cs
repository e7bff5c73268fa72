/*
 * Draws a rotating limit marker for a circular gauge. The template supplies a Grid that gets
 * rotated and a Path whose geometry is rebuilt as a small barb, chosen by LimitLineType and sized
 * by LimitPointLength. Most property changes rebuild that geometry and ask a RefreshWorker to run
 * OnRefreshCurrentValue. That method converts CurrentValue to an angle through Scale on the
 * dispatcher thread and animates the Grid from the last target angle. The template parts must be
 * fetched in OnApplyTemplate before anything can be drawn, and Scale must be set before any
 * rotation happens.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Welbetor.Dtm.EddlViewControl.DashBoard
{
    [TemplatePart(Name = "PART_PointerPath", Type = typeof(Path))]
    [TemplatePart(Name = "PART_Pointer", Type = typeof(Grid))]
    public class CircleLimitLinePointerControl : Control
    {
        public static readonly DependencyProperty CurrentValueProperty;
        public static readonly DependencyProperty ScaleProperty;

        public static readonly DependencyProperty PointerLengthProperty;
        public static readonly DependencyProperty PointerWidthProperty;
        public static readonly DependencyProperty PointerFillColorProperty;
        public static readonly DependencyProperty PointerStrokeColorProperty;
        public static readonly DependencyProperty PointerStrokeThicknessProperty;

        /// <summary>
        /// Created by the first Refresh call and reused afterwards, with OnRefreshCurrentValue as
        /// the work it is given.
        /// </summary>
        private RefreshWorker refreshWorker = null;
        /// <summary>
        /// Set by the first Initialize call, so the initial swing toward the scale minimum happens
        /// at most once per instance, even if the template is applied again.
        /// </summary>
        private bool isInitialized = false;
        /// <summary>
        /// Target angle of the most recent animation, starting at 0; it becomes the From value of
        /// the next animation and changes only when an animation actually starts.
        /// </summary>
        private double currentPointAngle = 0;

        /// <summary>
        /// Both stay null until OnApplyTemplate runs, or if the template lacks these parts or gives
        /// them another type, so every drawing method checks them first.
        /// </summary>
        private Grid pointerPart = null;
        private Path pointerPartPath = null;

        public static readonly DependencyProperty LimitLineTypeProperty;

        public static readonly DependencyProperty LimitPointLengthProperty;

        /// <summary>
        /// Every property except Scale and LimitPointLength routes changes through
        /// OnPropertyChanged, so setting a brush or PointerWidth also rebuilds the barb and
        /// requests a new rotation.
        /// </summary>
        static CircleLimitLinePointerControl()
        {
            CurrentValueProperty = DependencyProperty.Register("CurrentValue", typeof(double), typeof(CircleLimitLinePointerControl),
                new PropertyMetadata(0.0d, new PropertyChangedCallback(OnPropertyChanged)));

            ScaleProperty = DependencyProperty.Register("Scale", typeof(CircleGaugeScale), typeof(CircleLimitLinePointerControl),
                new PropertyMetadata(null, new PropertyChangedCallback(OnScalePropertyChanged)));

            PointerLengthProperty = DependencyProperty.Register("PointerLength", typeof(double), typeof(CircleLimitLinePointerControl),
                new PropertyMetadata(160.0d, new PropertyChangedCallback(OnPropertyChanged)));

            PointerWidthProperty = DependencyProperty.Register("PointerWidth", typeof(double), typeof(CircleLimitLinePointerControl),
                new PropertyMetadata(10.0d, new PropertyChangedCallback(OnPropertyChanged)));

            PointerFillColorProperty = DependencyProperty.Register("PointerFillColor", typeof(Brush), typeof(CircleLimitLinePointerControl),
                new PropertyMetadata(Brushes.Red, new PropertyChangedCallback(OnPropertyChanged)));

            PointerStrokeColorProperty = DependencyProperty.Register("PointerStrokeColor", typeof(Brush), typeof(CircleLimitLinePointerControl),
                new PropertyMetadata(Brushes.Red, new PropertyChangedCallback(OnPropertyChanged)));

            PointerStrokeThicknessProperty = DependencyProperty.Register("PointerStrokeThickness", typeof(double), typeof(CircleLimitLinePointerControl),
                new PropertyMetadata(1.0d, new PropertyChangedCallback(OnPropertyChanged)));

            LimitLineTypeProperty = DependencyProperty.Register("LimitLineType", typeof(LimitLineTypes), typeof(CircleLimitLinePointerControl),
                new PropertyMetadata(LimitLineTypes.Unknown, new PropertyChangedCallback(OnPropertyChanged)));

            // LimitPointLength only rebuilds the barb geometry and does not call Refresh, because
            // the rotation angle is computed from CurrentValue alone.
            LimitPointLengthProperty = DependencyProperty.Register("LimitPointLength", typeof(double), typeof(CircleLimitLinePointerControl),
                new PropertyMetadata(30.0d, new PropertyChangedCallback(OnLimitPointLengthChanged)));

            // Makes WPF look up the default style under this type's key, which is where the
            // template carrying PART_Pointer and PART_PointerPath comes from.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CircleLimitLinePointerControl),
                new FrameworkPropertyMetadata(typeof(CircleLimitLinePointerControl)));
        }

        public CircleLimitLinePointerControl()
        {
            this.Loaded += new RoutedEventHandler(CircleLimitLinePointerControl_Loaded);
        }

        /// <summary>
        /// Property callbacks that fire before the template is applied find pointerPartPath null
        /// and draw nothing, so the barb is built again once the control is loaded.
        /// </summary>
        private void CircleLimitLinePointerControl_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateLimitPointerPath();
        }

        public double CurrentValue
        {
            get { return (double)GetValue(CurrentValueProperty); }
            set { SetValue(CurrentValueProperty, value); }
        }

        public CircleGaugeScale Scale
        {
            get { return (CircleGaugeScale)GetValue(ScaleProperty); }
            set { SetValue(ScaleProperty, value); }
        }

        public double PointerLength
        {
            get { return (double)GetValue(PointerLengthProperty); }
            set { SetValue(PointerLengthProperty, value); }
        }

        public double PointerWidth
        {
            get { return (double)GetValue(PointerWidthProperty); }
            set { SetValue(PointerWidthProperty, value); }
        }

        public Brush PointerFillColor
        {
            get { return (Brush)GetValue(PointerFillColorProperty); }
            set { SetValue(PointerFillColorProperty, value); }
        }

        public Brush PointerStrokeColor
        {
            get { return (Brush)GetValue(PointerStrokeColorProperty); }
            set { SetValue(PointerStrokeColorProperty, value); }
        }

        public double PointerStrokeThickness
        {
            get { return (double)GetValue(PointerStrokeThicknessProperty); }
            set { SetValue(PointerStrokeThicknessProperty, value); }
        }

        public LimitLineTypes LimitLineType
        {
            get { return (LimitLineTypes)GetValue(LimitLineTypeProperty); }
            set { SetValue(LimitLineTypeProperty, value); }
        }

        public double LimitPointLength
        {
            get { return (double)GetValue(LimitPointLengthProperty); }
            set { SetValue(LimitPointLengthProperty, value); }
        }

        private static void OnLimitPointLengthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CircleLimitLinePointerControl control = d as CircleLimitLinePointerControl;

            if (control != null)
            {
                control.UpdateLimitPointerPath();
            }
        }

        /// <summary>
        /// Replaces the Path's geometry with an open polyline of three segments: a horizontal line
        /// of LimitPointLength, a tick at its far end, then a diagonal back to the line. With the
        /// default length 30, HighLimit gives (0,0) to (30,0) to (30,7.5) to (20,0). HighHighLimit
        /// makes a taller, longer barb ending (30,10) to (15,0). The Low variants are the same
        /// shapes flipped vertically. For Unknown, or while the Path part is missing, the existing
        /// Data is left untouched.
        /// </summary>
        private void UpdateLimitPointerPath()
        {
            if (this.pointerPartPath != null)
            {
                if (this.LimitLineType == LimitLineTypes.HighLimit)
                {
                    var pathFigure = new PathFigure
                    {
                        StartPoint = new Point(0, 0),
                        IsClosed = false,
                        Segments = new PathSegmentCollection()
                    };
                    pathFigure.Segments.Add(new LineSegment(new Point(LimitPointLength, 0), true));
                    pathFigure.Segments.Add(new LineSegment(new Point(LimitPointLength, LimitPointLength / 4), true));
                    pathFigure.Segments.Add(new LineSegment(new Point(LimitPointLength * 2 / 3, 0), true));

                    this.pointerPartPath.Data = new PathGeometry(new List<PathFigure> { pathFigure });
                }
                else if (this.LimitLineType == LimitLineTypes.HighHighLimit)
                {
                    var pathFigure = new PathFigure
                    {
                        StartPoint = new Point(0, 0),
                        IsClosed = false,
                        Segments = new PathSegmentCollection()
                    };
                    pathFigure.Segments.Add(new LineSegment(new Point(LimitPointLength, 0), true));
                    pathFigure.Segments.Add(new LineSegment(new Point(LimitPointLength, LimitPointLength / 3), true));
                    pathFigure.Segments.Add(new LineSegment(new Point(LimitPointLength * 1 / 2, 0), true));

                    this.pointerPartPath.Data = new PathGeometry(new List<PathFigure> { pathFigure });
                }
                else if (this.LimitLineType == LimitLineTypes.LowLimit)
                {
                    // The low shapes start at y = LimitPointLength / 4 (or / 3) and draw the tick
                    // up to y = 0, mirroring the high shapes.
                    var pathFigure = new PathFigure
                    {
                        StartPoint = new Point(0, LimitPointLength / 4),
                        IsClosed = false,
                        Segments = new PathSegmentCollection()
                    };
                    pathFigure.Segments.Add(new LineSegment(new Point(LimitPointLength, LimitPointLength / 4), true));
                    pathFigure.Segments.Add(new LineSegment(new Point(LimitPointLength, 0), true));
                    pathFigure.Segments.Add(new LineSegment(new Point(LimitPointLength * 2 / 3, LimitPointLength / 4), true));

                    this.pointerPartPath.Data = new PathGeometry(new List<PathFigure> { pathFigure });
                }
                else if (this.LimitLineType == LimitLineTypes.LowLowLimit)
                {
                    var pathFigure = new PathFigure
                    {
                        StartPoint = new Point(0, LimitPointLength / 3),
                        IsClosed = false,
                        Segments = new PathSegmentCollection()
                    };
                    pathFigure.Segments.Add(new LineSegment(new Point(LimitPointLength, LimitPointLength / 3), true));
                    pathFigure.Segments.Add(new LineSegment(new Point(LimitPointLength, 0), true));
                    pathFigure.Segments.Add(new LineSegment(new Point(LimitPointLength * 1 / 2, LimitPointLength / 3), true));

                    this.pointerPartPath.Data = new PathGeometry(new List<PathFigure> { pathFigure });
                }
            }
        }

        /// <summary>
        /// This is the only place the two parts are fetched; Initialize then performs the first
        /// swing.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.pointerPart = this.GetTemplateChild("PART_Pointer") as Grid;
            this.pointerPartPath = this.GetTemplateChild("PART_PointerPath") as Path;

            Initialize();
        }

        /// <summary>
        /// Rebuilds the barb immediately, then requests a rotation refresh.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CircleLimitLinePointerControl control = d as CircleLimitLinePointerControl;

            if (control != null)
            {
                control.UpdateLimitPointerPath();
                control.Refresh();
            }
        }

        /// <summary>
        /// Moves the ScaleChanged subscription from the old scale to the new one; values that are
        /// not a GaugeScale are skipped. Assigning Scale does not itself call Refresh, so the
        /// pointer keeps its angle until another change arrives.
        /// </summary>
        private static void OnScalePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CircleLimitLinePointerControl control = d as CircleLimitLinePointerControl;

            if (control != null)
            {
                if (e.OldValue is GaugeScale)
                {
                    (e.OldValue as GaugeScale).ScaleChanged -= new EventHandler<EventArgs>(control.OnScaledChanged);
                }

                if (e.NewValue is GaugeScale)
                {
                    (e.NewValue as GaugeScale).ScaleChanged += new EventHandler<EventArgs>(control.OnScaledChanged);
                }
            }
        }

        private void OnScaledChanged(object sender, EventArgs e)
        {
            this.UpdateLimitPointerPath();
            Refresh();
        }

        /// <summary>
        /// Dispatcher.Invoke runs the work on the control's thread and blocks the caller until it
        /// finishes, as the dependency properties and the animation belong to that thread. Any
        /// exception from CalculateAngle or the animation is caught and dropped, leaving the
        /// pointer where it was.
        /// </summary>
        private void OnRefreshCurrentValue()
        {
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

        /// <summary>
        /// The worker is created on first use, and each call is forwarded to its Refresh method.
        /// </summary>
        public void Refresh()
        {
            if (this.refreshWorker == null)
            {
                this.refreshWorker = new RefreshWorker(new Action(this.OnRefreshCurrentValue));
            }

            if (this.refreshWorker != null)
            {
                this.refreshWorker.Refresh();
            }
        }

        /// <summary>
        /// Swings the pointer from 0 to the angle of Scale.MinValue. The flag is set before the
        /// Scale check, so if Scale is null on the first call the pointer first moves on a later
        /// Refresh.
        /// </summary>
        public void Initialize()
        {
            if (!this.isInitialized)
            {
                this.isInitialized = true;

                try
                {
                    if (this.Scale != null)
                    {
                        this.AnimatePointer(this.currentPointAngle, this.Scale.CalculateAngle(this.Scale.MinValue));
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Animates the Angle of the first child of the Grid's RenderTransform, which must be a
        /// TransformGroup starting with a RotateTransform, as PointerTransformConverter and
        /// YOffsetConverter build. Scale must be set, because the duration divides by its sweep
        /// angle.
        /// </summary>
        private void AnimatePointer(double oldAngle, double newAngle)
        {
            if (this.Scale != null)
            {
                // A NaN angle is replaced by the scale's start angle, so the pointer rests at the
                // start of the scale.
                newAngle = double.IsNaN(newAngle) ? this.Scale.ScaleStartAngle : newAngle;
            }

            if (this.pointerPart != null)
            {
                DoubleAnimation pointerAnimation = new DoubleAnimation();
                pointerAnimation.From = oldAngle;
                pointerAnimation.To = newAngle;
                // Duration grows with the distance covered, so a full sweep takes 800 ms; with
                // ScaleSweepAngle 270, going from 0 to 135 degrees gives 135 × 800 / 270 = 400 ms.
                double time = (Math.Abs(oldAngle - newAngle) * 800) / Scale.ScaleSweepAngle;
                pointerAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(time));

                Storyboard storyboard = new Storyboard();
                storyboard.Children.Add(pointerAnimation);
                Storyboard.SetTarget(pointerAnimation, pointerPart);
                Storyboard.SetTargetProperty(pointerAnimation, new PropertyPath("(Path.RenderTransform).(TransformGroup.Children)[0].(RotateTransform.Angle)"));

                // From is the last target rather than the angle on screen, so a new animation
                // started mid-flight jumps to the previous target first. An unchanged target
                // starts nothing and leaves currentPointAngle as it was.
                if (newAngle != oldAngle)
                {
                    this.currentPointAngle = newAngle;
                    storyboard.Begin();
                }
            }
        }
    }
}
