/*
 * Loads a model-specific plug-in assembly from the folder of the executing assembly, creates its
 * data-model and variable objects by device type and revision, and then prefetches enum lists
 * through CommInterface. LoadAsm fills _asm, _dataModel and _variable. LoadData runs base.LoadData
 * and LoadVariableList, then replaces _unitListX with the enum strings fetched for the "unit_x"
 * entry. Reads, writes and message boxes pass straight through to CommInterface and MessageBox.
 */
namespace QualeNor.TCUserTable
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using Welbetor.Dtm.QualeNor.TCUserTable;

    public class TCUserTableViewModel : TCUserTableViewModelBase
    {
        /// <summary>
        /// Names are the prefix plus the device type as four hex digits plus the revision as two.
        /// For example, type 26 and revision 3 give "TCUserTableDataModel001a03", with fallback
        /// "TCUserTableDataModel001a00". Returns null when neither exists.
        /// </summary>
        protected Type SearchType(Module mod, string classNameBase, uint deviceType, uint deviceRev)
        {
            // Search same classname device type 
            string searchStr = classNameBase + deviceType.ToString("x4") + "*";
            // The wildcard keeps only types in the module that share the prefix and device type.
            Type[] type = mod.FindTypes(System.Reflection.Module.FilterTypeName, searchStr);

            // Search same device type same device rev 
            string className = classNameBase + deviceType.ToString("x4") + deviceRev.ToString("x2");

            // Search same device type no device rev
            string defaultClassName = classNameBase + deviceType.ToString("x4") + "00";

            // An exact revision match wins over the revision-00 default.
            Type ret = type.FirstOrDefault(t => t.Name == className);
            if (ret == null)
            {
                ret = type.FirstOrDefault(t => t.Name == defaultClassName);
            }

            return ret;
        }

        public override bool LoadAsm(string model, string deviceType, string deviceRev)
        {
            // Both strings are parsed as decimal before any try block, so bad or out-of-range text
            // throws to the caller instead of returning false.
            uint dt = Convert.ToUInt32(deviceType, 10);
            ushort dr = Convert.ToUInt16(deviceRev, 10);

            // Load the model-specific assembly
            string AsmPath = Assembly.GetExecutingAssembly().Location;
            string ManifestModule = Assembly.GetExecutingAssembly().ManifestModule.Name;
            // Stripping the module file name from the full location leaves the folder path.
            string exportAsmPath = AsmPath.Replace(ManifestModule, string.Empty);
            string loadAsmName = "QualeNor.TCUserTable." + model;
            // For example, model "A" gives "QualeNor.TCUserTable.A.dll" in that folder.
            string loadAsmPath = exportAsmPath.Trim() + "\\" + loadAsmName + ".dll";

            try
            {
                // Only a missing file is turned into false; other load errors propagate.
                this._asm = Assembly.LoadFrom(loadAsmPath);
            }
            catch (FileNotFoundException)
            {
                return false;
            }

            Module mod = this._asm.GetModule(loadAsmName + ".dll");

            try
            {
                // model data model class
                Type type;
                // If no class matches, SearchType returns null and CreateInstance throws, which
                // the catch below turns into false.
                type = SearchType(mod, "TCUserTableDataModel", dt, dr);
                this._deviceDataModel = Activator.CreateInstance(type);
                // An object that does not derive from the base class leaves _dataModel unchanged,
                // yet loading still reports success.
                if (this._deviceDataModel is TCUserTableDataModelBase)
                {
                    this._dataModel = this._deviceDataModel as TCUserTableDataModelBase;
                }

                // model variable class
                type = SearchType(mod, "TCUserTableVariable", dt, dr);
                // The variable class needs a constructor taking this view model as its only
                // argument; otherwise creation throws and false is returned.
                object variable = Activator.CreateInstance(type, new object[] { this });
                if (variable is TCUserTableVariableBase)
                {
                    this._variable = variable as TCUserTableVariableBase;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        public override bool LoadData() 
        {
            /* Create the variable using the model-specific variable class. */
            bool ret = base.LoadData();
            if (!ret)
            {
                return false;
            }

            /* All variable names that require prefetching are written to the string list "PreReadVariableUnitList". */
            object obj;
            // The out object is expected to be a dictionary from variable name to its block,
            // parameter and element.
            ret = this.LoadVariableList(out obj, "PreReadVariableUnitList");
            if (!ret)
            {
                return false;
            }

            // Send the variables for prefetching to Comm.dll
            Dictionary<string, CommDataInfo> PreReadVariableUnitList = obj as Dictionary<string, CommDataInfo>;
            foreach (KeyValuePair<string, CommDataInfo> PreReadVariableUnitItem in PreReadVariableUnitList)
            {
                List<CommEnumListItem> items = new List<CommEnumListItem>();

                // A negative return code means the fetch failed. Processing stops at the first
                // failure, and any earlier unit_x replacement is kept.
                int rc = CommInterface.GetEnumList(
                    PreReadVariableUnitItem.Value.BlockTag,
                    PreReadVariableUnitItem.Value.ParamName, PreReadVariableUnitItem.Value.ElementName, items);
                if (rc < 0)
                {
                    /*If acquisition fails, close and return to the caller*/
                    return false;
                }

                // Only the "unit_x" entry updates a list; enum lists for other keys are fetched
                // and discarded.
                if (PreReadVariableUnitItem.Key == "unit_x")
                {
                    /*When enum values are obtained, replace the list with them*/
                    this._unitListX.Clear();
                    // Null or empty enum strings are dropped, so the list holds only displayable
                    // units.
                    this._unitListX.AddRange(items.Where(item => !string.IsNullOrEmpty(item.strEnum)).Select(item => item.strEnum));
                }
            }
            return true;
        } 

        /// <summary>
        /// Always reports a good status without querying the device.
        /// </summary>
        public override bool GetCommunicationStatus()
        {
            // Do nothing.
            return true;
        }

        public override int CommunincationRead(string blockTag, string paramName, string elementName, ref byte[] responseData, ref short[] dataLength)
        {
            // The return code from the FF read is passed through unchanged.
            return CommInterface.CommExReadFF(blockTag, paramName, elementName, ref responseData, ref dataLength);
        }

        public override int CommunincationWrite(string blockTag, string paramName, string elementName, byte[] Request, short dataLength)
        {
            return CommInterface.CommExWriteFF(blockTag, paramName, elementName, Request, dataLength);
        }

        /// <summary>
        /// Open message box.
        /// </summary>
        /// <param name="message">Text of message box.</param>
        /// <param name="caption">Caption of message box.</param>
        /// <param name="button">The button options.</param>
        /// <param name="icon">The icon options.</param>
        /// <param name="callbackAction">Callback function.(optional)</param>
        /// <returns>true:Success</returns>
        public override bool ShowMessageBox(string message, string caption, MessageBoxButton button, MessageBoxImage icon, Action<MessageBoxResult> callbackAction)
        {
            // Show blocks until the user closes the box, so the callback runs synchronously with
            // the chosen result, and true is returned in every case.
            MessageBoxResult result = MessageBox.Show(message, caption, button, icon);
            if (callbackAction != null)
            {
                callbackAction(result);
            }

            return true;
        }
    }
}
