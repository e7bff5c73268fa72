// Stands in for System.Windows.Interactivity.TargetedTriggerAction (Expression Blend SDK).
namespace System.Windows.Interactivity
{
    /// <summary>
    /// A trigger action that works on a target object: TargetObject when set, otherwise the
    /// object the action is attached to.
    /// </summary>
    public abstract class TargetedTriggerAction : TriggerAction
    {
        public static readonly DependencyProperty TargetObjectProperty =
            DependencyProperty.Register("TargetObject", typeof(object), typeof(TargetedTriggerAction), new PropertyMetadata(null));

        /// <summary>
        /// The object the action works on.
        /// </summary>
        public object TargetObject
        {
            get { return GetValue(TargetObjectProperty); }
            set { SetValue(TargetObjectProperty, value); }
        }

        /// <summary>
        /// TargetObject, or the associated object when no target is set.
        /// </summary>
        protected object Target
        {
            get { return TargetObject ?? AssociatedObject; }
        }
    }
}
