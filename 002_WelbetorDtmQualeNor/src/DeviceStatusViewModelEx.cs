/*
 * Fills the base device-status view's process-variable view models from three loaded lists, which
 * it hands to a QualeNorDeviceVariablesAssignment. LoadProcessVariableItem first uploads the
 * default variable assignment at once. It then asks the device for the assigned variables
 * asynchronously. Once the unit items are read, a background task reads the EDDL item information
 * and uploads again, this time running the registered update actions. bwRefreshProcessVariables
 * repeats only that asynchronous pass. The shared varlist field maps each variable key to a symbol
 * name and must be set before UploadVariableData runs, because that method matches items against
 * it.
 */
#region Using Directives
using System.ComponentModel;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.DtmMessages;
using Welbetor.Dds.Hart;
#endregion
namespace Welbetor.Dtm.QualeNor
{
    public class DeviceStatusViewModelEx : DeviceStatusViewModel
    {
        DeviceStatusCommunicationDataModel _commDataModel;
        public DeviceStatusViewModelEx(DeviceStatusCommunicationDataModel commDataModel)
        {
            _commDataModel = commDataModel;
            // Process-variable items stay hidden until the asynchronous pass in
            // LoadProcessVariableItem has uploaded the assigned variables.
            this.isPVItemsVisible = false;
        }

        protected override void bwRefreshProcessVariables(object sender, DoWorkEventArgs e)
        {
            QualeNorDeviceVariablesAssignment dva;
            // If any of the three variable lists fails to load, the refresh ends without
            // requesting anything from the device.
            if (!CreateQualeNorDeviceVariablesAssignment(out dva)) { return; }

            dva.RequestAssignedDeviceVariablesAsync(() =>
            {
                // Several keys may share one unit or symbol name, so names are de-duplicated
                // before reading; UploadVariableData later fans each read item back out to every
                // key that maps to it.
                List<string> unit_list = dva.AssignedUnitList.Values.Distinct().ToList();
                mainWindow.GetItemValue(unit_list, (unit_response, unit_responseCodes, unit_deviceStatuses, unit_commError) =>
                 {
                     Task _1 = Task.Factory.StartNew(() =>
                     {
                         varlist = dva.AssignedVariableList;
                         List<IItemBaseInformation> varItems;
                         mainWindow.ReadEddlItemInformation(varlist.Values.Distinct().ToArray(), out varItems, null);
                         // The background refresh replaces the view models and calls the
                         // update actions.
                         UploadVariableData(varItems, true);
                     });
                 }, UseDragonX);
            }, UseDragonX);
        }

        protected override bool LoadProcessVariableItem()
        {
            QualeNorDeviceVariablesAssignment dva;
            List<IItemBaseInformation> varItems;
            if (this.mainWindow == null) { return false; }
            if (!CreateQualeNorDeviceVariablesAssignment(out dva)) { return false; }
            // The default assignment gives the view something to show right away, without running
            // update actions, before the device answers.
            dva.RequestDefaultDeviceVariables();

            varlist = dva.AssignedVariableList;
            string[] distinctValues = varlist.Values.Distinct().ToArray();
            mainWindow.ReadEddlItemInformation(distinctValues, out varItems, null);
            UploadVariableData(varItems, false);

            dva.RequestAssignedDeviceVariablesAsync(() =>
            {
                List<string> unit_list = dva.AssignedUnitList.Values.Distinct().ToList();
                mainWindow.GetItemValue(unit_list, (unit_response, unit_responseCodes, unit_deviceStatuses, unit_commError) =>
                {
                    Task _ = Task.Factory.StartNew(() =>
                    {
                        varlist = dva.AssignedVariableList;
                        distinctValues = varlist.Values.Distinct().ToArray();
                        mainWindow.ReadEddlItemInformation(distinctValues, out varItems, null);

                        Thread.Sleep(100);
                        UploadVariableData(varItems, true);
                        // Items become visible only after the assigned variables have replaced the
                        // defaults.
                        this.IsPVItemsVisible = true;
                    });
                }, UseDragonX);
            }, UseDragonX);
            // Returns true as soon as the default pass is done, while the asynchronous pass may
            // still be running.
            return true;
        }
        protected bool CreateQualeNorDeviceVariablesAssignment(out QualeNorDeviceVariablesAssignment dva)
        {
            dva = null;
            object loadedDeviceVariableCodes;
            // Lists load in order: device variable codes, pre-read units, then variables; the
            // first failing load returns false and leaves dva null.
            if (!LoadVariableList(out loadedDeviceVariableCodes, "DeviceVariableCodeList")) { return false; }
            Dictionary<string, string> deviceVariableCodes = loadedDeviceVariableCodes as Dictionary<string, string>;

            object loadedUnits;
            if (!LoadVariableList(out loadedUnits, "PreReadVariableList")) { return false; }
            Dictionary<string, string> units = loadedUnits as Dictionary<string, string>;

            object loadedVariables;
            if (!LoadVariableList(out loadedVariables, "VariableList")) { return false; }
            Dictionary<string, string> variables = loadedVariables as Dictionary<string, string>;

            dva = new QualeNorDeviceVariablesAssignment(mainWindow);
            dva.RequestDeviceVariableCodeList = deviceVariableCodes;
            dva.RequestUnitList = units;
            dva.RequestVariableList = variables;
            return true;
        }
        /// <summary>
        /// Matches each read item to every varlist entry whose value equals the item's symbol name.
        /// For example, keys PV and SV both mapped to the same name yield two separate view models
        /// from one item. Each view model is created against the shared communication model,
        /// uploaded, and stored in variableData under its key, replacing any earlier entry.
        /// </summary>
        private void UploadVariableData(List<IItemBaseInformation> varItems, bool doUpdateAction)
        {
            foreach (IItemBaseInformation varItem in varItems)
            {
                foreach (KeyValuePair<string, string> variable in varlist)
                {
                    IEddlBaseItem eddlItem;
                    if (varItem.sym_name != variable.Value) { continue; }
                    var factory = new ClassFactoryEddlViewModel();
                    eddlItem = factory.CreateInstance(varItem) as IEddlBaseItem;
                    ContentControl _contentControl = this.mainWindow as ContentControl;
                    eddlItem.Create(ref _commDataModel, ref _contentControl);
                    eddlItem.Upload(true);
                    variableData[variable.Key] = eddlItem as EddlVariableViewModelBase;
                    // Only actions registered under the same key are called, and each receives the
                    // newly stored view model.
                    if (doUpdateAction)
                    {
                        foreach (var pairActions in UpdateProcessVariableItemsActions)
                        {
                            if (pairActions.Key != variable.Key) { continue; }
                            pairActions.Value(variableData[variable.Key]);
                        }
                    }
                }
            }
        }
    }
}
