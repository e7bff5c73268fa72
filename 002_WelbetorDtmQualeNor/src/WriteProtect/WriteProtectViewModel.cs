/*
 * Loads a plugin assembly chosen by HART device type and revision, creates its write-protect data
 * model by reflection, and uses that model's VariableList and MethodList dictionaries to look up
 * EDDL item information through the main window. Variables become uploaded view models in
 * VariableData, while methods are kept as raw item information for the two button handlers. A
 * timer and both handlers read the device's write_protect item and push it into WriteLock, which
 * flips the two visibility properties the view binds to. LoadAsm must succeed before LoadData or
 * LoadMethodData, and FunctionClose or Dispose stops the polling.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;
using System.Threading;



namespace Welbetor.Dtm.QualeNor.WriteProtect
{
    public class WriteProtectViewModel : INotifyPropertyChanged, IQualeNorViewModelBase, IDisposable
    {
        
        /// <summary>
        /// Keyed by the data model's VariableList keys, not by symbol name; an entry exists only
        /// when the EDDL lookup returned a matching symbol.
        /// </summary>
        public Dictionary<string, EddlVariableViewModelBase> VariableData { get; set; } = new Dictionary<string, EddlVariableViewModelBase>();

        private bool writeLock;
        private Visibility writeProtectYesViewVisibility = Visibility.Collapsed;
        private Visibility writeProtectNoViewVisibility = Visibility.Collapsed;
        private Dictionary<string, IItemBaseInformation> methodData = new Dictionary<string, IItemBaseInformation>();

        private Assembly asm;
        private object deviceDataModel;

        private IWpfEddlCommunicateFunction mainWindow;
        public IWpfEddlCommunicateFunction MainWindow
        {
            get { return mainWindow; }
            set { mainWindow = value; }
        }

        /// <summary>
        /// Exactly one of the two visibilities is Visible at a time, and changes reach the view
        /// through their notifications. Example: a write_protect byte of 1 converts to true,
        /// showing the Yes view and collapsing the No view.
        /// </summary>
        public bool WriteLock
        {
            get { return writeLock; }
            set
            {
                writeLock = value;
                if (writeLock)
                {
                    this.WriteProtectYesViewVisibility = Visibility.Visible;
                    this.WriteProtectNoViewVisibility = Visibility.Collapsed;

                }
                else
                {
                    this.WriteProtectYesViewVisibility = Visibility.Collapsed;
                    this.WriteProtectNoViewVisibility = Visibility.Visible;
                }
            }
        }
        public Visibility WriteProtectYesViewVisibility
        {
            get { return writeProtectYesViewVisibility; }
            set
            {
                writeProtectYesViewVisibility = value;
                NotifyPropertyChanged("WriteProtectYesViewVisibility");
            }
        }

        public Visibility WriteProtectNoViewVisibility
        {
            get { return writeProtectNoViewVisibility; }
            set
            {
                writeProtectNoViewVisibility = value;
                NotifyPropertyChanged("WriteProtectNoViewVisibility");
            }
        }

        /// <summary>
        /// Example: deviceType "1A" and deviceRev "03" parse to 26, format as "001a", and load
        /// Welbetor.Dtm.QualeNor._001a03.dll from Config\HART\000037\001a under the executing
        /// assembly's folder. A deviceType that is not hexadecimal throws from Convert.ToUInt32.
        /// </summary>
        public bool LoadAsm(string model, string deviceType, string deviceRev)
        {
            string pluginpath = @"Config\HART\000037";


            //Device Type
            uint deviceTypeuint = Convert.ToUInt32(deviceType, 16);

            //DLL Address
            string assemblyLocation = Assembly.GetExecutingAssembly().Location;
            string moduleFileName = Assembly.GetExecutingAssembly().ManifestModule.Name;
            // Removing the module file name from the full location leaves the directory with its
            // trailing separator.
            string dir = assemblyLocation.Replace(moduleFileName, "");

            //file name
            string dllnames = "Welbetor.Dtm.QualeNor._" + deviceTypeuint.ToString("x4") + deviceRev;


            // Example: <exe dir>Config\HART\000037\001a\Welbetor.Dtm.QualeNor._001a03.dll. dir keeps
            // its trailing separator, so none is added before pluginpath.
            string assemblyPath = dir.Trim() + pluginpath + "\\" + deviceTypeuint.ToString("x4") + "\\" + dllnames + ".dll";

            // Only a missing file is reported as false; any other load failure propagates to the
            // caller.
            try
            {
                asm = Assembly.LoadFrom(assemblyPath);
            }
            catch (System.IO.FileNotFoundException)
            {
                return false;
            }

            Module module = asm.GetModule(dllnames + ".dll");
            // The data model type must live in the plugin's WriteProtect namespace; if it is not
            // found, GetType yields null and Activator.CreateInstance throws.
            Type namedThing = module.GetType(dllnames + ".WriteProtect.WriteProtectDataModel");

            this.deviceDataModel = Activator.CreateInstance(namedThing);

            return true;
        }

        /// <summary>
        /// Requires LoadAsm to have succeeded, since LoadVariableList reads deviceDataModel before
        /// the main window is checked.
        /// </summary>
        public bool LoadData()
        {
            object varlistO;
            if (!LoadVariableList(out varlistO,"VariableList")) return false;

            Dictionary<string, string> varlist = varlistO as Dictionary<string, string>;

            if (mainWindow == null) return false;

            // 指定した変数シンボルの情報を EDDsで取得する。
            List<IItemBaseInformation> datasList;
            mainWindow.ReadEddlItemInformation(varlist.Values.ToArray(), out datasList);

            // Every returned item is compared with every list entry, so two keys naming the same
            // symbol each get their own view model.
            foreach (IItemBaseInformation vardata in datasList)
            {
                foreach (KeyValuePair<string, string> vars in varlist)
                {
                    if (vardata.sym_name == vars.Value)
                    {
                        var factory = new ClassFactoryEddlViewModel();
                        IEddlBaseItem variable = factory.CreateInstance(vardata);

                        ContentControl container = (ContentControl)mainWindow;
                        variable.Create(ref mainWindow, ref container);

						variable.Upload(true);

						VariableData[vars.Key] = variable as EddlVariableViewModelBase;
                    }
                }
            }

            NotifyPropertyChanged("VariableData");


            //モニタリング処理


            Timer = new System.Threading.Timer((state) =>
            {

                // Runs on a thread-pool thread: each tick asks the main window for write_protect
                // and treats any nonzero first byte as locked.
                List<string> Input = new List<string>();
                Input.Add("write_protect");


                // The final argument is true only when the main window's FunctionId equals
                // OnlineParameterFunctionId.
                mainWindow.GetItemValue(
                                        Input,
                                        (responses, responseCodes, deviceStatuses, commError) =>
                                        {
                                            byte[] values = responses["write_protect"];
                                            byte input2 = values.First();

                                            WriteLock = Convert.ToBoolean(input2);
                                        },
                                        (this.mainWindow.FunctionId == this.OnlineParameterFunctionId));

            }, null, -1, -1);
            // The timer was created with both times at -1 so it stays idle until here; it then
            // fires after 250 ms and every 10 seconds.
            Timer.Change(250, 10000);//250ms後に呼び出してあとは10秒ごと


            return true;
        }


        /// <summary>
        /// Method symbols are stored as item information rather than view models; the button
        /// handlers call this lazily when their key is missing.
        /// </summary>
        public bool LoadMethodData()
        {
            object varlistO;
            if (!LoadVariableList(out varlistO, "MethodList")) return false;

            Dictionary<string, string> varlist = varlistO as Dictionary<string, string>;

            if (mainWindow == null) return false;

            // 指定した変数シンボルの情報を EDDsで取得する。
            List<IItemBaseInformation> datasList;
            mainWindow.ReadEddlItemInformation(varlist.Values.ToArray(), out datasList);

            foreach (IItemBaseInformation vardata in datasList)
            {
                foreach (KeyValuePair<string, string> vars in varlist)
                {
                    if (vardata.sym_name == vars.Value)
                    {
                        methodData[vars.Key] = vardata;

                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Reads the named property from the plugin data model by reflection. Returns false only
        /// when the value is null; a property absent from the model leaves propertyInfo null and
        /// throws.
        /// </summary>
        private bool LoadVariableList(out object varlist, string property)
        {
            Type type = deviceDataModel.GetType();
            PropertyInfo propertyInfo = type.GetProperty(property);
            object value = propertyInfo.GetValue(deviceDataModel, null);
            varlist = value;

            if (varlist == null) return false;

            return true;
        }

        /// <summary>
        /// Write Protect 解除ボタン押下
        /// </summary>
        public bool enableWrtButton_Click(string input)
        {

            // If the key is still missing after reloading, the indexer below throws
            // KeyNotFoundException.
            if (!methodData.ContainsKey(@"method_write_enable_10min")) LoadMethodData();

            string[] methodList1 = new[] { 
                methodData["method_write_enable_10min"].sym_name
            };

            // The callback passed to ExecuteMethod re-reads write_protect so the view reflects the
            // new lock state without waiting for the next timer tick.
            mainWindow.ExecuteMethod(
                methodList1,
                () =>
                {
                    List<string> Input = new List<string>();
                    Input.Add("write_protect");

                    mainWindow.GetItemValue(
                        Input,
                        (responses, responseCodes, deviceStatuses, commError) =>
                        {
                            byte[] values = responses["write_protect"];
                            byte input2 = values.First();

                            WriteLock = Convert.ToBoolean(input2);
                        }
                        , false);
                }
                , true);


            // The result is always true; it does not report whether the device method succeeded.
            return true;
        }
        /// <summary>
        /// 新パスワードボタン押下
        /// </summary>
        public bool newPasswordButton_Click(string input)
        {

            // Follows the same lookup, execute and re-read sequence as enableWrtButton_Click,
            // using the method_change_to_new_password symbol.
            if (!methodData.ContainsKey(@"method_change_to_new_password")) LoadMethodData();

            string[] methodList1 = new[] { 
                methodData["method_change_to_new_password"].sym_name
            };

            mainWindow.ExecuteMethod(
                methodList1,
                () =>
                {
                    List<string> Input = new List<string>();
                    Input.Add("write_protect");

                    mainWindow.GetItemValue(
                        Input,
                        (responses, responseCodes, deviceStatuses, commError) =>
                        {
                            byte[] values = responses["write_protect"];
                            byte input2 = values.First();

                            WriteLock = Convert.ToBoolean(input2);
                        }
                        , false);
                }
                , true);


            return true;
        }




        /// <summary>
        /// Returns early when no timer exists, so deviceDataModel is cleared only after LoadData
        /// has started polling; a second call stops at the null check.
        /// </summary>
        public void FunctionClose()
        {
            if (Timer == null)
            {
                return;
            }

            Timer.Dispose();
            Timer = null;

            this.deviceDataModel = null;
        }



        private System.Threading.Timer Timer;
        /// <summary>
        /// Compared with the main window's FunctionId to choose the last GetItemValue argument in
        /// the polling callback.
        /// </summary>
        private readonly int OnlineParameterFunctionId = 1;


        public event PropertyChangedEventHandler PropertyChanged = null;
        private void NotifyPropertyChanged(string info)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// Exceptions from FunctionClose are swallowed so disposal does not throw.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.FunctionClose();
            }
            catch (Exception)
            {
            }
        }


    }
}
