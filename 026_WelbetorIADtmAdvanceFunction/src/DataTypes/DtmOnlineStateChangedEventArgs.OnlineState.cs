using System;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    #region public classes

    /// <summary>
    /// DtmOnlineStateChangedEventArgs
    /// </summary>
    public partial class DtmOnlineStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DtmOnlineStateChangedEventArgs"/> class.
        /// </summary>
        public DtmOnlineStateChangedEventArgs()
        {
        }

        /// <summary>
        /// Gets or sets the new value.
        /// </summary>
        /// <value>The new value.</value>
        public DtmOnlineState OnlineState
        {
            // A defaulted instance reports Offline, since Offline is 0 in DtmOnlineState.
            get { return this.onlineState; }
            set { this.onlineState = value; }
        }

        #region Private members
        /// <summary>
        /// new value.
        /// </summary>
        private DtmOnlineState onlineState;
        #endregion //Private members
    }
    #endregion //public classes
}
