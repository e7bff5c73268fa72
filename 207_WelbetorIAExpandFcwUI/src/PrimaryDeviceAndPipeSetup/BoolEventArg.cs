namespace Welbetor.IA.ExpandFcw.UI.PrimaryDeviceAndPipeSetup
{
    using System;

    /// <summary>
    /// Class to encapsulate the bool value for events.
    /// </summary>
    /// <seealso cref="System.EventArgs" />
    public class BoolEventArg : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BoolEventArg"/> class. 
        /// Constructor to initialize the boolean variable .
        /// </summary>
        /// <param name="boolVal">The bool value.</param>
        public BoolEventArg(bool boolVal)
        {
            // The value is fixed at construction; the private setter keeps handlers from changing
            // it.
            this.Value = boolVal;
        }

        #region Properties

        /// <summary>
        /// Gets the Bool value.
        /// </summary>
        /// <value>The Bool value.</value>
        public bool Value { get; private set; }
        #endregion
    }
}
