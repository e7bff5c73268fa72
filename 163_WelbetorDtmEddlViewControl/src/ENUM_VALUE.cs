namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// One entry of an enumerated variable: its numeric value, with display text and help.
    /// </summary>
    public class ENUM_VALUE
    {
        /// <summary>
        /// Enumeration value
        /// </summary>
        public uint value { get; set; }

        /// <summary>
        /// Explanation
        /// </summary>
        public string desc { get; set; }

        /// <summary>
        /// Help
        /// </summary>
        public string help { get; set; }
    }
}
