/*
 * Column type whose cells move keyboard focus into their edit template when they enter edit mode,
 * then hand over to the normal DataGridTemplateColumn preparation.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Welbetor.Dtm.QualeNor.TCUserTable
{
    /// <summary>
    /// Derived class of DataGridTemplateColumn. Focus on Edit Mode.
    /// </summary>
    public class CustomDataGridTemplateColumn : DataGridTemplateColumn
    {
        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            // Focus goes to the first focusable element inside the edit template, so typed input
            // lands there without an extra click.
            editingElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
            return base.PrepareCellForEdit(editingElement, editingEventArgs);
        }
    }
}
