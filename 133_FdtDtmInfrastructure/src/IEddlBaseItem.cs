using System.Collections.Generic;

using Welbetor.Dds.Hart;

using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.Infrastructure.DtmMessages;
using System.Windows.Controls;

namespace Fdt.Dtm.Infrastructure
{
    /// <summary>
    /// This is the contract for one EDDL item view. The Load, Download, Upload and Refresh methods
    /// return true on success.
    /// </summary>
    public interface IEddlBaseItem
    {
        /// <summary>
        /// Both arguments are passed by ref, so an implementation may replace the caller's frame
        /// and view references.
        /// </summary>
        void Create(ref IWpfEddlCommunicateFunction _mainFrame, ref ContentControl _view);

        /// <summary>
        /// read item raw value from device
        /// </summary>
        bool Load();

        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        bool Download();

        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        bool Upload(bool all_parameter = true);

        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        bool Refresh();

        /// <summary>
        /// Gets the list of download item.
        /// </summary>
        /// <value>The list of download item.</value>
        Dictionary<string, byte[]> DownloadItem { get; }
    }
}
