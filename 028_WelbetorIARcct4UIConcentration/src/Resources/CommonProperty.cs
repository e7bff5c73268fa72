namespace Welbetor.IA.Rcct4.UI.Concentration.Resources
{
    /// <summary>
    /// Common property indexes.
    /// </summary>
    public static class CommonProperty
    {
        /// <summary>
        /// The value of a data pair to convert: 0 = X (temperature), 1 = Y (density), as the
        /// index argument of ConversionUtility.ToCollectionPairAnotherDisplayUnit expects.
        /// </summary>
        public enum PropertyList
        {
            X = 0,
            Y = 1
        }
    }
}
