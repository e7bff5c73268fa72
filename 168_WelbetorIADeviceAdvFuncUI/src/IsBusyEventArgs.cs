/*
 * Event data for IsBusyChanged, carrying the busy value at the moment it was raised.
 */
using System;

namespace Welbetor.IA.Device.AdvFunc.UI
{
    public class IsBusyEventArgs:EventArgs
    {

        public IsBusyEventArgs(bool isBusy)
        {
            this.IsBusy = isBusy;
        }

        public bool IsBusy
        {
            get;
            private set;
        }

    }
}
