// Stands in for System.Windows.Interactivity.TriggerAction (Expression Blend SDK).
namespace System.Windows.Interactivity
{
    /// <summary>
    /// An action that a trigger runs on the object it is attached to.
    /// </summary>
    public abstract class TriggerAction : DependencyObject
    {
        /// <summary>
        /// The object the action is attached to.
        /// </summary>
        public DependencyObject AssociatedObject { get; private set; }

        /// <summary>
        /// Attaches the action to an object.
        /// </summary>
        public void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = dependencyObject;
        }

        /// <summary>
        /// Detaches the action from its object.
        /// </summary>
        public void Detach()
        {
            AssociatedObject = null;
        }

        /// <summary>
        /// Runs the action; called by the trigger.
        /// </summary>
        internal void CallInvoke(object parameter)
        {
            Invoke(parameter);
        }

        /// <summary>
        /// The work of the action.
        /// </summary>
        protected abstract void Invoke(object parameter);
    }
}
