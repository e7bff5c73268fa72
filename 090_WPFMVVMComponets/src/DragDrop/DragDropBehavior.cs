/*
 * Makes its element both a drag source and a drop target by routing mouse and drag events to the
 * static DragDropManager, together with the IDragSource and IDropTarget given at construction. A
 * left or right button press asks the source for a DragObject. The next mouse move with a button
 * held starts the system drag. Drag enter and drag over ask the target which effects are allowed,
 * and Drop hands the object over to the target. The query-continue handler cancels the drag on
 * Escape, continues it while either button is held, and drops otherwise.
 */
using System.Windows;
using System.Windows.Input;
using WPF.MVVM.Componets.Behaviors;

namespace WPF.MVVM.Componets.DragDrop
{
    /// <summary>
    /// 用于数据拖动转移的行为
    /// 1.拖动的起始源
    /// 2.拖放目标
    /// </summary>
    public class DragDropBehavior : AttachedBehavior<FrameworkElement>
    {
        /// <summary>
        /// 拖动对象，包括事件使用的对象
        /// </summary>
        public DragObject DragObject { get; private set; }

        /// <summary>
        /// 拖动中的源
        /// </summary>
        public IDragSource DragSource { get; private set; }

        /// <summary>
        /// 拖放目标
        /// </summary>
        public IDropTarget DropTarget { get; private set; }

        /// <summary>
        /// Either argument may be null; the manager then treats a missing source as nothing to drag
        /// and a missing target as refusing every drop.
        /// </summary>
        public DragDropBehavior(IDragSource dragSource, IDropTarget dropTarget)
        {
            this.DragSource = dragSource;
            this.DropTarget = dropTarget;
        }

        #region Protected virtual methods

        /// <summary>
        /// 实现附加逻辑
        /// </summary>
        /// <param name="sender"></param>
        protected override void Binding(DependencyObject sender)
        {
            // Calls the base first so AttachedObject is set before it is used below.
            base.Binding(sender);

            FrameworkElement target = this.AttachedObject;

            // AllowDrop must be true for the element to receive the drag-enter, drag-over and drop
            // events hooked below.
            target.AllowDrop = true;

            target.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnPreviewMouseLeftButtonDown);
            target.PreviewMouseRightButtonDown += new MouseButtonEventHandler(OnPreviewMouseRightButtonDown);
            target.PreviewMouseMove += new MouseEventHandler(OnPreviewMouseMove);

            target.PreviewDragEnter += new DragEventHandler(OnPreviewDragEnter);
            target.PreviewDragOver += new DragEventHandler(OnPreviewDragOver);
            target.Drop += new DragEventHandler(OnDrop);

            // QueryContinueDrag is raised on the drag source, so this handler only has effect when
            // the drag starts from this element or one of its children.
            System.Windows.DragDrop.AddQueryContinueDragHandler(target, QueryContinueDragHandler);
        }

        /// <summary>
        /// 实现行为移除
        /// </summary>
        /// <param name="sender"></param>
        protected override void Unbinding(DependencyObject sender)
        {
            FrameworkElement target = this.AttachedObject;

            target.AllowDrop = false;

            // Removing with new delegate instances works because delegates with the same target
            // and method compare equal.
            target.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(OnPreviewMouseLeftButtonDown);
            target.PreviewMouseRightButtonDown -= new MouseButtonEventHandler(OnPreviewMouseRightButtonDown);
            target.PreviewMouseMove -= new MouseEventHandler(OnPreviewMouseMove);
            target.PreviewDragEnter -= new DragEventHandler(OnPreviewDragEnter);
            target.PreviewDragOver -= new DragEventHandler(OnPreviewDragOver);
            target.Drop -= new DragEventHandler(OnDrop);

            System.Windows.DragDrop.RemoveQueryContinueDragHandler(target, QueryContinueDragHandler);

            // Calls the base last so AttachedObject is still available while the handlers are
            // removed.
            base.Unbinding(sender);
        }

        #endregion

        #region Windows Messages

        /// <summary>
        /// 过滤拖动事件
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public static void QueryContinueDragHandler(object source, QueryContinueDragEventArgs e)
        {
            // Marking it handled replaces WPF's default continue-or-drop decision with the logic
            // below.
            e.Handled = true; //处理拖动事件

            if (e.EscapePressed)
            {
                e.Action = DragAction.Cancel;
                return;
            }

            // Example: with the left button just released and the right button not held, the drag
            // drops; if the right button is still held, the drag continues.
            e.Action = DragAction.Drop;

            if ((e.KeyStates & DragDropKeyStates.LeftMouseButton) != DragDropKeyStates.None)
                e.Action = DragAction.Continue;
            else if ((e.KeyStates & DragDropKeyStates.RightMouseButton) != DragDropKeyStates.None)
                e.Action = DragAction.Continue;
        }

        /// <summary>
        /// 鼠标按下事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Both buttons start the same way; the manager records which button was pressed on the
            // DragObject.
            DragDropManager.OnDragStart(this.DragSource, sender, e);
        }

        private void OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragDropManager.OnDragStart(this.DragSource, sender, e);
        }

        private void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            // No movement threshold is applied; the first move after a press starts the drag.
            // A press released without a move leaves no drag pending.
            if (e.LeftButton != MouseButtonState.Pressed && e.RightButton != MouseButtonState.Pressed)
            {
                // Moving with no button held discards an object that is pending from an earlier
                // press.
                DragDropManager.DragObject = null;
                return;
            }
            // Starts the system drag only if a press left a DragObject pending and no drag is
            // already running.
            DragDropManager.DoDragDrop();
        }

        /// <summary>
        /// 拖入目标处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPreviewDragEnter(object sender, DragEventArgs e)
        {
            DragDropManager.OnDragOver(this.DropTarget, sender, e);
        }

        private void OnPreviewDragOver(object sender, DragEventArgs e)
        {
            // Drag over is handled exactly like drag enter, so the target can revise the allowed
            // effects as the cursor moves.
            DragDropManager.OnDragOver(this.DropTarget, sender, e);
        }

        private void OnDrop(object sender, DragEventArgs e)
        {
            DragDropManager.OnDrop(this.DropTarget, sender, e);
        }

        #endregion
    }
}
