/*
 * Holds drag-and-drop state shared by every DragDropBehavior: one pending or active DragObject, an
 * IsDraging flag and one adorner manager. Because this state is static, only one drag can be
 * tracked at a time. OnDragStart stores the object supplied by the source, and DoDragDrop then
 * checks it, shows the adorner and runs the system drag. OnDragOver and OnDrop consult the target,
 * and the state is reset when the drag ends.
 */
using System.Windows;
using System.Windows.Input;
using System.Diagnostics;

namespace WPF.MVVM.Componets.DragDrop
{
    /// <summary>
    /// 派发管理器
    /// </summary>
    public static class DragDropManager
    {
        /// <summary>
        /// 拖动事件开始后派发的对象
        /// </summary>
        private static DragObject dragObject = null;

        /// <summary>
        /// 操作是否正确进行
        /// </summary>
        private static bool isDraging = false;

        /// <summary>
        /// 拖动视觉装饰管理器
        /// </summary>
        private static DragAdornerManager adornerManager = new DragAdornerManager();

        /// <summary>
        /// 当前拖动处理的事件
        /// </summary>
        public static DragObject DragObject { get => dragObject; set => dragObject = value; }

        /// <summary>
        /// 当前是否处于拖动中
        /// </summary>
        public static bool IsDraging { get => isDraging; private set => isDraging = value; }


        /// <summary>
        /// 拖动开始
        /// </summary>
        /// <param name="dragSource"></param>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public static bool OnDragStart(IDragSource dragSource, object sender, MouseButtonEventArgs e)
        {
            // While a drag is running, a press does not replace the object; a press with no source
            // keeps whatever was pending.
            if (!IsDraging && dragSource != null)
            {
                DragObject = dragSource.GetDragObject(sender, e);

                if (DragObject != null)
                {
                    DragObject.MouseButton = e.ChangedButton;
                }
            }

            // Reports whether any object is pending, including one kept from an earlier press.
            return DragObject != null;
        }

        /// <summary>
        /// 拖动进行时处理
        /// </summary>
        public static void DoDragDrop(DragAdorner dragAdorner = null)
        {
            // The IsDraging check keeps a second call from starting another drag while one is
            // running.
            if (!IsDraging && DragObject != null)
            {
                // An object that allows no effects or carries no data is discarded, and no drag is
                // started.
                if (DragObject.Effects == DragDropEffects.None || DragObject.Data == null)
                {
                    DragObject = null;

                    return;
                }

                // Set before the system DoDragDrop, which blocks until the drop or cancel and
                // returns the effect chosen, so OnDrop can clear it in the meantime.
                IsDraging = true;

                // 视觉装饰器
                adornerManager.StartAdorner(DragObject.VisualDragging, DragObject.AdornerScope, dragAdorner);

                // 启动拖放
                DragDropEffects result = System.Windows.DragDrop.DoDragDrop(DragObject.VisualSource, DragObject.Data, DragObject.Effects);

                // end
                adornerManager.StopAdorner();
                // When the drop landed on a target here, OnDrop has already cleared the state; a
                // cancelled or refused drop, or one accepted outside this manager, is reset here.
                if (result == DragDropEffects.None || IsDraging)
                {
                    IsDraging = false;
                    DragObject = null;
                }
            }
        }

        public static void OnDragOver(IDropTarget dropTarget, object sender, DragEventArgs e)
        {
            if (dropTarget != null && DragObject != null)
            {
                // The target decides the allowed effects for the current position.
                e.Effects = dropTarget.DragOver(DragObject, sender, e);
            }
            else
            {
                // With no target or no pending object, the drop is refused.
                e.Effects = DragDropEffects.None;
            }

            // Marked handled in both cases, so the effects set here are the ones used.
            e.Handled = true;
        }

        public static void OnDrop(IDropTarget dropTarget, object sender, DragEventArgs e)
        {
            if (dropTarget == null || DragObject == null)
            {
                e.Effects = DragDropEffects.None;
            }
            else
            {
                Trace.WriteLine("OnTargetDrop()");

                dropTarget.Drop(DragObject, sender, e);
                // Only an accepted drop clears the object here; a refused drop leaves it for
                // DoDragDrop to reset.
                DragObject = null;
            }

            e.Handled = true;
            // Cleared on every drop, refused or accepted, so DoDragDrop sees a completed drag.
            IsDraging = false;
        }
    }
}
