/*
 * Implements a WPF templated control that draws several bar pointers and several limit-line
 * pointers against one shared scale. Dependency properties hold the range, tick, text and
 * bar-length settings, and the template parts found in OnApplyTemplate are sized from BarLength
 * and resized whenever it changes. The scale object is read from the PART_Scale element, so
 * pointers can only receive a real scale after the template is applied. Collection swaps and added
 * items hand the current Scale to pointers that have none, and OnScaleChanged rebinds both
 * collections whenever the scale part reports a change. Change notices for Sources and LimitLines
 * go out through a lock-free INotifyPropertyChanged implementation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Welbetor.Dtm.EddlViewControl.DashBoard
{
    /// <summary>
    /// Names and types of the template elements; OnApplyTemplate fetches each by these exact names
    /// with an as-cast, so a part with another type is treated as absent.
    /// </summary>
    [TemplatePart(Name = "PART_Pointers", Type = typeof(ItemsControl))]
    [TemplatePart(Name = "PART_Scale", Type = typeof(BarGaugeScaleControl))]
    [TemplatePart(Name = "PART_LimitLinesPointer", Type = typeof(ItemsControl))]
    [TemplatePart(Name = "PART_LimitLines", Type = typeof(ItemsControl))]
    public class MutilBarGaugeControl : Control, INotifyPropertyChanged
    {
        /// <summary>
        /// Total bar length with a default of 200; its callback resizes the parts, which are sized
        /// as offsets of this value, so 200 yields 168 for the pointer and limit-line lists and 136
        /// for the scale.
        /// </summary>
        public static readonly DependencyProperty BarLengthProperty =
            DependencyProperty.Register("BarLength",
                typeof(double),
                typeof(MutilBarGaugeControl),
                new PropertyMetadata(200.0,
                    OnBarLengthChanged));
        /// <summary>
        /// Lower end of the range; like the other plain settings below, no change callback is
        /// registered, so changing it does not resize parts or rebind pointers here.
        /// </summary>
        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register("MinValue",
                typeof(double),
                typeof(MutilBarGaugeControl),
                new PropertyMetadata(0.0));

        /// <summary>
        /// Upper end of the range, defaulting to 100, stored without a change callback.
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue",
                typeof(double),
                typeof(MutilBarGaugeControl),
                new PropertyMetadata(100.0));

        /// <summary>
        /// Number of major divisions, default 5, stored without validation, so zero or negative
        /// values are accepted as given.
        /// </summary>
        public static readonly DependencyProperty MajorDivisionCountProperty =
            DependencyProperty.Register("MajorDivisionCount",
                typeof(int),
                typeof(MutilBarGaugeControl),
                new PropertyMetadata(5));

        public static readonly DependencyProperty MinorDivisionCountProperty =
            DependencyProperty.Register("MinorDivisionCount",
                typeof(int),
                typeof(MutilBarGaugeControl),
                new PropertyMetadata(5));

        /// <summary>
        /// Size of a major tick, default width 10 and height 2.
        /// </summary>
        public static readonly DependencyProperty MajorScaleSizeProperty =
            DependencyProperty.Register("MajorScaleSize",
                typeof(Size),
                typeof(MutilBarGaugeControl),
                new PropertyMetadata(new Size(10.0, 2.0)));

        /// <summary>
        /// Size of a minor tick, default width 5 and height 1, half the major tick in each
        /// dimension.
        /// </summary>
        public static readonly DependencyProperty MinorScaleSizeProperty =
            DependencyProperty.Register("MinorScaleSize",
                typeof(Size),
                typeof(MutilBarGaugeControl),
                new PropertyMetadata(new Size(5.0, 1.0)));

        public static readonly DependencyProperty MajorScaleColorProperty =
            DependencyProperty.Register("MajorScaleColor",
                typeof(Brush),
                typeof(MutilBarGaugeControl),
                new PropertyMetadata(Brushes.Black));

        public static readonly DependencyProperty MinorScaleColorProperty =
            DependencyProperty.Register("MinorScaleColor",
                typeof(Brush),
                typeof(MutilBarGaugeControl),
                new PropertyMetadata(Brushes.Gray));

        public static readonly DependencyProperty ScaleTextColorProperty =
            DependencyProperty.Register("ScaleTextColor",
                typeof(Brush),
                typeof(MutilBarGaugeControl),
                new PropertyMetadata(Brushes.Black));

        /// <summary>
        /// The default is read from SystemFonts once, when the static fields are initialized, so
        /// later system font changes do not alter this metadata default.
        /// </summary>
        public static readonly DependencyProperty ScaleFontSizeProperty =
            DependencyProperty.Register("ScaleFontSize",
                typeof(double),
                typeof(MutilBarGaugeControl),
                new PropertyMetadata(SystemFonts.MessageFontSize));

        public static readonly DependencyProperty ScaleFontFamilyProperty =
            DependencyProperty.Register("ScaleFontFamily",
                typeof(FontFamily),
                typeof(MutilBarGaugeControl),
                new PropertyMetadata(SystemFonts.MessageFontFamily));

        /// <summary>
        /// No metadata is given, so the default value is null until a unit text is set.
        /// </summary>
        public static readonly DependencyProperty UnitTextProperty =
            DependencyProperty.Register("UnitText",
                typeof(string),
                typeof(MutilBarGaugeControl));

        public static readonly DependencyProperty UnitTextColorProperty =
            DependencyProperty.Register("UnitTextColor",
                typeof(Brush),
                typeof(MutilBarGaugeControl),
                new PropertyMetadata(Brushes.DarkGray));

        public static readonly DependencyProperty UnitTextFontSizeProperty =
            DependencyProperty.Register("UnitTextFontSize",
                typeof(double),
                typeof(MutilBarGaugeControl),
                new PropertyMetadata(SystemFonts.CaptionFontSize));

        public static readonly DependencyProperty UnitTextFontFamilyProperty =
            DependencyProperty.Register("UnitTextFontFamily",
                typeof(FontFamily),
                typeof(MutilBarGaugeControl),
                new PropertyMetadata(SystemFonts.CaptionFontFamily));

        #region Method
        /// <summary>
        /// Sources and LimitLines are registered here with change callbacks and the AffectsMeasure,
        /// AffectsArrange and AffectsRender flags, so replacing either collection invalidates
        /// layout and drawing; the default style key override makes the theme style keyed on this
        /// type supply the template.
        /// </summary>
        static MutilBarGaugeControl()
        {
            // Default is null, so Sources stays null until a collection is assigned, and code
            // reading it must allow for that.
            SourcesProperty = DependencyProperty.Register("Sources",
                typeof(ObservableCollection<BarGaugePointer>),
                typeof(MutilBarGaugeControl),
                new FrameworkPropertyMetadata(null,
                        FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender,
                        new PropertyChangedCallback(OnSourcePropertyChanged)));


            LimitLinesProperty = DependencyProperty.Register("LimitLines",
                typeof(ObservableCollection<BarLimitLinePointer>),
                typeof(MutilBarGaugeControl),
                new FrameworkPropertyMetadata(null,
                        FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender,
                        new PropertyChangedCallback(OnLimitSourcePropertyChanged)));

            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(MutilBarGaugeControl),
                new FrameworkPropertyMetadata(typeof(MutilBarGaugeControl)));
        }

        /// <summary>
        /// Cached template parts; all are null until OnApplyTemplate runs and stay null for any
        /// part the template does not supply.
        /// </summary>
        BarGaugeScaleControl scalePart = null;
        ItemsControl barPart = null;
        ItemsControl limitLine = null;
        ItemsControl limitLinePointer = null;
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.scalePart = this.GetTemplateChild("PART_Scale") as BarGaugeScaleControl;
            this.barPart = this.GetTemplateChild("PART_Pointers") as ItemsControl;
            this.limitLine = this.GetTemplateChild("PART_LimitLines") as ItemsControl;
            this.limitLinePointer = this.GetTemplateChild("PART_LimitLinesPointer") as ItemsControl;

            // The pointer and limit-line lists are 32 shorter than BarLength and the scale 64
            // shorter, keeping the scale inset within the bar area; for BarLength 300 that gives
            // 268 and 236.
            barPart.Height = BarLength - 32;
            if (null != limitLine)
            {
                limitLine.Height = BarLength - 32;
            }
            if (null != limitLinePointer)
            {
                limitLinePointer.Height = BarLength - 32;
            }
            scalePart.Height = BarLength - 64;
            // Subscribes to the scale part and then runs the handler once directly, so pointers
            // already in Sources and LimitLines are bound to the newly found scale without waiting
            // for a change event.
            this.scalePart.GaugeScaleChanged += OnScaleChanged;
            OnScaleChanged(this, null);
        }
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // When the template has not been applied yet, scalePart is null and Scale returns
            // null, so this call only raises the Sources and LimitLines notifications.
            OnScaleChanged(this, null);
        }

        #endregion
        #region public Method
        public double BarLength
        {
            get { return (double)this.GetValue(BarLengthProperty); }
            set
            {

                this.SetValue(BarLengthProperty, value);
            }
        }
        /// <summary>
        /// Dependency property callback; it forwards to the instance so the parts are resized each
        /// time BarLength is set to a new value.
        /// </summary>
        private static void OnBarLengthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MutilBarGaugeControl gaugecontrl = d as MutilBarGaugeControl;
            if (null != gaugecontrl)
            {
                gaugecontrl.UpdateBarLength();
            }
        }
        /// <summary>
        /// Resizes only parts that exist; before the template is applied every field is null and
        /// nothing happens, and OnApplyTemplate later applies the same offsets. Limit-line parts
        /// are resized only when the scale part is also present.
        /// </summary>
        private void UpdateBarLength()
        {
            if (null != this.barPart&&null!=this.scalePart)
            {
                this.barPart.Height = BarLength - 32;
                this.scalePart.Height = BarLength - 64;
            }
            if (null != this.limitLine&& null != this.scalePart)
            {
                this.limitLine.Height = BarLength - 32;
            }
            if (null != this.limitLinePointer&& null != this.scalePart)
            {
                this.limitLinePointer.Height = BarLength - 32;
            }
        }

        public double MinValue
        {
            get { return (double)this.GetValue(MinValueProperty); }
            set { this.SetValue(MinValueProperty, value); }
        }

        public double MaxValue
        {
            get { return (double)this.GetValue(MaxValueProperty); }
            set { this.SetValue(MaxValueProperty, value); }
        }

        public int MajorDivisionCount
        {
            get { return (int)this.GetValue(MajorDivisionCountProperty); }
            set { this.SetValue(MajorDivisionCountProperty, value); }
        }

        public int MinorDivisionCount
        {
            get { return (int)this.GetValue(MinorDivisionCountProperty); }
            set { this.SetValue(MinorDivisionCountProperty, value); }
        }

        public Size MajorScaleSize
        {
            get { return (Size)this.GetValue(MajorScaleSizeProperty); }
            set { this.SetValue(MajorScaleSizeProperty, value); }
        }

        public Size MinorScaleSize
        {
            get { return (Size)this.GetValue(MinorScaleSizeProperty); }
            set { this.SetValue(MinorScaleSizeProperty, value); }
        }
        public Brush MajorScaleColor
        {
            get { return (Brush)this.GetValue(MajorScaleColorProperty); }
            set { this.SetValue(MajorScaleColorProperty, value); }
        }

        public Brush MinorScaleColor
        {
            get { return (Brush)this.GetValue(MinorScaleColorProperty); }
            set { this.SetValue(MinorScaleColorProperty, value); }
        }

        public Brush ScaleTextColor
        {
            get { return (Brush)this.GetValue(ScaleTextColorProperty); }
            set { this.SetValue(ScaleTextColorProperty, value); }
        }

        public double ScaleFontSize
        {
            get { return (double)this.GetValue(ScaleFontSizeProperty); }
            set { this.SetValue(ScaleFontSizeProperty, value); }
        }

        public FontFamily ScaleFontFamily
        {
            get { return (FontFamily)this.GetValue(ScaleFontFamilyProperty); }
            set { this.SetValue(ScaleFontFamilyProperty, value); }
        }

        public string UnitText
        {
            get { return (string)this.GetValue(UnitTextProperty); }
            set { this.SetValue(UnitTextProperty, value); }
        }

        public Brush UnitTextColor
        {
            get { return (Brush)this.GetValue(UnitTextColorProperty); }
            set { this.SetValue(UnitTextColorProperty, value); }
        }

        public double UnitTextFontSize
        {
            get { return (double)this.GetValue(UnitTextFontSizeProperty); }
            set { this.SetValue(UnitTextFontSizeProperty, value); }
        }

        public FontFamily UnitTextFontFamily
        {
            get { return (FontFamily)this.GetValue(UnitTextFontFamilyProperty); }
            set { this.SetValue(UnitTextFontFamilyProperty, value); }
        }

        /// <summary>
        /// Read-only and not a dependency property: it returns the scale held by the scale part, or
        /// null while that part is missing, so callers and bindings get no notice when it becomes
        /// available.
        /// </summary>
        public BarGaugeScale Scale
        {
            get
            {
                if (null != this.scalePart)
                {
                    return scalePart.Scale;
                }
                return null;
            }
        }

        /// <summary>
        /// Runs after template application, at initialization, and on every GaugeScaleChanged from
        /// the scale part. Pointers that already hold the current scale are left untouched; the
        /// others are first set to null and then to the scale, so each goes through a cleared state
        /// before taking the new one.
        /// </summary>
        private void OnScaleChanged(object sender, EventArgs e)
        {
            BarGaugeScale scale = this.Scale;
            if (null != scale && null != this.Sources)
            {
                foreach (BarGaugePointer pointer in this.Sources)
                {

                    if (pointer.Scale != scale)
                    {
                        pointer.Scale = null;
                        pointer.Scale = scale;
                    }
                }
                // Limit lines are rebound only inside the Sources check, so with Sources null the
                // limit-line pointers are not rebound here.
                if (null != this.LimitLines)
                {
                    foreach (BarLimitLinePointer limitpointer in this.LimitLines)
                    {
                        if (limitpointer.Scale != scale)
                        {
                            limitpointer.Scale = null;
                            limitpointer.Scale = scale;
                        }
                    }
                }
                // After all pointers are rebound the scale is asked to raise its own change event;
                // both notifications below are raised even when no scale or collection exists.
                scale.RaiseScaleChanged();
            }
            NotifyPropertyChanged("Sources");
            NotifyPropertyChanged("LimitLines");
        }

        /// <summary>
        /// Assigned in the static constructor, not by a field initializer, because its metadata
        /// refers to the callback methods registered there.
        /// </summary>
        public static readonly DependencyProperty SourcesProperty;

        public ObservableCollection<BarGaugePointer> Sources
        {
            get { return (ObservableCollection<BarGaugePointer>)this.GetValue(SourcesProperty); }
            set { this.SetValue(SourcesProperty, value); }
        }
        /// <summary>
        /// Moves the control's hooks from the old collection to the new one. From the old
        /// collection it detaches the handler and clears Scale only on pointers that use this
        /// control's scale, so pointers bound to another scale keep it.
        /// </summary>
        private static void OnSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MutilBarGaugeControl gaugecontrl = d as MutilBarGaugeControl;
            if (null != gaugecontrl)
            {
                if (null != e.OldValue)
                {
                    INotifyCollectionChanged observable = e.OldValue as INotifyCollectionChanged;
                    if (null != observable)
                    {
                        observable.CollectionChanged -= gaugecontrl.Sources_CollectionChanged;
                    }
                    IList<BarGaugePointer> collection = e.OldValue as IList<BarGaugePointer>;
                    if (null != collection)
                    {
                        foreach (BarGaugePointer pointer in collection)
                        {
                            if (pointer.Scale == gaugecontrl.Scale)
                            {
                                pointer.Scale = null;

                            }
                        }
                    }
                }
                // Pointers in the new collection that already have a scale keep it; the rest
                // receive the current Scale, which is null if the template is not applied yet, in
                // which case OnApplyTemplate binds them later.
                if (null != e.NewValue)
                {
                    INotifyCollectionChanged observable = e.NewValue as INotifyCollectionChanged;
                    if (null != observable)
                    {
                        observable.CollectionChanged += gaugecontrl.Sources_CollectionChanged;
                    }
                    IList<BarGaugePointer> collection = e.NewValue as IList<BarGaugePointer>;
                    foreach (BarGaugePointer pointer in collection)
                    {
                        if (pointer.Scale == null)
                        {
                            pointer.Scale = gaugecontrl.Scale;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Gives newly added pointers the current scale when they have none. Only added items are
        /// handled: for Remove or Reset NewItems is null and nothing is changed, and objects that
        /// are not BarGaugePointer are skipped.
        /// </summary>
        void Sources_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (null != e.NewItems)
            {
                foreach (object o in e.NewItems)
                {
                    BarGaugePointer pointer = o as BarGaugePointer;
                    if (null != pointer)
                    {
                        if (pointer.Scale == null)
                        {
                            pointer.Scale = this.Scale;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Registered in the static constructor together with Sources, using its own callback and
        /// the same layout flags.
        /// </summary>
        public static readonly DependencyProperty LimitLinesProperty;

        public ObservableCollection<BarLimitLinePointer> LimitLines
        {
            get { return (ObservableCollection<BarLimitLinePointer>)this.GetValue(LimitLinesProperty); }
            set { this.SetValue(LimitLinesProperty, value); }
        }
        /// <summary>
        /// Same handover as OnSourcePropertyChanged, applied to limit-line pointers: detach and
        /// clear matching scales on the old collection, attach and fill missing scales on the new
        /// one.
        /// </summary>
        private static void OnLimitSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MutilBarGaugeControl gaugecontrl = d as MutilBarGaugeControl;
            if (null != gaugecontrl)
            {
                if (null != e.OldValue)
                {
                    INotifyCollectionChanged observable = e.OldValue as INotifyCollectionChanged;
                    if (null != observable)
                    {
                        observable.CollectionChanged -= gaugecontrl.LimitSources_CollectionChanged;
                    }
                    IList<BarLimitLinePointer> collection = e.OldValue as IList<BarLimitLinePointer>;
                    if (null != collection)
                    {
                        foreach (BarLimitLinePointer pointer in collection)
                        {
                            if (pointer.Scale == gaugecontrl.Scale)
                            {
                                pointer.Scale = null;

                            }
                        }
                    }
                }
                // Limit-line pointers without a scale take the current Scale, possibly null before
                // the template exists; those with a scale keep it.
                if (null != e.NewValue)
                {
                    INotifyCollectionChanged observable = e.NewValue as INotifyCollectionChanged;
                    if (null != observable)
                    {
                        observable.CollectionChanged += gaugecontrl.LimitSources_CollectionChanged;
                    }
                    IList<BarLimitLinePointer> collection = e.NewValue as IList<BarLimitLinePointer>;
                    foreach (BarLimitLinePointer pointer in collection)
                    {
                        if (pointer.Scale == null)
                        {
                            pointer.Scale = gaugecontrl.Scale;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Mirrors Sources_CollectionChanged for limit lines: only additions are processed, and
        /// each added BarLimitLinePointer without a scale receives the current one.
        /// </summary>
        void LimitSources_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (null != e.NewItems)
            {
                foreach (object o in e.NewItems)
                {
                    BarLimitLinePointer pointer = o as BarLimitLinePointer;
                    if (null != pointer)
                    {
                        if (pointer.Scale == null)
                        {
                            pointer.Scale = this.Scale;
                        }
                    }
                }
            }
        }
        #endregion
        #region implement INotifyPropertyChanged
        /// <summary>
        /// The event that will be raised when the value of properties change
        /// </summary>
        private PropertyChangedEventHandler propertyChanged;//it is not necesary for user to know the detail of this

        /// <summary>
        /// The event that will be raised when the value of properties change
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Retry loop: it reads the current handler list, builds a combined list, and swaps it
            // in only if the field still holds the value that was read. For example, if thread A
            // reads null and thread B installs h1 before A swaps, CompareExchange returns h1,
            // which differs from A's snapshot, so A repeats with h1 and ends with h1 plus its own
            // handler.
            add
            {
                PropertyChangedEventHandler currentHandler = this.propertyChanged;
                PropertyChangedEventHandler snapshotHandler;

                //Register event handler to the event,why this place use the while block?
                //it is just avoid this:using lock block,a thread-synchronization mechinism,becaus it will
                //have to enter the block everytime of the register operation. 
                do
                {
                    snapshotHandler = currentHandler;
                    PropertyChangedEventHandler updatedHandler =
                        (PropertyChangedEventHandler)Delegate.Combine(snapshotHandler, value);

                    //use CompareExchange,not lock block
                    currentHandler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChanged, updatedHandler, snapshotHandler);


                } while (currentHandler != snapshotHandler);
            }
            // Same retry pattern for removal; Delegate.Remove drops the last matching occurrence,
            // and if the handler is not registered it returns the list unchanged, so the exchange
            // just writes back the same value and the loop ends.
            remove
            {
                //Unregister event handler to the event,why this place use the while block?
                //it is just avoid this:using lock block,a thread-synchronization mechinism,becaus it will
                //have to enter the block everytime of the unregister operation. 
                PropertyChangedEventHandler currentHandler = this.propertyChanged;
                PropertyChangedEventHandler snapshotHandler;
                do
                {
                    snapshotHandler = currentHandler;
                    PropertyChangedEventHandler updatedHandler =
                        (PropertyChangedEventHandler)Delegate.Remove(snapshotHandler, value);

                    //use CompareExchange,not lock block
                    currentHandler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChanged, updatedHandler, snapshotHandler);



                }
                while (currentHandler != snapshotHandler);
            }
        }

        /// <summary>
        /// A method used as operation for notify the event that value of property changed
        /// This method should be called by everywhere you modified the property
        /// </summary>
        /// <param name="propertyName">The name of property will be passed in.Do not support
        /// anonymous property by now ,so your code must redirect to a named property </param>
        public void NotifyPropertyChanged(string propertyName)
        {
            // Does nothing when no handler is registered; otherwise every handler runs
            // synchronously on the calling thread with this control as sender.
            if (this.propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

    }
}
