// Stands in for System.Windows.Interactivity.TargetedTriggerAction<T> (Expression Blend SDK).
namespace System.Windows.Interactivity
{
    /// <summary>
    /// A targeted trigger action whose target is of type T.
    /// </summary>
    public abstract class TargetedTriggerAction<T> : TargetedTriggerAction where T : class
    {
        /// <summary>
        /// The target as T; null when it is of another type.
        /// </summary>
        protected new T Target
        {
            get { return base.Target as T; }
        }
    }
}
