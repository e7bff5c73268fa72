/*
 * Provides two dependency properties for a wizard progress display: the list of step names and the
 * name of the current step. Each property has static Get/Set methods that take any
 * DependencyObject. Each also has an instance wrapper that casts the stored value. Bindings and
 * code therefore read and write the same stored value.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Annotations;

namespace Welbetor.IA.VerificationTool.UI.Views
{
    /// <summary>
    /// Interaction logic for WizardProgressControl.xaml
    /// </summary>
    public partial class WizardProgressControl : UserControl
    {
        #region Progress by steps (usercontrol)
        public WizardProgressControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The static accessors take and return object, but SetValue still rejects values that do
        /// not match the registered type.
        /// </summary>
        public static object GetProgressSteps(DependencyObject obj)
        {
            return obj.GetValue(ProgressStepsProperty);
        }
        public static void SetProgressSteps(DependencyObject obj, object value)
        {
            obj.SetValue(ProgressStepsProperty, value);
        }
        /// <summary>
        /// It is registered as a normal property with a null default, so ProgressSteps reads null
        /// until something assigns a list.
        /// </summary>
        public static readonly DependencyProperty ProgressStepsProperty =
            DependencyProperty.Register("ProgressSteps",
            typeof(IList<string>),
            typeof(WizardProgressControl),
            new PropertyMetadata(null));
        public IList<string> ProgressSteps
        {
            get { return (IList<string>)GetProgressSteps(this); }
            set { SetProgressSteps(this, value); }
        }

        public static object GetCurrentStep(DependencyObject obj)
        {
            return (obj.GetValue(CurrentStepProperty));
        }
        public static void SetCurrentStep(DependencyObject obj, object value)
        {
            obj.SetValue(CurrentStepProperty, value);
        }
        /// <summary>
        /// Like ProgressSteps, it defaults to null. The control does not check that the value is
        /// one of the listed steps.
        /// </summary>
        public static readonly DependencyProperty CurrentStepProperty =
            DependencyProperty.Register("CurrentStep",
            typeof(string),
            typeof(WizardProgressControl),
            new PropertyMetadata(null));
        public string CurrentStep
        {
            get { return (string)GetCurrentStep(this); }
            set { SetCurrentStep(this, value); }
        }
        #endregion

    } //class
} //namespace
