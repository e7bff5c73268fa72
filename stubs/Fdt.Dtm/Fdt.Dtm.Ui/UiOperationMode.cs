// Stand-in for the FDT 2 standard library type Fdt.Dtm.Ui.UiOperationMode: how a DTM user interface runs alongside other user interfaces of the same DTM.
namespace Fdt.Dtm.Ui
{
    public enum UiOperationMode
    {
        Exclusive,
        OnlineWithoutLiveList,
        Online,
        /// <summary>The user interface is shown in a window of its own.</summary>
        Window,
        /// <summary>The user interface is shown modeless: the user can go on working in the frame beside it.</summary>
        Modeless,
        /// <summary>The user interface works on the local data of the DTM only.</summary>
        Local,
        /// <summary>The user interface blocks the other user interfaces of the DTM while it is open.</summary>
        Block,
        /// <summary>The user interface is shown as a document of the frame.</summary>
        Document,
        /// <summary>The user interface observes a single device only.</summary>
        SingleObservation,
        /// <summary>The user interface configures the device (parameter setting, not observation).</summary>
        Configuration,
        /// <summary>The user interface runs for the user in the frame's normal working mode.</summary>
        User
    }
}
