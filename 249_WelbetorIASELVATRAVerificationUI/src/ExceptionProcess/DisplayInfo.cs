namespace Welbetor.IA.SELVATRA.Verification.UI.ExceptionProcess
{
    /// <summary>
    ///  Display attribute control class
    /// </summary>
    public class DisplayInfo
    {
        /// <summary>
        /// Display label
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// DisplayValue
        /// </summary>
        public string DisplayValue { get; set; }
    }
}
