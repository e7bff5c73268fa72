/*
 * A WPF templated control that shows several horizontal bar pointers against one shared scale. The
 * static constructor registers the dependency properties for bar length, value range, division
 * counts, tick sizes and colours, and scale text. Once the template is applied, the scale part's
 * Scale object is pushed into every pointer in Sources. It is pushed again whenever the scale part
 * raises GaugeScaleChanged. Replacing Sources moves the collection-changed subscription to the new
 * collection, and pointers added later receive the shared scale if they have none. Each push ends
 * by raising PropertyChanged for "Sources".
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Welbetor.Dtm.EddlViewControl.DashBoard
{
    /// <summary>
    /// The template must supply these two named parts; OnApplyTemplate fetches both by name and
    /// sets their widths straight away.
    /// </summary>
    [TemplatePart(Name="PART_Pointers", Type = typeof(ItemsControl))]
    [TemplatePart(Name = "PART_Scale", Type = typeof(HorizontalBarGaugeScaleControl))]
    public class HorizontalMutilBarGaugeControl :Control,INotifyPropertyChanged
    {
        /// <summary>
        /// Both part fields stay null until OnApplyTemplate runs; UpdateBarLength and the Scale
        /// getter check them first, so before that they do nothing or return null.
        /// </summary>
        HorizontalBarGaugeScaleControl scalePart = null;
        ItemsControl barPart = null; 
        /// <summary>
        /// Every dependency property field is static readonly and assigned only here; the
        /// DefaultStyleKey override makes WPF look up the default style keyed by this type.
        /// </summary>
        static HorizontalMutilBarGaugeControl()
        {
            // Only BarLength has a change callback: with the default 200, the pointer list gets
            // width 168 (200 - 32) and the scale gets 136 (200 - 64).
            BarLengthProperty=DependencyProperty.Register("BarLength",typeof(double),typeof(HorizontalMutilBarGaugeControl),
                new PropertyMetadata(200.0,new PropertyChangedCallback(OnBarLengthChanged)));
            MinValueProperty=DependencyProperty.Register("MinValue",typeof(double),typeof(HorizontalMutilBarGaugeControl),new PropertyMetadata(0.0));
            MaxValueProperty=DependencyProperty.Register("MaxValue",typeof(double),typeof(HorizontalMutilBarGaugeControl),new PropertyMetadata(100.0));

            MajorDivisionCountProperty = DependencyProperty.Register("MajorDivisionCount", typeof(int), typeof(HorizontalMutilBarGaugeControl), new PropertyMetadata(5));
            MinorDivisionCountProperty = DependencyProperty.Register("MinorDivisionCount", typeof(int), typeof(HorizontalMutilBarGaugeControl), new PropertyMetadata(5));

            MajorScaleSizeProperty = DependencyProperty.Register("MajorScaleSize", typeof(Size), typeof(HorizontalMutilBarGaugeControl), new PropertyMetadata(new Size(10, 2)));
            MinorScaleSizeProperty = DependencyProperty.Register("MinorScaleSize", typeof(Size), typeof(HorizontalMutilBarGaugeControl), new PropertyMetadata(new Size(5, 1)));

            MajorScaleColorProperty = DependencyProperty.Register("MajorScaleColor", typeof(Brush), typeof(HorizontalMutilBarGaugeControl), new PropertyMetadata(Brushes.Black));
            MinorScaleColorProperty = DependencyProperty.Register("MinorScaleColor", typeof(Brush), typeof(HorizontalMutilBarGaugeControl), new PropertyMetadata(Brushes.Gray));

            ScaleTextColorProperty = DependencyProperty.Register("ScaleTextColor", typeof(Brush), typeof(HorizontalMutilBarGaugeControl), new PropertyMetadata(Brushes.Black));
            // The font defaults are read from the system message font once, when the type is
            // initialised.
            ScaleFontSizeProperty = DependencyProperty.Register("ScaleFontSize", typeof(double), typeof(HorizontalMutilBarGaugeControl), new PropertyMetadata(SystemFonts.MessageFontSize));
            ScaleFontFamilyProperty = DependencyProperty.Register("ScaleFontFamily", typeof(FontFamily), typeof(HorizontalMutilBarGaugeControl), new PropertyMetadata(SystemFonts.MessageFontFamily));

            // Sources defaults to null; the layout flags invalidate measure, arrange and render
            // only when the collection reference is replaced, not when items are added to it.
            SourcesProperty = DependencyProperty.Register("Sources", typeof(ObservableCollection<HorizontalBarGaugePointer>), typeof(HorizontalMutilBarGaugeControl), new FrameworkPropertyMetadata(null,
                 FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender,
                 new PropertyChangedCallback(OnSourcePropertyChanged)));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HorizontalMutilBarGaugeControl), new FrameworkPropertyMetadata(typeof(HorizontalMutilBarGaugeControl)));
        }


        /// <summary>
        /// Fetches both parts, applies the BarLength offsets, and subscribes to the scale part's
        /// change event. It then calls OnScaleChanged at once, so pointers already in Sources
        /// receive the new scale.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            scalePart = this.GetTemplateChild("PART_Scale") as HorizontalBarGaugeScaleControl;
            barPart = this.GetTemplateChild("PART_Pointers") as ItemsControl;
            barPart.Width = BarLength - 32;
            scalePart.Width = BarLength - 64;
            scalePart.GaugeScaleChanged += new System.EventHandler<System.EventArgs>(OnScaleChanged);
            OnScaleChanged(this, null);
        }

        /// <summary>
        /// If the template has not been applied yet, Scale is null here, so OnScaleChanged skips
        /// its loop and only raises the "Sources" notification.
        /// </summary>
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            OnScaleChanged(this, null);
        }

       


        public double BarLength
        {
            get
            {
                return (double)GetValue(BarLengthProperty);
            }
            set
            {
                SetValue(BarLengthProperty, value);
            }
        }
        public static readonly DependencyProperty BarLengthProperty;
        /// <summary>
        /// The callback is static and shared by all instances, so it recovers the owning control
        /// from d and ignores any other type.
        /// </summary>
        static void OnBarLengthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HorizontalMutilBarGaugeControl ctrl = d as HorizontalMutilBarGaugeControl;
            if (ctrl != null)
            {
                ctrl.UpdateBarLength();
            }
        }
        /// <summary>
        /// Does nothing until both parts exist; before that, OnApplyTemplate applies the same
        /// widths itself when it runs.
        /// </summary>
        void UpdateBarLength()
        {
            if (barPart != null && scalePart!= null)
            {
                barPart.Width = BarLength - 32;
                scalePart.Width = BarLength - 64;
               
            }
        }

        public double MinValue
        {
            get
            {
                return (double)GetValue(MinValueProperty);
            }
            set
            {
                SetValue(MinValueProperty, value);
            }
        }
        public static readonly DependencyProperty MinValueProperty;
        public double MaxValue
        {
            get
            {
                return (double)GetValue(MaxValueProperty);
            }
            set
            {
                SetValue(MaxValueProperty, value);
            }
        }
        public static readonly DependencyProperty MaxValueProperty;
        public int MajorDivisionCount
        {
            get
            {
                return (int)GetValue(MajorDivisionCountProperty);
            }
            set
            {
                SetValue(MajorDivisionCountProperty, value);
            }
        }
        public static readonly DependencyProperty MajorDivisionCountProperty;
        public int MinorDivisionCount
        {
            get
            {
                return (int)GetValue(MinorDivisionCountProperty);
            }
            set
            {
                SetValue(MinorDivisionCountProperty, value);
            }
        }
        public static readonly DependencyProperty MinorDivisionCountProperty;
        public Size MajorScaleSize
        {
            get
            {
                return (Size)GetValue(MajorScaleSizeProperty);
            }
            set
            {
                SetValue(MajorScaleSizeProperty, value);
            }
        }
        public static readonly DependencyProperty MajorScaleSizeProperty;
        public Size MinorScaleSize
        {
            get
            {
                return (Size)GetValue(MinorScaleSizeProperty);
            }
            set
            {
                SetValue(MinorScaleSizeProperty, value);
            }
        }
        public static readonly DependencyProperty MinorScaleSizeProperty;

        public Brush MajorScaleColor
        {
            get
            {
                return (Brush)GetValue(MajorScaleColorProperty);
            }
            set
            {
                SetValue(MajorScaleColorProperty, value);
            }
        }
        public static readonly DependencyProperty MajorScaleColorProperty;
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
        public static readonly DependencyProperty MinorScaleColorProperty;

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
        public static readonly DependencyProperty ScaleTextColorProperty;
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
        public static readonly DependencyProperty ScaleFontSizeProperty;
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
        public static readonly DependencyProperty ScaleFontFamilyProperty;


        /// <summary>
        /// Read-only and not a dependency property: it returns the scale part's own Scale, so
        /// changes to it reach pointers only through OnScaleChanged.
        /// </summary>
        public HorizontalBarGaugeScale Scale
        {
            get
            {
                if (scalePart != null)
                {
                    return scalePart.Scale;
                }
                return null;
            }
        }


        /// <summary>
        /// Hands the current scale to each pointer whose Scale differs from it, by clearing the
        /// pointer's Scale and then assigning the new one. Pointers that already hold it are left
        /// untouched.
        /// </summary>
        private void OnScaleChanged(object sender, System.EventArgs e)
        {
            HorizontalBarGaugeScale s = this.Scale;
            if (s != null && this.Sources != null)
            {
                foreach (var item in this.Sources)
                {
                    var currentScale = item.Scale;
                    if (currentScale != s)
                    {
                        item.Scale = null;
                        item.Scale = s;
                    }
                }
            }

            // Raised whether or not any pointer was reassigned, including when Scale or Sources is
            // null.
            NotifyPropertyChanged("Sources");
        }

        public ObservableCollection<HorizontalBarGaugePointer> Sources
        {
            get
            {
                return (ObservableCollection<HorizontalBarGaugePointer>)GetValue(SourcesProperty);
            }
            set
            {
                SetValue(SourcesProperty, value);
            }
        }
        public static readonly DependencyProperty SourcesProperty;
        /// <summary>
        /// When the collection is replaced, the old one is unsubscribed, and only those old
        /// pointers still bound to this control's scale are cleared; pointers holding another scale
        /// keep it. New pointers without a scale get ctrl.Scale, which is null before the template
        /// is applied; OnApplyTemplate's call to OnScaleChanged fills them in later.
        /// </summary>
        static void OnSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = d as HorizontalMutilBarGaugeControl;
            if (ctrl != null)
            {
                if (e.OldValue != null)
                {
                    var oldCollection = e.OldValue as INotifyCollectionChanged;
                    if (oldCollection != null)
                    {
                        // Removing a freshly created delegate works because delegate equality
                        // compares the target instance and the method.
                        oldCollection.CollectionChanged -= new NotifyCollectionChangedEventHandler(ctrl.Sources_CollectionChanged);
                    }
                    var list = e.OldValue as IList<HorizontalBarGaugePointer>;
                    if (list != null)
                    {
                        foreach (var item in list)
                        {
                            var pointer = item;
                            if (pointer.Scale == ctrl.Scale)
                            {
                                pointer.Scale = null;
                            }
                        }
                    }
                }
                if (e.NewValue != null)
                {
                    var newCollection = e.NewValue as INotifyCollectionChanged;
                    if (newCollection != null)
                    {
                        newCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(ctrl.Sources_CollectionChanged);
                    }
                    // The property type is ObservableCollection<HorizontalBarGaugePointer>, so
                    // this cast yields a list for any non-null value reaching this branch.
                    var list = e.NewValue as IList<HorizontalBarGaugePointer>;
                    foreach (var item in list)
                    {
                        var pointer = item;
                        if (pointer.Scale == null)
                        {
                            pointer.Scale = ctrl.Scale;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Only items in NewItems are handled (Add and Replace); removed items keep whatever scale
        /// they had, and a Reset carries no NewItems, so it changes nothing.
        /// </summary>
        void Sources_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (var item in e.NewItems)
                {
                    var barItem = item as HorizontalBarGaugePointer;
                    if (barItem != null && barItem.Scale == null)
                    {
                        barItem.Scale = this.Scale;
                    }
                }
            }

        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The handler is copied to a local first, so a subscriber removed between the null check
        /// and the call cannot make the invocation hit null.
        /// </summary>
        public void NotifyPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
