using System.Windows;
using System.Windows.Input;

namespace WPF.MVVM.Componets.DragDrop
{
    /// <summary>
    /// Represent drag object
    /// </summary>
    public class DragObject
    {
        /// <summary>
        /// Allow to little other application to get inside information
        /// </summary>
        public IDataObject Data
        {
            // Payload handed to the drag-drop system, so other applications can read it.
            get { return data; }
            set { data = value; }
        }
        private IDataObject data;

        public MouseButton MouseButton
        {
            get { return mouseButton; }
            set { mouseButton = value; }
        }
        private MouseButton mouseButton;

        /// <summary>
        /// Allowed drop effects, such as copy or move, for this drag.
        /// </summary>
        public DragDropEffects Effects
        {
            get { return effects; }
            set { effects = value; }
        }
        private DragDropEffects effects;

        /// <summary>
        /// The UIElement which moves with the drag object
        /// </summary>
        public UIElement VisualDragging
        {
            // Element shown as the moving ghost, typically through a DragAdorner.
            get { return visualDragging; }
            set { visualDragging = value; }
        }
        private UIElement visualDragging;

        /// <summary>
        /// The Element where the drag object come from
        /// </summary>
        public UIElement VisualSource
        {
            get { return visualSource; }
            set { visualSource = value; }
        }
        private UIElement visualSource;

        /// <summary>
        /// The Element where drag object drop
        /// </summary>
        public UIElement VisualTarget
        {
            // Set once the drop target is known; stays null until then.
            get { return visualTarget; }
            set { visualTarget = value; }
        }
        private UIElement visualTarget;

        /// <summary>
        /// Hold the Element that will display the
        /// adorner showing the can-drop icon or the no-drop icon.
        /// </summary>
        public UIElement AdornerScope
        {
            // Its adorner layer shows whether the current drop is allowed.
            get { return adornerScope; }
            set { adornerScope = value; }
        }
        private UIElement adornerScope;
    }
}
