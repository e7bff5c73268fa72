using System;
using System.Collections.Generic;
using System.Windows;

using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.Infrastructure.DataTypes;

using Welbetor.Dds.Hart;

using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.Infrastructure.DtmMessages;

namespace Fdt.Dtm.Infrastructure.UserInterface
{
    /// <summary>
    /// Interface for communicate function wrapper.
    /// </summary>
    public interface IWpfEddlCommunicateFunction
    {
        /// <summary>
        /// Reads the device information.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="deviceType">Type of the device.</param>
        /// <param name="devTypeId">The development type id.</param>
        /// <param name="devRev">The development rev.</param>
        /// <param name="vendor">The vendor.</param>
        /// <param name="vendorId">The vendor id.</param>
        void ReadDeviceInformation(out string model, out string deviceType, out string devTypeId, out string devRev, out string vendor, out string vendorId);

        /// <summary>
        /// Reads the device configuration folder path.
        /// </summary>
        /// <param name="folderpath">The folderpath.</param>
        void ReadDeviceConfigFolderPath(out string folderpath);

        /// <summary>
        /// Reads the configuration folder path.
        /// </summary>
        /// <param name="folderpath">The folderpath.</param>
        void ReadConfigFolderPath(out string folderpath);

        /// <summary>
        /// Reads the EDDL item information.
        /// </summary>
        /// <param name="itemIds">The item ids.</param>
        /// <param name="callbackAction">The callback action.</param>
        /// <remarks><see cref="IItemBaseInformation"/></remarks>
void ReadEddlItemInformation(uint[] itemIds, Action<IItemBaseInformation[]> callbackAction = null);

        /// <summary>
        /// Reads the EDDL item information.
        /// </summary>
        /// <param name="itemIds">The item ids.</param>
        /// <param name="callbackAction">The callback action.</param>
        /// <remarks><see cref="IItemBaseInformation"/></remarks>
        void ReadEddlItemInformation2(uint[] itemIds);

        /// <summary>
        /// This overload takes a single id, despite the parameter name, and returns its result
        /// through the out parameter instead of a callback.
        /// </summary>
        void ReadEddlItemInformation(uint itemIds, out IItemBaseInformation item);

        /// <summary>
        /// Reads the EDDL item information.
        /// </summary>
        /// <param name="symNames">The symbol names.</param>
        /// <param name="items">The items.</param>
        /// <remarks><see cref="IItemBaseInformation"/></remarks>
        void ReadEddlItemInformation(string[] symNames, out List<IItemBaseInformation> items);

        /// <summary>
        /// Reads the EDDL item information by symbol name, then hands the items to the callback.
        /// </summary>
        /// <param name="symNames">The symbol names.</param>
        /// <param name="items">The items.</param>
        /// <param name="callbackAction">The callback action; null for none.</param>
        void ReadEddlItemInformation(string[] symNames, out List<IItemBaseInformation> items, Action<List<IItemBaseInformation>> callbackAction);

        /// <summary>
        /// Presets the value of the item.
        /// </summary>
        /// <param name="functionId">The function id.</param>
        /// <param name="symbolName">Name of the symbol.</param>
        /// <param name="value">The value.</param>
        void PreSetItemValue(int functionId, string symbolName, byte[] value);

          /// <summary>
        /// Gets the value of the multi item.
        /// </summary>
        /// <param name="symNames">The item names.</param>
        /// <param name="callbackAction">The callback action.</param>
        /// <param name="useDragonX">Flag for should use dragonX.</param>
        /// <returns>Get command result.</returns>
        bool GetItemValue(List<string> symNames, Action<Dictionary<string, byte[]>, Dictionary<string, byte>, Dictionary<string, byte>, CommunicationErrorData> callbackAction = null, bool useDragonX = false);

        /// <summary>
        /// Set the value of the multi item.
        /// </summary>
        /// <param name="downloadItems">Download item name list.</param>
        /// <param name="callbackAction">The callback action.</param>
        /// <returns>Set command result.</returns>
        bool SetItemValue(Dictionary<string, byte[]> downloadItems, Action callbackAction = null);

        /// <summary>
        /// Set the value of the multi item.
        /// </summary>
        /// <param name="downloadItems">Download item name list.</param>
        /// <param name="callbackAction">The callback action.</param>
        /// <returns>Set command result.</returns>
        bool SetItemValue(Dictionary<string, byte[]> downloadItems, Action<Dictionary<string, byte[]>> callbackAction);

        /// <summary>
        /// Gets the value of the multi dataset.
        /// </summary>
        /// <param name="symNames">The item names.</param>
        /// <param name="callbackAction">
        /// true:Operation successful
        /// false:Operation failed
        /// </param>
        /// <returns>Get command result.</returns>
        bool GetDatasetValue(List<string> symNames, Action<Dictionary<string, byte[]>, Dictionary<string, byte[]>> callbackAction = null);

        /// <summary>
        /// Set the value of the multi dataset.
        /// </summary>
        /// <param name="symName">The item names.</param>
        /// <param name="value">value</param>
        /// <returns>Set command result.</returns>
        bool SetDatasetValue(string symName, byte[] value);

        /// <summary>
        /// Refreshes the unit relation.
        /// </summary>
        /// <param name="callbackAction">The callback action.</param>
        void RefreshUnitRelation(Action callbackAction = null);

        /// <summary>
        /// Refreshes the unit relations of the given items only.
        /// </summary>
        void RefreshUnitRelation(uint[] itemIds, Action callbackAction = null);
        /// <summary>
        /// The callback is optional and defaults to null.
        /// </summary>
        void ClearStoredList(Action callbackAction = null);

        /// <summary>
        /// Executes the method.
        /// </summary>
        /// <param name="symName">Name of the symbol.</param>
        /// <param name="callbackAction">The callback action.</param>
        bool ExecuteMethod(string[] symName, Action callbackAction = null, bool needsUpdate = true);

        /// <summary>
        /// As ExecuteMethod; needsDisplayDisable false keeps the display usable while the methods run.
        /// </summary>
        bool ExecuteMethod(string[] symName, Action callbackAction, bool needsUpdate, bool needsDisplayDisable);

        /// <summary>
        /// Communications the method.
        /// </summary>
        /// <param name="cmd">The command.</param>
        /// <param name="Reqeust">The reqeust.</param>
        /// <param name="callbackAction">The callback action.</param>
        int CommunicationDevice(short cmd, byte[] Reqeust, Action<byte[], byte, byte, CommunicationErrorData> callbackAction = null);
        /// <summary>
        /// Requests are keyed by byte-array reference. HashSet does not compare array contents, so
        /// two arrays with equal bytes are both kept, and the replies are matched by reference too.
        /// </summary>
        int CommunicationDevice(HashSet<byte[]> requests, Action<Dictionary<byte[], byte[]>, CommunicationErrorData> callbackAction = null);

        /// <summary>
        /// Gets the base function id.
        /// </summary>
        /// <value>The base function id.</value>
        int FunctionId { get; }

        /// <summary>
        /// Executes the UI function.
        /// </summary>
        /// <param name="functionId">The function id.</param>
        /// <param name="isModal">Is modal.</param>
        bool ExecuteUiFunction(int functionId, bool isModal);

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="button">The button.</param>
        /// <param name="icon">The icon.</param>
        bool ShowMessageBox(string message, string caption = null, MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None, Action<MessageBoxResult> callbackAction = null);

        /// <summary>
        /// Closes the UI function.
        /// </summary>
        /// <param name="functions">The functions.</param>
        bool CloseUiFunction(List<IUserInterfaceFunctionController> functions);

        /// <summary>
        /// Ends sequential communication.
        /// </summary>
        void CancelCommunication();

        /// <summary>
        /// communication status.
        /// </summary>
        bool GetCommunicationStatus();

        /// <summary>
        /// Copy to DDS data.
        /// </summary>
        /// <param name="symId">The Symbol ID of the source item.</param>
        bool Copy2DdsData(uint symId);

        /// <summary>
        /// Sets the state of Apply button, Close button and Help button.
        /// </summary>
        /// <param name="enabledApply">Enable apply.</param>
        /// <param name="enabledClose">Enable close.</param>
        /// <param name="enabledHelp">Enable help.</param>
        void SetStandardAction(bool enabledApply, bool enabledClose, bool enabledHelp = false);

        /// <summary>
        /// Is initialized child EDDL Items.
        /// </summary>
        bool IsInitializedChildItem { get; set; }

        /// <summary>
        /// Gets the write protect value.
        /// </summary>
        /// <param name="WriteProtect">The write protect value.</param>
        void GetWriteProtectValue(out WriteProtectEnum WriteProtect);

        /// <summary>
        /// This sets the communication error state that the implementation tracks;
        /// GetCommunicationStatus reads the communication status.
        /// </summary>
        void SetCommunicationErrorStatus(bool isError);

        /// <summary>
        /// True while the frame shows a communication error.
        /// </summary>
        bool HasCommunicationError();

        /// <summary>
        /// Runs the EDDL actions (methods) named by symName one after the other; the callback gets
        /// the result of the run.
        /// </summary>
        bool ExecuteAction(string[] symName, Action<OperationResult> callbackAction = null);

        /// <summary>
        /// Ends the progress bar the frame shows during a long communication.
        /// </summary>
        void StopProgressbar();

        /// <summary>
        /// Stores all the given values (symbol name - raw value) as reference values of the dataset;
        /// with toWait the call returns when they are stored.
        /// </summary>
        bool SetDatasetRefValueAll(Dictionary<string, byte[]> values, bool toWait);

        /// <summary>
        /// Fills the dataset with the given offline items.
        /// </summary>
        void InitializeDataset(IItemBaseInformation[] items, Action callbackAction = null);
    }
}
