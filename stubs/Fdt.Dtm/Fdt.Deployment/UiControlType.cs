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
        Window
    }
}
