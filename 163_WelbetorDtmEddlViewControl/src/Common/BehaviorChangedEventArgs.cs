namespace Welbetor.Dtm.EddlViewControl.Common
{
    using System;

    /// <summary>
    /// Eventargs of AttachedBehavior
    /// </summary>
    public class BehaviorChangedEventArgs : EventArgs
    {
        /// <summary>
        /// true if it is bing; false if it is unbing
        /// </summary>
        public bool IsBinding { get; private set; }

        /// <summary>
        /// The old value of the binding
        /// </summary>
        public object OldValue { get; private set; }

        /// <summary>
        /// The new value of binding.
        /// </summary>
        public object NewValue { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BehaviorChangedEventArgs"/> class
        /// </summary>
        /// <param name="oldValue">The old value of the binding</param>
        /// <param name="newValue">The new value of binding. normal this value was one instance of the AttachedBehavior</param>
        /// <param name="isBinding">true if bind</param>
        public BehaviorChangedEventArgs(object oldValue, object newValue, bool isBinding)
        {
            // Both values are passed through exactly as the property change supplied them. Either
            // one can be null, for example OldValue on the first attach or NewValue on a plain
            // detach.
            this.OldValue = oldValue;
            this.NewValue = newValue;
            this.IsBinding = isBinding;
        }
    }
}
