#pragma warning disable 1591
namespace Welbetor.Dtm.EddlViewControl.Common
{
    using System;
    using System.Windows;

    /// <summary>
    /// Base class of the AttachedBehavior.
    /// </summary>
    public abstract class AttachedBehavior : ObservableObject
    {

        /// <summary>
        /// Identifies the Behavior dependency property.
        /// </summary>
        public static readonly DependencyProperty BehaviorProperty =
            DependencyProperty.RegisterAttached(
            "Behavior",
            typeof(AttachedBehavior),
            typeof(AttachedBehavior),
            new FrameworkPropertyMetadata(
                default(AttachedBehavior),
                new PropertyChangedCallback(OnBehaviorChanged)));

        /// <summary>
        /// This function is for binding this behavior to the element, (such as extend drag drop behavior to listBox)
        /// This function will invoked when behavior changed.
        /// </summary>
        /// <param name="sender">The element need to extend</param>
        protected abstract void Binding(DependencyObject sender);

        /// <summary>
        /// This function is for unbinding this behavior object to the element,
        /// This function will loaded when behavior changed
        /// </summary>
        /// <param name="sender">The element need to extend</param>
        protected abstract void Unbinding(DependencyObject sender);

        /// <summary>
        /// Get T type attached object.
        /// </summary>
        /// <typeparam name="T">DependencyObject.</typeparam>
        /// <returns>attached object instance.</returns>
        public abstract T GetAttachedObject<T>() where T : DependencyObject;

        /// <summary>
        /// Gets the Behavior property. 
        /// </summary>
        public static object GetBehavior(DependencyObject obj)
        {
            return obj.GetValue(BehaviorProperty);
        }

        /// <summary>
        /// Sets the Behavior property. 
        /// </summary>
        public static void SetBehavior(DependencyObject obj, object value)
        {
            // The parameter is object, but the property is typed AttachedBehavior, so SetValue
            // rejects any other type with an ArgumentException.
            obj.SetValue(BehaviorProperty, value);
        }

        /// <summary>
        /// Event for Behavior Changed.
        /// </summary>
        public event EventHandler<BehaviorChangedEventArgs> BehaviorChanged;


        /// <summary>
        /// Callback invoked when the Behavior property changes.
        /// </summary>
        /// <param name="sender">The element the behavior is attached to</param>
        /// <param name="e">The property change arguments</param>
        public static void OnBehaviorChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // Nothing happens without an element to bind to or unbind from.
            if (sender == null)
            {
                return;
            }

            // The old behavior is detached before the new one binds, so one element never has both
            // bound at the same moment.
            AttachedBehavior oldBehavior = e.OldValue as AttachedBehavior;
            if (oldBehavior != null)
            {
                // The event is raised before Unbinding, so handlers can still read AttachedObject.
                if (oldBehavior.BehaviorChanged != null)
                {
                    oldBehavior.BehaviorChanged(oldBehavior, new BehaviorChangedEventArgs(e.OldValue, e.NewValue, false));
                }

                oldBehavior.Unbinding(sender);
            }

            // A null new value only detaches the old behavior.
            AttachedBehavior newBehavior = e.NewValue as AttachedBehavior;
            if (newBehavior != null)
            {
                // Binding runs before the event is raised, so handlers already see AttachedObject
                // set.
                newBehavior.Binding(sender);
                if (newBehavior.BehaviorChanged != null)
                {
                    newBehavior.BehaviorChanged(newBehavior, new BehaviorChangedEventArgs(e.OldValue, e.NewValue, true));
                }
            }
        }
    }

    /// <summary>
    /// Attached property for T v type element. The property will create a new instance of AttachedBehavior<T> class
    /// and binding(or unbinding) it to the element when the behavior property changed.
    /// </summary>
    /// <typeparam name="T">The type for attaching behavior.</typeparam>
    public class AttachedBehavior<T> : AttachedBehavior where T : DependencyObject
    {
        /// <summary>
        /// Gets or sets the method need to invoke when binding.
        /// </summary>
        public Action<T> OnBinding { get; set; }

        /// <summary>
        /// Gets or sets The method need to invoke when unbinding.
        /// </summary>
        public Action<T> OnUnbinding { get; set; }

        /// <summary>
        /// Gets the attached object after behavior attached.
        /// </summary>
        public T AttachedObject { get; private set; }

        /// <summary>
        /// <see cref="AttachedBehavior.Binding"/>
        /// </summary>
        protected override void Binding(DependencyObject sender)
        {
            // One instance tracks a single element, so binding it to a second element replaces
            // AttachedObject. If the element is not a T, AttachedObject becomes null and OnBinding
            // receives null.
            this.AttachedObject = sender as T;
            if (this.OnBinding != null)
            {
                this.OnBinding(this.AttachedObject);
            }
        }

        /// <summary>
        /// <see cref="AttachedBehavior.Unbinding"/>
        /// </summary>
        protected override void Unbinding(DependencyObject sender)
        {
            if (this.OnUnbinding != null)
            {
                // OnUnbinding receives the object stored at binding time, not sender. The
                // reference is cleared afterwards.
                this.OnUnbinding(this.AttachedObject);
            }

            this.AttachedObject = null;
        }

        /// <summary>
        /// Get T type attached object.
        /// </summary>
        /// <typeparam name="Tcontrol">Control.</typeparam>
        /// <returns>attached object instance.</returns>
        public override Tcontrol GetAttachedObject<Tcontrol>()
        {
            // Returns null when nothing is attached or the attached object is not a Tcontrol.
            return this.AttachedObject as Tcontrol;
        }
    }
}
