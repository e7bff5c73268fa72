namespace Welbetor.Dtm.EddlViewControl
{
    using System.Windows;
    using Welbetor.Dds.Hart;
    using Welbetor.Dtm.EddlViewControl.Controls;

    /// <summary>
    /// The Interface of find eddl item.
    /// </summary>
    public interface IFindEddlItem
    {
        /// <summary>
        /// Gets or sets the visible is search success marker label.
        /// </summary>
        Visibility FoundMarkEnabled { get; set; }

        /// <summary>
        /// Gets highlight label
        /// </summary>
        HighLightContent HightLightLabel
        {
            // Read-only through this interface; SetFindMarker is the member that takes the keyword
            // to mark.
            get;
        }

        /// <summary>
        /// The method can mark matched search keyword.
        /// </summary>
        /// <param name="KeyWord">keyword.</param>
        void SetFindMarker(string KeyWord);

        /// <summary>
        /// Gets or sets the base item.
        /// </summary>
        IItemBaseInformation BaseItem { get; set; }
    }

#pragma warning restore 1591
}
