using System;
using Fdt.Dtm.Infrastructure.DataTypes;
using Welbetor.Dds.Hart;

namespace Fdt.Dtm.Infrastructure
{
    /// <summary>
    /// Interface for communicate function wrapper.
    /// </summary>
    public interface IOfflineCommunicateFunction
    {
        /// <summary>
        /// Reads the EDDL item information from DDS data without dependency for <see cref="CustomInfo.Category" />.
        /// </summary>
        /// <param name="itemIds">The item ids.</param>
        /// <param name="callbackAction">The callback action.</param>
        /// <remarks><see cref="IItemBaseInformation"/></remarks>
        void ReadEddlItemInformationOffline(uint[] itemIds, Action<IItemBaseInformation[], IItemBaseInformation[]> callbackAction = null);

        /// <summary>
        /// Reads the EDDL item information from DDS data.
        /// </summary>
        /// <param name="itemIds">The item ids.</param>
        /// <param name="callbackAction">The callback action.</param>
        /// <remarks><see cref="IItemBaseInformation"/></remarks>
        void ReadEddlItemInformationOffline(uint[] itemIds, Action<IItemBaseInformation[], IItemBaseInformation[] , CustomInfo> callbackAction = null);

        /// <summary>
        /// Refresh the EDDL item and related item of this item.
        /// </summary>
        /// <returns></returns>
        void RefreshEditBaseItem();

        /// <summary>
        /// This is a read-write flag with no documentation here; its effect depends on the
        /// implementation.
        /// </summary>
        bool SyncDataSet { get; set; }
        /// <summary>
        /// The optional isValueClear flag defaults to false. The return value reports whether the
        /// value was set.
        /// </summary>
        bool SetDatasetRefValue(string symName, byte[] value, bool isValueClear = false);

        /// <summary>
        /// Set while the offline view takes the values of a dataset change.
        /// </summary>
        bool IsUnderRefresh { get; set; }

        /// <summary>
        /// Set while the offline view reloads its values; a refresh asked for meanwhile is skipped.
        /// </summary>
        bool IsUnderReload { get; set; }
    }
}
