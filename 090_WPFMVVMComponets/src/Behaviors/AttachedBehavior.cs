/*
 * Keeps a behavior object attached to an element through the Behavior attached property, moving it
 * from element to element as the property changes. When the value changes, OnBehaviorChanged
 * detaches the old behavior and then attaches the new one. The old behavior raises BehaviorChanged
 * before its Unbinding runs, and the new behavior raises it after its Binding runs. The generic
 * subclass stores the bound element as AttachedObject and runs the optional OnBinding and
 * OnUnbinding delegates around it.
 */
using System;
using System.Windows;

namespace WPF.MVVM.Componets.Behaviors
{
    /// <summary>
    /// 事件参数
    /// </summary>
    public class BehaviorChangedEventArgs : EventArgs
    {
        /// <summary>
        /// False when raised by the behavior being detached, before its Unbinding; true when raised
        /// by the behavior being attached, after its Binding.
        /// </summary>
        public bool IsBinding { get; private set; }

        /// <summary>
        /// Both the detach and attach notifications carry the same old and new property values, so
        /// a handler can see both ends of the swap.
        /// </summary>
        public object OldValue { get; private set; }

        public object NewValue { get; private set; }

        public BehaviorChangedEventArgs(object oldValue, object newValue, bool isBinding)
        {
            this.OldValue = oldValue;
            this.NewValue = newValue;
            this.IsBinding = isBinding;
        }
    }

    /// <summary>
    /// 附加属性行为
    /// </summary>
    public abstract class AttachedBehavior : ObservableObject
    {
        /// <summary>
        /// 附加对象
        /// </summary>
        public static readonly DependencyProperty BehaviorProperty = DependencyProperty.RegisterAttached(
            "Behavior", typeof(AttachedBehavior), typeof(AttachedBehavior),
            new FrameworkPropertyMetadata(null, OnBehaviorChanged));

        /// <summary>
        /// 获取绑定
        /// </summary>
        /// <param name="sender"></param>
        protected abstract void Binding(DependencyObject sender);  //获取绑定

        /// <summary>
        /// 移除绑定
        /// </summary>
        /// <param name="sender"></param>
        protected abstract void Unbinding(DependencyObject sender); //移除绑定

        /// <summary>
        /// Returns the bound element cast to the requested type, as implemented by the generic
        /// subclass.
        /// </summary>
        public abstract T GetAttachedObject<T>() where T : DependencyObject;   //获取附建对象

        #region Attached Property Get/Set

        /// <summary>
        /// Raised per behavior instance, so a handler on one behavior hears only about changes
        /// involving that instance.
        /// </summary>
        public event EventHandler<BehaviorChangedEventArgs> BehaviorChanged;

        public static object GetBehavior(DependencyObject obj)
        {
            return obj.GetValue(BehaviorProperty);
        }

        /// <summary>
        /// The parameter is typed object, but the property is registered as AttachedBehavior, so
        /// WPF's type check rejects any other value except null.
        /// </summary>
        public static void SetBehavior(DependencyObject obj, object value)
        {
            obj.SetValue(BehaviorProperty, value);
        }

        #endregion

        #region Private Methods

        public static void OnBehaviorChanged(
            DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // Nothing is detached or attached when there is no element to work on.
            if (sender == null)
                return;

            AttachedBehavior behavior = e.OldValue as AttachedBehavior;
            if (behavior != null)
            {
                if (behavior.BehaviorChanged != null)
                {
                    behavior.BehaviorChanged(behavior, new BehaviorChangedEventArgs(e.OldValue, e.NewValue, false));
                }

                // Unbinding runs after the notification, so handlers still see the behavior bound
                // to the element.
                behavior.Unbinding(sender);
            }

            // A null or non-behavior new value only detaches; nothing is attached.
            behavior = e.NewValue as AttachedBehavior;
            if (behavior != null)
            {
                // Binding runs before the notification, so handlers see AttachedObject already
                // set.
                behavior.Binding(sender);

                if (behavior.BehaviorChanged != null)
                {
                    behavior.BehaviorChanged(behavior, new BehaviorChangedEventArgs(e.OldValue, e.NewValue, true));
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// 附加属性行为
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class AttachedBehavior<T> : AttachedBehavior
        where T : DependencyObject
    {
        /// <summary>
        /// Optional delegate called with the element right after it is stored; it receives null if
        /// the element is not a T.
        /// </summary>
        public Action<T> OnBinding { get; set; }

        /// <summary>
        /// Optional delegate called with the element before AttachedObject is cleared.
        /// </summary>
        public Action<T> OnUnbinding { get; set; }

        /// <summary>
        /// Holds one element only; binding the same instance to a second element replaces the
        /// stored one.
        /// </summary>
        public T AttachedObject { get; private set; }

        #region 实现基类行为

        protected override void Binding(DependencyObject sender)
        {
            // The "as" cast yields null when the element is not a T, and OnBinding is still called
            // with that null.
            this.AttachedObject = sender as T;
            if (OnBinding != null)
            {
                OnBinding(AttachedObject);
            }
        }

        protected override void Unbinding(DependencyObject sender)
        {
            if (this.OnUnbinding != null)
            {
                OnUnbinding(this.AttachedObject);
            }
            // Cleared only after OnUnbinding, so the delegate still receives the element it is
            // detaching from.
            this.AttachedObject = null;
        }

        /// <summary>
        /// 获取附加的控件
        /// </summary>
        public override TControl GetAttachedObject<TControl>()
        {
            // Returns null when nothing is bound or the element is not a TControl.
            return this.AttachedObject as TControl;
        }

        #endregion
    }
}
