/*
 * Lets a behavior object be attached to any WPF element through the attached Behavior property.
 * Setting that property calls OnBehaviorChanged, which unbinds the old behavior from the element
 * and binds the new one. Each behavior's BehaviorChanged event is raised around those steps. The
 * generic subclass stores the element cast to T and hands it to its OnBinding and OnUnbinding
 * delegates.
 */
using System;
using System.Windows;

namespace Welbetor.IA.WPF.Toolkit.MVVM
{
    public class BehaviorChangedEventArgs : EventArgs
    {
        /// <summary>
        /// True when the event is raised on the newly set behavior after it is bound, and false
        /// when it is raised on the replaced behavior before it is unbound.
        /// </summary>
        public bool IsBinding { get; private set; }

        public object OldValue { get; private set; }

        public object NewValue { get; private set; }

        public BehaviorChangedEventArgs(object oldValue, object newValue, bool isBinding)
        {
            OldValue = oldValue;
            NewValue = newValue;
            IsBinding = isBinding;
        }
    }

    public abstract class AttachedBehavior : ObservableObject
    {
        public event EventHandler<BehaviorChangedEventArgs> BehaviorChanged;

        protected abstract void Binding(DependencyObject sender);

        protected abstract void Unbinding(DependencyObject sender);

        public abstract T GetAttachedObject<T>() where T : DependencyObject;

        public static readonly DependencyProperty BehaviorProperty = DependencyProperty.RegisterAttached(
            "Behavior",
            typeof(AttachedBehavior),
            typeof(AttachedBehavior),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnBehaviorChanged))
        );

        public static object GetBehavior(DependencyObject obj)
        {
            return obj.GetValue(BehaviorProperty);
        }

        public static void SetBehavior(DependencyObject obj, object value)
        {
            obj.SetValue(BehaviorProperty, value);
        }

        public static void OnBehaviorChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender == null)
                return;

            // The old behavior hears BehaviorChanged before Unbinding, so its handlers can still
            // read the attached element. The new behavior hears it only after Binding has stored
            // the element.
            AttachedBehavior oldValue = e.OldValue as AttachedBehavior;
            if (oldValue != null)
            {
                if (oldValue.BehaviorChanged != null)
                    oldValue.BehaviorChanged(oldValue, new BehaviorChangedEventArgs(e.OldValue, e.NewValue, false));

                oldValue.Unbinding(sender);
            }

            AttachedBehavior newValue = e.NewValue as AttachedBehavior;
            if (newValue != null)
            {
                newValue.Binding(sender);

                if (newValue.BehaviorChanged != null)
                    newValue.BehaviorChanged(newValue, new BehaviorChangedEventArgs(e.OldValue, e.NewValue, true));
            }
        }
    }

    public class AttachedBehavior<T> : AttachedBehavior where T : DependencyObject
    {
        public Action<T> OnBinding { get; set; }

        public Action<T> OnUnbinding { get; set; }

        public T AttachedObject { get; private set; }

        protected override void Binding(DependencyObject sender)
        {
            // The as-cast leaves AttachedObject null when the element is not a T, and OnBinding
            // then receives null.
            AttachedObject = sender as T;

            if (OnBinding != null)
                OnBinding(this.AttachedObject);
        }

        protected override void Unbinding(DependencyObject sender)
        {
            if (OnUnbinding != null)
                OnUnbinding(AttachedObject);

            // Cleared only after OnUnbinding has run, so that delegate still gets the element
            // being detached.
            AttachedObject = default(T);
        }

        public override TControl GetAttachedObject<TControl>()
        {
            return (AttachedObject as TControl);
        }
    }
}
