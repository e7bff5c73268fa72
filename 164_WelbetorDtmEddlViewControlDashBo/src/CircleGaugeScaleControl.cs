/*
 * Draws a circular gauge scale by adding rectangles for major and minor ticks and text blocks for
 * value labels to the template's PART_Scale grid, each placed outward from the grid's center along
 * an angle. Every registered dependency property shares one changed callback. That callback first
 * recomputes the drawn range and major division count from MinValue, MaxValue and
 * MajorDivisionCount, then clears and rebuilds all scale children, then raises GaugeScaleChanged.
 * The computed range lives in plain fields that DrawScale reads, and OnApplyTemplate draws with
 * whatever those fields hold at that moment. A reentrancy flag stops property changes made during
 * this work from starting a nested pass.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Welbetor.Dtm.EddlViewControl.DashBoard
{
    /// <summary>
    /// GaugeScaleControl
    /// </summary>
    [TemplatePart(Name = "PART_Scale", Type = typeof(Grid))]
    public class CircleGaugeScaleControl : System.Windows.Controls.Control
    {
        #region define gauge property
        /// <summary>
        /// Min value
        /// </summary>
        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register("MinValue", typeof(double), typeof(CircleGaugeScaleControl),
                new PropertyMetadata(0.0,
                    new PropertyChangedCallback(OnRangeValuePropertyChanged),
                    new CoerceValueCallback(OnMinValueCoerceValueCallback)));
        /// <summary>
        /// Max value
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(double), typeof(CircleGaugeScaleControl),
                new PropertyMetadata(100.0,
                    new PropertyChangedCallback(OnRangeValuePropertyChanged),
                    new CoerceValueCallback(OnMaxValueCoerceValueCallback)));
        /// <summary>
        /// Gauge start angle
        /// </summary>
        public static readonly DependencyProperty ScaleStartAngleProperty
            = DependencyProperty.Register("ScaleStartAngle", typeof(double), typeof(CircleGaugeScaleControl),
                new PropertyMetadata(120.0,
                    new PropertyChangedCallback(OnRangeValuePropertyChanged)));
        /// <summary>
        /// Gauge sweep angle
        /// </summary>
        public static readonly DependencyProperty ScaleSweepAngleProperty
            = DependencyProperty.Register("ScaleSweepAngle", typeof(double), typeof(CircleGaugeScaleControl),
                new PropertyMetadata(300.0,
                    new PropertyChangedCallback(OnRangeValuePropertyChanged)));
        /// <summary>
        /// Scale Radius
        /// </summary>
        public static readonly DependencyProperty ScaleRadiusProperty =
            DependencyProperty.Register("ScaleRadius", typeof(double), typeof(CircleGaugeScaleControl),
                new PropertyMetadata(180.0,
                    new PropertyChangedCallback(OnRangeValuePropertyChanged)));
        /// <summary>
        /// ScaleLabelRadius
        /// </summary>
        public static readonly DependencyProperty ScaleLabelRadiusProperty =
            DependencyProperty.Register("ScaleLabelRadius", typeof(double), typeof(CircleGaugeScaleControl),
                new PropertyMetadata(160.0,
                    new PropertyChangedCallback(OnRangeValuePropertyChanged)));
        /// <summary>
        /// Major division count
        /// </summary>
        public static readonly DependencyProperty MajorDivisionCountProperty
            = DependencyProperty.Register("MajorDivisionCount", typeof(int), typeof(CircleGaugeScaleControl),
                new PropertyMetadata(10,
                    new PropertyChangedCallback(OnRangeValuePropertyChanged)));
        /// <summary>
        /// Minor division count
        /// </summary>
        public static readonly DependencyProperty MinorDivisionCountProperty
            = DependencyProperty.Register("MinorDivisionCount", typeof(int), typeof(CircleGaugeScaleControl),
                new PropertyMetadata(5,
                    new PropertyChangedCallback(OnRangeValuePropertyChanged)));
        /// <summary>
        /// Major scale size
        /// </summary>
        public static readonly DependencyProperty MajorScaleSizeProperty =
            DependencyProperty.Register("MajorScaleSize", typeof(Size), typeof(CircleGaugeScaleControl),
                new PropertyMetadata(new Size(10, 3),
                    new PropertyChangedCallback(OnRangeValuePropertyChanged)));
        /// <summary>
        /// Minor Scale size
        /// </summary>
        public static readonly DependencyProperty MinorScaleSizeProperty =
            DependencyProperty.Register("MinorScaleSize", typeof(Size), typeof(CircleGaugeScaleControl),
                new PropertyMetadata(new Size(5, 2),
                    new PropertyChangedCallback(OnRangeValuePropertyChanged)));
        /// <summary>
        /// Major division color
        /// </summary>
        public static readonly DependencyProperty MajorScaleColorProperty
            = DependencyProperty.Register("MajorScaleColor", typeof(Brush), typeof(CircleGaugeScaleControl),
                new PropertyMetadata(Brushes.LightGray,
                    new PropertyChangedCallback(OnRangeValuePropertyChanged)));
        /// <summary>
        /// Minor division color
        /// </summary>
        public static readonly DependencyProperty MinorScaleColorProperty
            = DependencyProperty.Register("MinorScaleColor", typeof(Brush), typeof(CircleGaugeScaleControl),
                new PropertyMetadata(Brushes.Gray,
                    new PropertyChangedCallback(OnRangeValuePropertyChanged)));
        /// <summary>
        /// Scale text color
        /// </summary>
        public static readonly DependencyProperty ScaleTextColorProperty
            = DependencyProperty.Register("ScaleTextColor", typeof(Brush), typeof(CircleGaugeScaleControl),
                new PropertyMetadata(Brushes.Black,
                    new PropertyChangedCallback(OnRangeValuePropertyChanged)));
        /// <summary>
        /// Scale font size
        /// </summary>
        public static readonly DependencyProperty ScaleFontSizeProperty
            = DependencyProperty.Register("ScaleFontSize", typeof(double), typeof(CircleGaugeScaleControl),
                new PropertyMetadata(SystemFonts.MessageFontSize,
                    new PropertyChangedCallback(OnRangeValuePropertyChanged)));
        /// <summary>
        /// Scale font family
        /// </summary>
        public static readonly DependencyProperty ScaleFontFamilyProperty
            = DependencyProperty.Register("ScaleFontFamily", typeof(FontFamily), typeof(CircleGaugeScaleControl),
                new PropertyMetadata(SystemFonts.MessageFontFamily,
                    new PropertyChangedCallback(OnRangeValuePropertyChanged)));
        /// <summary>
        /// Show major division tick
        /// </summary>
        public static readonly DependencyProperty ShowMajorTickProperty = DependencyProperty.Register("ShowMajorTick", typeof(bool), typeof(CircleGaugeScaleControl), new PropertyMetadata(true, new PropertyChangedCallback(OnRangeValuePropertyChanged)));
        /// <summary>
        /// Show minor division tick
        /// </summary>
        public static readonly DependencyProperty ShowMinorTickProperty = DependencyProperty.Register("ShowMinorTick", typeof(bool), typeof(CircleGaugeScaleControl), new PropertyMetadata(true, new PropertyChangedCallback(OnRangeValuePropertyChanged)));
        /// <summary>
        /// Show major division text
        /// </summary>
        public static readonly DependencyProperty ShowMajyorTickTextProperty = DependencyProperty.Register("ShowMajyorTickText", typeof(bool), typeof(CircleGaugeScaleControl), new PropertyMetadata(true, new PropertyChangedCallback(OnRangeValuePropertyChanged)));
        #endregion
        /// <summary>
        /// GaugeScaleControl's static constructor
        /// </summary>
        static CircleGaugeScaleControl()
        {
            // Sets the default style key to this type, so the style keyed to it supplies the
            // control template; OnApplyTemplate expects that template to contain a Grid named
            // PART_Scale, and without one nothing is drawn.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CircleGaugeScaleControl), new FrameworkPropertyMetadata(typeof(CircleGaugeScaleControl)));                     
        }

        #region properties

        /// <summary>
        /// Min value 
        /// </summary>
        public double MinValue
        {
            get { return (double)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        /// <summary>
        /// Max value
        /// </summary>
        public double MaxValue
        {
            get { return (double)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        /// <summary>
        /// Coerces MinValue: a finite double passes unchanged, while NaN, either infinity or a
        /// non-double value falls back to 0, so OptimizeScaleRange works with finite bounds.
        /// </summary>
        static object OnMinValueCoerceValueCallback(DependencyObject d, object baseValue)
        {
            return OnRangeValueCoerceValueCallback(d, baseValue, 0);
        }

        /// <summary>
        /// Max value coerce callback
        /// </summary>
        /// <param name="d">DependencyObject</param>
        /// <param name="baseValue">base value</param>
        /// <returns>coerce value</returns>
        static object OnMaxValueCoerceValueCallback(DependencyObject d, object baseValue)
        {
            // Same rule for MaxValue with 100 as the fallback; neither callback compares the two
            // bounds, so MinValue may exceed MaxValue until OptimizeScaleRange orders them.
            return OnRangeValueCoerceValueCallback(d, baseValue, 100);
        }

        /// <summary>
        /// Value coerce callback
        /// </summary>
        /// <param name="d">DependencyObject</param>
        /// <param name="baseValue">base value</param>
        /// <param name="defaultValue">default value to use if baseValue value is invalide</param>
        /// <returns>coerce value</returns>
        static object OnRangeValueCoerceValueCallback(DependencyObject d, object baseValue, double defaultValue)
        {
            // Only non-finite values are rejected, so NaN becomes defaultValue while a very large
            // finite number such as -1e300 is kept as is.
            if (baseValue is double)
            {
                double temp = (double)baseValue;
                if (!double.IsNaN(temp) && !double.IsInfinity(temp))
                {
                    return baseValue;
                }
            }
            return defaultValue;           
        }

        /// <summary>
        /// Start angle
        /// </summary>
        public double ScaleStartAngle
        {
            get { return (double)GetValue(ScaleStartAngleProperty); }
            set 
            { 
                SetValue(ScaleStartAngleProperty, value);
                // This field is updated only when the angle is assigned through this wrapper, not
                // when a binding, style or direct SetValue changes ScaleStartAngle.
                currentPointAngle = value;
            }
        }

        /// <summary>
        /// Sweep angle
        /// </summary>
        public double ScaleSweepAngle
        {
            get { return (double)GetValue(ScaleSweepAngleProperty); }
            set { SetValue(ScaleSweepAngleProperty, value); }
        }

        /// <summary>
        /// ScaleRadius
        /// </summary>
        public double ScaleRadius
        {
            get { return (double)GetValue(ScaleRadiusProperty); }
            set { SetValue(ScaleRadiusProperty, value); }
        }

        /// <summary>
        /// Scale labaelt radius
        /// </summary>
        public double ScaleLabelRadius
        {
            get { return (double)GetValue(ScaleLabelRadiusProperty); }
            set { SetValue(ScaleLabelRadiusProperty, value); }
        }

        /// <summary>
        /// Major division count
        /// </summary>
        public int MajorDivisionCount
        {
            get { return (int)GetValue(MajorDivisionCountProperty); }
            set { SetValue(MajorDivisionCountProperty, value); }
        }

        /// <summary>
        /// Actual major divsion count
        /// </summary>
        public int ActualMajorDivisionCount
        {
            // Holds the division count chosen by OptimizeScaleRange, which can differ from
            // MajorDivisionCount; assigning it directly does not redraw, and the next property
            // change overwrites it.
            get { return actualMajorDivisionCount; }
            set { actualMajorDivisionCount = value; }
        }

        /// <summary>
        /// Minor division count
        /// </summary>
        public int MinorDivisionCount
        {
            get { return (int)GetValue(MinorDivisionCountProperty); }
            set { SetValue(MinorDivisionCountProperty, value); }
        }

        /// <summary>
        /// Major scale size
        /// </summary>
        public Size MajorScaleSize
        {
            get { return (Size)GetValue(MajorScaleSizeProperty); }
            set { SetValue(MajorScaleSizeProperty, value); }
        }

        /// <summary>
        /// Minor scale size
        /// </summary>
        public Size MinorScaleSize
        {
            get { return (Size)GetValue(MinorScaleSizeProperty); }
            set { SetValue(MinorScaleSizeProperty, value); }
        }

        /// <summary>
        /// Major scale color
        /// </summary>
        public Brush MajorScaleColor
        {
            get { return (Brush)GetValue(MajorScaleColorProperty); }
            set { SetValue(MajorScaleColorProperty, value); }
        }

        /// <summary>
        /// Minor scale color
        /// </summary>
        public Brush MinorScaleColor
        {
            get { return (Brush)GetValue(MinorScaleColorProperty); }
            set { SetValue(MinorScaleColorProperty, value); }
        }

        /// <summary>
        /// Scale brush
        /// </summary>
        public Brush ScaleTextColor
        {
            get { return (Brush)GetValue(ScaleTextColorProperty); }
            set { SetValue(ScaleTextColorProperty, value); }
        }

        /// <summary>
        /// Scale font size
        /// </summary>
        public double ScaleFontSize
        {
            get { return (double)GetValue(ScaleFontSizeProperty); }
            set { SetValue(ScaleFontSizeProperty, value);}
        }

        /// <summary>
        /// scale font family
        /// </summary>
        public FontFamily ScaleFontFamily
        {
            get { return (FontFamily)GetValue(ScaleFontFamilyProperty); }
            set { SetValue(ScaleFontFamilyProperty, value); }
        }

        /// <summary>
        /// Show major tick
        /// </summary>
        public bool ShowMajorTick
        {
            get { return (bool)GetValue(ShowMajorTickProperty); }
            set { SetValue(ShowMajorTickProperty, value); }
        }

        /// <summary>
        /// Show minor tick
        /// </summary>
        public bool ShowMinorTick
        {
            get { return (bool)GetValue(ShowMinorTickProperty); }
            set { SetValue(ShowMinorTickProperty, value); }
        }

        /// <summary>
        /// Show major tick text
        /// </summary>
        public bool ShowMajyorTickText
        {
            get { return (bool)GetValue(ShowMajyorTickTextProperty); }
            set { SetValue(ShowMajyorTickTextProperty, value); }
        }

        #endregion

        /// <summary>
        /// Apply template
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // If the template has no element by this name or it is not a Grid, scalePart stays
            // null and DrawScale returns without drawing.
            this.scalePart = this.GetTemplateChild("PART_Scale") as Grid;
            // OptimizeScaleRange is not called here, so if no property has changed yet the first
            // draw uses the field defaults of 0 to 100 with 10 divisions.
            this.DrawScale();
        }

        /// <summary>
        /// Optimize range
        /// </summary>
        void OptimizeScaleRange()
        {
            // The two lines order the bounds: MinValue 50 with MaxValue 20 gives min 20 and max
            // 50.
            double min = MinValue < MaxValue ? MinValue : MaxValue;
            double max = MaxValue > MinValue ? MaxValue : MinValue;
            // double.Epsilon is the smallest positive double, so only exactly equal bounds match;
            // bounds of 5 and 5 are widened to 5 to 105 so the span is not zero.
            if (Math.Abs(min - max) < double.Epsilon)
            {
                max = min + 100;
            }
            // Easy_wilk_ext receives the ordered bounds and the requested major division count,
            // and its bool result says whether the start, end and step it writes out are to be
            // used.
            WilkinsonExtended we = new WilkinsonExtended();
            double ds, de, dstep;
            // On success the returned start, end and step replace the bounds. The count is the
            // span divided by the step, rounded to the nearest whole number. For 0..100 with a step of 20, the count is 5.
            // For a span of 100 with a step of 30, it is 3.
            if (we.Easy_wilk_ext(min, max, MajorDivisionCount, -1, out ds, out de, out dstep))
            {
                ScaleMinValue = ds;
                ScaleMaxValue = de;
                ActualMajorDivisionCount = (int)Math.Round((de - ds) / dstep);
            }
            else
            {
                // Here the scale uses the requested range and division count.
                ScaleMinValue = min;
                ScaleMaxValue = max;
                ActualMajorDivisionCount = MajorDivisionCount;
            }
        }

        /// <summary>
        /// Draw scale
        /// </summary>
        void DrawScale()
        {
            // Stays null until OnApplyTemplate finds PART_Scale; property changes that arrive
            // earlier still update the cached range but draw nothing.
            if (this.scalePart == null)
            {
                return;
            }
            // Each call rebuilds the whole scale, so the previous ticks and labels must be removed
            // first or they would stack under the new ones.
            this.scalePart.Children.Clear();            

            // With the defaults, a sweep of 300 and 10 divisions give 30 degrees per major step,
            // and a 0 to 100 range gives 10 units per step.
            double tickAngle = ScaleSweepAngle / ActualMajorDivisionCount;
            double tickValue = (ScaleMaxValue - ScaleMinValue) / ActualMajorDivisionCount;
            double value = ScaleMinValue;
            // Trace with start 120 and sweep 300: the loop runs at 120, 150 and so on up to 390,
            // drawing labels 0 through 90 and the minor ticks after each; 420 fails the strict
            // test, so the end tick is drawn below. Angles follow the screen convention where 0
            // points right and angles grow clockwise, so 120 is lower left and 420, the same as
            // 60, is lower right.
            for (double angle = ScaleStartAngle; angle < ScaleStartAngle + ScaleSweepAngle; angle += tickAngle)
            {
                this.DrawMajorDegree(value, angle);
                this.DrawMinorDegree(tickAngle, angle);
                value = value + tickValue;
            }
            // After the loop, value has moved one step past the last drawn label, to 100 in the
            // trace above, and the closing major tick goes at exactly start plus sweep when that
            // value does not exceed ScaleMaxValue.
            if (value <= ScaleMaxValue)
            {
                this.DrawMajorDegree(value, ScaleStartAngle + ScaleSweepAngle);
            }
        }


        /// <summary>
        /// Draw minor degree
        /// </summary>
        /// <param name="majorTickAngle">major tick angle</param>
        /// <param name="majorAngle">major angle</param>
        void DrawMinorDegree(double majorTickAngle, double majorAngle)
        {
            // Splits one major step evenly: 30 degrees with MinorDivisionCount 5 gives 6 degrees
            // per minor step.
            double tickAngle = majorTickAngle / this.MinorDivisionCount;
            double maxAngle = majorAngle + majorTickAngle;
            // The clamp keeps minor ticks inside the sweep when a full major step would run past
            // its end.
            if (maxAngle > ScaleStartAngle + ScaleSweepAngle)
            {
                maxAngle = ScaleStartAngle + ScaleSweepAngle;
            }

            // Starts one minor step after the major tick and stops before the next one, so major
            // positions are skipped: with the numbers above it draws at 126, 132, 138 and 144,
            // four ticks for five divisions.
            for (double angle = majorAngle + tickAngle; angle < maxAngle; angle = angle + tickAngle)
            {
                double angleRadian = angle * Math.PI / 180.0;
                // The rectangle starts centered in the grid; the rotation, applied about its own
                // center, turns its width along the radius, and the translation then moves it out
                // to ScaleRadius at that angle. Offsets are truncated to whole pixels: at 90
                // degrees with radius 180 the offset is (0, 180), straight down.
                var trGrp = new TransformGroup()
                {
                    Children = 
                     {
                        new RotateTransform(angle),
                        new TranslateTransform() 
                        {
                            X = (int)(ScaleRadius * Math.Cos(angleRadian)),
                            Y = (int)(ScaleRadius * Math.Sin(angleRadian))
                        }
                    }
                };
                // ShowMinorTick controls only these rectangles; the major tick angles and labels
                // are unaffected.
                if (ShowMinorTick)
                {
                    var innerTick = new Rectangle()
                    {
                        Height = MinorScaleSize.Height,
                        Width = MinorScaleSize.Width,
                        Fill = MinorScaleColor,
                        HorizontalAlignment = HorizontalAlignment.Center,
                        VerticalAlignment = VerticalAlignment.Center,
                        RenderTransformOrigin = new Point(0.5, 0.5),
                        RenderTransform = trGrp,
                        SnapsToDevicePixels = true
                    };
                    this.scalePart.Children.Add(innerTick);
                }                
            }
        }

        /// <summary>
        /// Draw major degree
        /// </summary>
        /// <param name="value">scale value</param>
        /// <param name="angle">angle</param>
        void DrawMajorDegree(double value, double angle)
        {
            double angleRandian = angle * Math.PI / 180.0;

            // Placement matches the minor ticks, but the size comes from MajorScaleSize, 10 by 3
            // by default against 5 by 2 for a minor tick.
            var trGrp = new TransformGroup()
            {
                Children = 
                {
                    new RotateTransform(angle),
                    new TranslateTransform() 
                    {
                        X = (int)(ScaleRadius * Math.Cos(angleRandian)),
                        Y = (int)(ScaleRadius * Math.Sin(angleRandian))
                    }
                }
            };

            if (ShowMajorTick)
            {
                var majorTick = new Rectangle()
                {
                    Height = MajorScaleSize.Height,
                    Width = MajorScaleSize.Width,
                    Fill = MajorScaleColor,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    RenderTransformOrigin = new Point(0.5,0.5),
                    RenderTransform = trGrp,
                    SnapsToDevicePixels = true
                };

                this.scalePart.Children.Add(majorTick);
            }

            // Labels are independent of ShowMajorTick, since each flag controls only its own
            // element.
            if (ShowMajyorTickText)
            {
                // The label is translated but not rotated, so its text stays upright, and it sits
                // at ScaleLabelRadius, 160 by default, inside the 180 tick radius. NaN is shown as
                // an empty label; other values use ToString with the current culture and no fixed
                // format.
                var tText = new TextBlock()
                {
                    Text = double.IsNaN(value) ? "" : value.ToString(),
                    Foreground = ScaleTextColor,
                    FontFamily = ScaleFontFamily,
                    FontSize = ScaleFontSize,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    RenderTransformOrigin = new Point(0.5, 0.5),
                    RenderTransform = new TranslateTransform()
                    {
                        X = (int)(ScaleLabelRadius * Math.Cos(angleRandian)),
                        Y = (int)(ScaleLabelRadius * Math.Sin(angleRandian))
                    }
                };

                this.scalePart.Children.Add(tText);
            }

            
        }


        /// <summary>
        /// Property changed callback
        /// </summary>
        /// <param name="d">Dependency object</param>
        /// <param name="e">Event args</param>
        static void OnRangeValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The as-cast and null check make the callback ignore any object that is not this
            // control.
            CircleGaugeScaleControl gauge = d as CircleGaugeScaleControl;
            if (gauge != null)
            {
                // isNotifing blocks reentry: if code run by the steps below, such as a
                // GaugeScaleChanged handler, sets another of these properties, that nested
                // callback returns at once and the change is drawn only on the next outer change.
                if (gauge.isNotifing == false)
                {
                    gauge.isNotifing = true;
                    try
                    {
                        // The order is required: the range and division count must be recomputed
                        // before DrawScale reads them, and listeners are told only after the new
                        // scale is in place.
                        gauge.OptimizeScaleRange();
                        gauge.DrawScale();
                        gauge.OnScaleChanged();
                    }
                    catch (Exception)
                    {
                    }
                    
                    // The reset comes after the catch, so the guard is released for later changes
                    // even when one of the steps throws.
                    gauge.isNotifing = false;
                }
            }
        }

        /// <summary>
        /// GaugeScaleeChanged
        /// </summary>
        public EventHandler<EventArgs> GaugeScaleChanged = null;

        /// <summary>
        /// Notify gauge scale changed
        /// </summary>
        void OnScaleChanged()
        {
            // GaugeScaleChanged is a public delegate field rather than an event, so outside code
            // can also assign or invoke it; the null check skips the call when no handler is
            // attached.
            if (GaugeScaleChanged != null)
            {
                GaugeScaleChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Actual scale min value
        /// </summary>
        public double ScaleMinValue
        {
            // Written by OptimizeScaleRange; assigning it directly does not redraw, and the next
            // property change overwrites it.
            get { return scaleMinValue; }
            set { scaleMinValue = value; }
        }


        /// <summary>
        /// Actual scale max value
        /// </summary>
        public double ScaleMaxValue
        {
            get { return scaleMaxValue; }
            set { scaleMaxValue = value; }
        }

        /// <summary>
        /// Scale
        /// </summary>
        public CircleGaugeScale Scale
        {
            get 
            {
                // The instance is created on first read and reused; each read copies the current
                // values into that same object, so a reference kept from an earlier read is
                // refreshed only when Scale is read again.
                if (scale == null)
                {
                    scale = new CircleGaugeScale();
                }

                // These are the bounds computed by OptimizeScaleRange, not the requested MinValue
                // and MaxValue.
                scale.MinValue = ScaleMinValue;
                scale.MaxValue = ScaleMaxValue;
                scale.ScaleStartAngle = ScaleStartAngle;
                scale.ScaleSweepAngle = ScaleSweepAngle;

                return scale;
            }
        }
        /// <summary>
        /// Created lazily by the Scale getter.
        /// </summary>
        CircleGaugeScale scale;



        /// <summary>
        /// ScalePart
        /// </summary>
        System.Windows.Controls.Grid scalePart = null;


        /// <summary>
        /// Cache of the actual value of dividing the scale
        /// </summary>
        int actualMajorDivisionCount = 10;        

        /// <summary>
        /// 現在のポインターの角度
        /// </summary>
        double currentPointAngle = 0;

        /// cache of the actual scale value
        double scaleMinValue = 0; 

        /// <summary>
        /// Together with scaleMinValue, these defaults give the 0 to 100 range used before any
        /// property change.
        /// </summary>
        double scaleMaxValue = 100;  


        /// <summary>
        /// 通知中であるかどうか
        /// </summary>
        bool isNotifing = false;        
    }
}
