namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    /// <summary>
    /// Sizes run from smallest at 0 to largest, so comparing values compares sizes.
    /// </summary>
    public enum EddlSize
    {
        XX_SMALL,    // xx-small
        X_SMALL,   // x-small
        SMALL,     // small
        MEDIUM,    // medium
        LARGE,     // large
        X_LARGE,   // x-large
        XX_LARGE,   // xx-large
    }
}
