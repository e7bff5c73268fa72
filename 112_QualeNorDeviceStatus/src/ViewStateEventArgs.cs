/*
 * Event data carrying one ViewState, fixed by the constructor and read-only to handlers.
 */
using System;
namespace QualeNor.DeviceStatus
{
    public class ViewStateEventArgs:EventArgs
    {
        public ViewState ViewState { get; private set; }
        public ViewStateEventArgs(ViewState state)
        {
            this.ViewState = state;
        }
    }
}
