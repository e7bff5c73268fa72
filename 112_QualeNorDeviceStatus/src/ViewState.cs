/*
 * Flag set of the statuses to show, combined by bitwise OR, plus the handler type for its change
 * event.
 */
using System;
using System.Linq.Expressions;
using WPF.MVVM.Componets;

namespace QualeNor.DeviceStatus
{
    public delegate void ViewStateChangedHandlerEvent(object sender, ViewStateEventArgs e);

    [Flags]
    public enum ViewState
    {
        Unused = 0,
        Normal = 1,
        Warn = 2,
        Error = 4,
    }
}
