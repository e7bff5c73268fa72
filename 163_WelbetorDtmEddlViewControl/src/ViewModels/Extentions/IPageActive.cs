namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    /// <summary>
    /// The interface using for define action when page activate.
    /// Since configuration page need a timer to refresh displayed value.
    /// It will be better to start the timer when page activate and stop it when page deactivate.
    /// </summary>
    public interface IPageActive
    {
        /// <summary>
        /// Function invoked when page activated.
        /// </summary>
        void OnActive();

        /// <summary>
        /// Function invoked when page deactivated.
        /// </summary>
        void OnDeactive();
    }
}
