// Stand-in for the FDT 2 standard library type Fdt.Dtm.Ui.UiOperationMode: how a DTM user interface runs alongside other user interfaces of the same DTM.
namespace Fdt.Dtm.Ui
{
    public enum UiOperationMode
    {
        Exclusive,
        OnlineWithoutLiveList,
        Online,
        /// <summary>The user interface is shown in a window of its own.</summary>
        Window
    }
}
