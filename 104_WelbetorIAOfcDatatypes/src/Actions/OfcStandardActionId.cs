namespace Welbetor.IA.Ofc.Datatypes.Actions
{
    /// <summary>
    /// The OFC standard action IDs.
    /// </summary>
    public enum OfcStandardActionId
    {
        /// <summary>
        /// Applies the current command preferences.
        /// </summary>
        Apply,

        /// <summary>
        /// Closes the application.
        /// </summary>
        Close,

        /// <summary>
        /// Opens the OFC help file.
        /// </summary>
        Help,

        /// <summary>
        /// Accepts and closes the application.
        /// </summary>
        OK,

        /// <summary>
        /// Indicates the Cancel action
        /// </summary>
        Cancel
    }
}
