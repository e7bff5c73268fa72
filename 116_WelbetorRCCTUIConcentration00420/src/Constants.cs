namespace Welbetor.RCCT.UI.Concentration_004204
{
    /// <summary>
    /// Numbers shared by the concentration view models: the decimal places allowed in the input
    /// grids and the value string.IndexOf returns when the text is not found.
    /// </summary>
    public static class Constants
    {
        public const int DECIMAL_PLACES5 = 5;

        public const int DECIMAL_PLACES10 = 10;

        public const int INDEX_NOT_FOUND = -1;
    }
}
