/*
 * Holds the command controls that belong to one target element in commandsContainer, a panel
 * declared in the XAML. Callers fill it with AddCommandControl and empty it with ClearCommands, so
 * rebuilding the commands means clearing and then adding again. It also declares the
 * CommandsOrientation attached property, default Vertical. In this code that property is only
 * stored and read through its Get and Set accessors.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Welbetor.Dtm.EddlViewControl.Views
{
    public partial class ViewCommandsControl : UserControl
    {
        public UIElement TargetElement
        {
            get;
            private set;
        }

        public ViewCommandsControl(UIElement targetElement)
        {
            TargetElement = targetElement;

            InitializeComponent();
        }

        #region Attached Property For Command's Orientation

        public static readonly DependencyProperty CommandsOrientationProperty = DependencyProperty.RegisterAttached("CommandsOrientation", typeof(Orientation), typeof(ViewCommandsControl), new PropertyMetadata(Orientation.Vertical, OnCommandsOrientationChanged));

        private static void OnCommandsOrientationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public static Orientation GetCommandsOrientation(DependencyObject dp)
        {
            return (Orientation)dp.GetValue(CommandsOrientationProperty);
        }

        public static void SetCommandsOrientation(DependencyObject dp, Orientation value)
        {
            dp.SetValue(CommandsOrientationProperty, value);
        }

        #endregion

        #region Commands Operation

        /// <summary>
        /// Appends the control after the existing ones. WPF throws if the element already has a
        /// visual parent, so a control cannot be added twice or shared between containers.
        /// </summary>
        public void AddCommandControl(UIElement ctrl)
        {
            commandsContainer.Children.Add(ctrl);
        }

        public void ClearCommands()
        {
            commandsContainer.Children.Clear();
        }

        #endregion
    }
}
