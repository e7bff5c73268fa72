/*
 * Declares how a source builds a DragObject from a mouse-button event and its sender.
 */
using System.Windows.Input;

namespace WPF.MVVM.Componets.DragDrop
{
    /// <summary>
    /// 可拖拽源接口。
    /// </summary>
    public interface IDragSource
    {
        DragObject GetDragObject(object sender, MouseButtonEventArgs e);
    }
}
