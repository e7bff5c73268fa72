/*
 * Declares a drop target's two calls: DragOver answers with the allowed DragDropEffects, and Drop
 * receives the DragObject.
 */
using System.Windows;

namespace WPF.MVVM.Componets.DragDrop
{
    public interface IDropTarget
    {
        DragDropEffects DragOver(DragObject dragObject, object sender, DragEventArgs e);
        void Drop(DragObject dragObject, object sender, DragEventArgs e);
    }
}
