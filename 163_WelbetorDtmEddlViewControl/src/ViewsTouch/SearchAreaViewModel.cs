namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    /// <summary>
    /// This class SearchAreaViewModel is used to define search view.
    /// </summary>
    class SearchAreaViewModel
    {
        /// <summary>
        /// create instance.
        /// </summary>
        public SearchAreaViewModel()
        {
        }
    }
}
