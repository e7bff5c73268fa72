namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    /// <summary>
    /// The scaling of an axis
    /// </summary>
    public enum AxisScaling
    {
        /// <summary>
        /// Explicit values keep LINEAR at 0 and LOGARITHMIC at 1 regardless of member order.
        /// </summary>
        LINEAR = 0,
        LOGARITHMIC = 1
    }
}
