// Stand-in for the FDT 2 standard library type Fdt.Deployment.UiControlType: the kind of control a DTM user interface function shows.
namespace Fdt.Deployment
{
    public enum UiControlType
    {
        /// <summary>A Windows Forms control.</summary>
        Windows,
        /// <summary>A WPF control.</summary>
        Wpf,
        /// <summary>A control shown through a user control host.</summary>
        UserControlHost,
        /// <summary>A window of its own (CreateControl returns the window object).</summary>
        Window,
        /// <summary>A native window handle control.</summary>
        Native,
        /// <summary>A window that the DTM shows itself, not parented in the frame.</summary>
        Unparented,
        /// <summary>A control docked at the left side of the frame.</summary>
        ControlDockLeft,
        /// <summary>A dialog window of the function, modal or not (IsModal).</summary>
        Dialog,
        /// <summary>A device editor view of the function, shown by the frame in its editor area.</summary>
        DeviceEditor,
        /// <summary>Earlier name of Wpf (Avalon was the code name of WPF).</summary>
        Avalon = Wpf,
        /// <summary>Another name of Windows (a Windows Forms control).</summary>
        WinForms = Windows
    }
}
