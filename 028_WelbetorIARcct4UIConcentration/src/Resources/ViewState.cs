namespace Welbetor.IA.Rcct4.UI.Concentration.Resources
{
   /// <summary>
   /// To maintain the state of the views they have to follow
   /// </summary>
   public enum ViewState
    {
        /// <summary>
        /// Input View
        /// </summary>
        Input,
        /// <summary>
        /// Output View
        /// </summary>
        Output,
        /// <summary>
        /// Report View
        /// </summary>
        Report
    }
}
