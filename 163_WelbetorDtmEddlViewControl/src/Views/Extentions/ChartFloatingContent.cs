using System;
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.Dtm.EddlViewControl.Views.Extentions
{
    /// <summary>
    /// Floats over the plot area while a zoom range is picked; its button ends the picking and
    /// raises ZoomRangeFinished.
    /// </summary>
    public class ChartFloatingContent : ContentControl
    {
        public ChartFloatingContent()
        {
            var finishButton = new Button
            {
                Content = "OK",
                HorizontalAlignment = HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Bottom
            };
            finishButton.Click += (sender, e) => RaiseZoomRangeFinished();
            Content = finishButton;
        }

        /// <summary>
        /// Raised when the user ends picking the zoom range.
        /// </summary>
        public event EventHandler ZoomRangeFinished;

        private void RaiseZoomRangeFinished()
        {
            if (ZoomRangeFinished != null)
            {
                ZoomRangeFinished(this, EventArgs.Empty);
            }
        }
    }
}
