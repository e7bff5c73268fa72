/*
 * Shows a drag preview adorner over a scope element and moves it to follow the cursor while a drag
 * runs. StartAdorner ends any earlier session and stores the scope and adorner, creating a
 * DefaultDragAdorner of the dragged element if none is given. It then adds the adorner to the
 * scope's adorner layer and hooks GiveFeedback. On each GiveFeedback the Win32 screen cursor
 * position is converted into scope coordinates and the adorner is moved there. StopAdorner removes
 * the adorner, unhooks the handler and clears the session.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace WPF.MVVM.Componets.DragDrop
{
    /// <summary>
    /// 根据输入拖动鼠标指针上的视觉装饰器
    /// </summary>
    public class DragAdornerManager
    {
        #region Win32

        /// <summary>
        /// Sequential layout of two 32-bit integers, matching what GetCursorPos writes into.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct Win32Point
        {
            public Int32 X;
            public Int32 Y;
        };

        [DllImport("user32.dll")]
        private static extern bool GetCursorPos(ref Win32Point pos);

        #endregion

        #region Members

        /// <summary>
        /// Both fields are null whenever no session is active.
        /// </summary>
        private UIElement adornerScope = null;   //视觉装饰层范围
        private DragAdorner dragAdorner = null;  //拖动装饰层

        private GiveFeedbackEventHandler feedbackEventHandler = null;

        #endregion

        public void StartAdorner(UIElement dragElement, UIElement dragScope, DragAdorner dragAdorner = null)
        {
            // Stopping first means a repeated start removes the previous adorner and handler
            // instead of leaking them.
            StopAdorner();

            // If either element is null the manager stays stopped, with no adorner shown.
            if (dragElement != null && dragScope != null)
            {
                this.adornerScope = dragScope;
                this.dragAdorner = dragAdorner;

                this.feedbackEventHandler = new GiveFeedbackEventHandler(AdornerScope_GiveFeedback);
                this.adornerScope.GiveFeedback += feedbackEventHandler;

                if (this.dragAdorner == null)
                {
                    this.dragAdorner = new DefaultDragAdorner(this.adornerScope, dragElement, 0.75);
                }

                AdornerLayer layer = AdornerLayer.GetAdornerLayer(this.adornerScope);
                // GetAdornerLayer returns null when no adorner layer exists above the scope, and
                // no preview is shown then.
                if (layer != null)
                {
                    layer.Add(this.dragAdorner);
                }

                Trace.WriteLine("StartAdorner()");
            }
        }

        public void StopAdorner()
        {
            if (this.adornerScope != null)
            {
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(this.adornerScope);
                if (layer != null)
                {
                    layer.Remove(this.dragAdorner);
                }
                // Unhooks the same delegate instance that was stored at start.
                this.adornerScope.GiveFeedback -= feedbackEventHandler;

                Trace.WriteLine("StopAdorner()");
            }
            // Cleared even when no scope was set, so the manager always ends up idle.
            this.dragAdorner = null;
            this.adornerScope = null;
        }

        /// <summary>
        /// GiveFeedback bubbles up from the drag source, so this runs only when the source lies
        /// inside the scope.
        /// </summary>
        private void AdornerScope_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            if (dragAdorner != null)
            {
                // PointFromScreen converts screen pixels into the scope's own coordinate space.
                Point point = this.adornerScope.PointFromScreen(Win32GetCursorPos());
                dragAdorner.SetPosition(point);

                Trace.WriteLine(point.ToString());
            }
        }

        public static Point Win32GetCursorPos()
        {
            Win32Point w32Mouse = new Win32Point();
            // The return value is ignored; if the call fails, the zero-initialised struct yields
            // (0,0).
            GetCursorPos(ref w32Mouse);
            return new Point(w32Mouse.X, w32Mouse.Y);
        }
    }
}
