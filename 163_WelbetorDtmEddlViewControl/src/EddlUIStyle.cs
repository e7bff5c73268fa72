namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// The UI style of the EDDL view.
    /// </summary>
    public enum EddlUIStyle
    {
        /// <summary>
        /// Desktop style
        /// </summary>
        DesktopStyle = 0,

        /// <summary>
        /// Touch pad style
        /// </summary>
        TouchPadStyle = 1
    }
}
