using System.Windows.Controls;

namespace Fdt.Dtm.Infrastructure.UserInterface
{
    /// <summary>
    /// This exposes the layout areas of the menu UI, along with the current item and the selected
    /// tab.
    /// </summary>
    public interface IWpfUiBaseFunction
    {
        /// <summary>
        /// These panels are read-only references; callers fill them but do not replace them.
        /// </summary>
        StackPanel MenuAreaWindow { get; }
        TabControl MenuAreaTabWindow { get; }
        Grid MenuTreeAreaWindow { get; }
        IEddlBaseItem CurrentEddlItem { get; set; }
        /// <summary>
        /// This is an index into MenuAreaTabWindow, so a value outside that tab control's range is
        /// possible.
        /// </summary>
        int SelectedTabControlIndex { get; set; }

        /// <summary>
        /// Brings the parameter found by the keyword search back into view (again after a
        /// relayout when isReLocated is true).
        /// </summary>
        void LocatedKeyWordParameter(bool isReLocated = false);

        /// <summary>
        /// Drops the items kept from the last read of the menu area.
        /// </summary>
        void ClearStoredItems();

        /// <summary>
        /// Items kept from the last read of the menu area.
        /// </summary>
        System.Collections.Generic.List<IEddlBaseItem> StoredItems { get; }

        /// <summary>
        /// True while the user works in the menu tree area.
        /// </summary>
        bool IsMenuTreeAreaWindowOperated { get; }
    }
}
