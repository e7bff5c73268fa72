/*
 * Loads a device-specific plug-in assembly chosen by hex device type and revision, creates its
 * data model and variable objects by reflection, and passes device communication and message boxes
 * through to the host window. LoadAsm must run before any call that uses the variable object, and
 * MainWindow must be set before LoadData or any forwarding call. LoadData loads the variable
 * lists, then reads the pre-read unit variables from the device in the background and refills unit
 * list X from the enum descriptions. ShowMessageBox and GetItemValue block the caller by polling
 * until the host callback finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;

namespace Welbetor.Dtm.QualeNor.TCUserTable
{
    public class TCUserTableViewModel : TCUserTableViewModelBase, IQualeNorViewModelBase, IEddlBaseItem, IDisposable
    {
        #region プロパティ

        private Dictionary<string, EddlVariableViewModelBase> variableData;

        /// <summary>
        /// 変数データ
        /// </summary>
        public Dictionary<string, EddlVariableViewModelBase> VariableData
        {
            get { return variableData; }
            // Setting the dictionary raises a change notification for VariableData so bindings
            // refresh; changes inside the dictionary raise none.
            set
            {
                variableData = value;
                OnPropertyChanged("VariableData");
            }
        }

        private Dictionary<string, EddlVariableViewModelBase> preReadVariableData;

        /// <summary>
        /// Host window that every device read, command, status query and message box in this class
        /// goes through.
        /// </summary>
        private IWpfEddlCommunicateFunction _mainWindow;

        public IWpfEddlCommunicateFunction MainWindow
        {
            get { return _mainWindow; }
            set { _mainWindow = value; }
        }
 
        #endregion

        /// <summary>
        /// リソースファイルを指定して、デバイスDLLをロードします。
        /// </summary>
        /// <param name="model">機種名</param>
        /// <param name="deviceType">デバイスタイプ</param>
        /// <param name="deviceRev">デバイスリビジョン</param>
        public override bool LoadAsm(string model, string deviceType, string deviceRev)
        {
            string resourcePath = "Config\\HART\\000037";
            // deviceType is parsed as hexadecimal, so "1A" gives 26 and is written as "001a" in
            // the names below.
            uint dTyp = Convert.ToUInt32(deviceType, 16);
            string manifestModuleName = Assembly.GetExecutingAssembly().Location;
            string location = Assembly.GetExecutingAssembly().ManifestModule.Name;

            // Removing the module file name from the full location leaves its folder, so
            // "C:\App\X.dll" becomes "C:\App\".
            string AsmPath = manifestModuleName.Replace(location, "");

            // The plug-in name is the fixed prefix, an underscore, the four-digit device type and
            // the revision; for type 0x1A and revision "3" it is "Welbetor.Dtm.QualeNor._001a3".
            string asmName = "Welbetor.Dtm.QualeNor." + "_" + dTyp.ToString("x4") + deviceRev;
            // For type 0x1A and revision "3" this gives the folder prefix followed by
            // "Config\HART\000037\001a\Welbetor.Dtm.QualeNor._001a3.dll".
            string loadAsmPath = (AsmPath.Trim() + resourcePath + "\\" + dTyp.ToString("x4") + "\\" + asmName) + ".dll";
            try
            {
                _asm = Assembly.LoadFrom(loadAsmPath);
            }
            catch (System.IO.FileNotFoundException e)
            {
                // Only a missing file is turned into false; any other load or parse error is not
                // caught here.
                return false;
            }

            var module = _asm.GetModule(asmName +　".dll");
            // The data model class is looked up in a namespace named the same as the assembly.
            var type = module.GetType(asmName + ".TCUserTableDataModel");
            _deviceDataModel = Activator.CreateInstance(type);
            if (_deviceDataModel is TCUserTableDataModelBase)
            {
                // _dataModel is only replaced when the created object derives from
                // TCUserTableDataModelBase.
                _dataModel = _deviceDataModel as TCUserTableDataModelBase;
            }

            var varName = ".TCUserTableVariable" + dTyp.ToString("x4") + deviceRev;
            type = module.GetType(asmName + varName);
            // The variable class, for example "TCUserTableVariable001a3", is constructed with this
            // view model as its one argument.
            object valiable = Activator.CreateInstance(type,this);
            if (valiable is TCUserTableVariableBase)
            {
                _variable = valiable as TCUserTableVariableBase;
            }
            return true;
        }

        /// <summary>
        /// データ読込
        /// </summary>
        public override bool LoadData()
        {
            // The base load runs first, and any failing step stops the load with false.
            var result = base.LoadData();
            if (!result)
            {
                return false;
            }

            object obj;
            if (!LoadVariableList(out obj, "VariableList"))
            {
                return false;
            }

            // obj is overwritten here, so only the pre-read unit list is kept; its keys are roles
            // such as "unit_x" and its values are symbol names.
            if (!LoadVariableList(out obj, "PreReadVariableUnitList"))
            {
                return false;
            }

            var preReadVarUnitlist = obj as Dictionary<string, string>;
            if (_mainWindow == null)
            {
                return false; 
            }

            var uploadItems = preReadVarUnitlist.Values.ToList();
            // The callback ignores the values it receives and starts a background task, so
            // LoadData returns true without waiting for the pre-read.
            _mainWindow.GetItemValue(uploadItems, (response, responseCodes, deviceStatuses, commError) =>
            {
                var task1 = Task.Factory.StartNew(() =>
                {
                    List<Welbetor.Dds.Hart.IItemBaseInformation> itemInfoList;
                    _mainWindow.ReadEddlItemInformation(preReadVarUnitlist.Values.ToArray<string>(), out itemInfoList);

                    foreach (var itemInfo in itemInfoList)
                    {
                        foreach (var preRead in preReadVarUnitlist)
                        {
                            // Item information is matched to list entries by symbol name, so each
                            // matching entry gets its own view model.
                            if (itemInfo.sym_name == preRead.Value)
                            {
                                var factory = new ClassFactoryEddlViewModel();

                                IEddlBaseItem preReadVariable = factory.CreateInstance(itemInfo);
                                ContentControl userControl = (ContentControl)_mainWindow;
                                preReadVariable.Create(ref _mainWindow, ref userControl);
                                ((EddlVariableViewModelBase)preReadVariable).ItemValue = ((Welbetor.DragonX.Hart.IValueAccessable)itemInfo).value;
                                // The value read from the device is assigned before Upload.
                                preReadVariable.Upload(true);

                                if (preReadVariable is EddlEnumVariableViewModel && preRead.Key == "unit_x")
                                {
                                    _unitListX.Clear();
                                    // Empty descriptions are dropped and the rest are sorted by
                                    // enum value, so entries (2,"mm"), (1,"in"), (3,"") give
                                    // ["in","mm"].
                                    _unitListX.AddRange(((EddlEnumVariableViewModel)preReadVariable).Enums.Where(e => !string.IsNullOrEmpty(e.desc)).OrderBy(e => e.value).Select(e => e.desc));
                                    OnPropertyChanged("UnitList_X");
                                }
                            }
                        }
                    }
                    
                }
                );
            }, true);


            return true;
        }
        /// <summary>
        /// Create, Load, Upload and DownloadItem do nothing for this view model: Load and Upload
        /// return false, and DownloadItem returns a new empty dictionary on each read.
        /// </summary>
        public void Create(ref IWpfEddlCommunicateFunction _mainFrame, ref ContentControl _view)
        {
        }

        public Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                return new Dictionary<string, byte[]>();
            }
        }

        public bool Load()
        {
            return false;
        }

        public bool Upload(bool all_parameter = true)
        {
            return false;
        }

        /// <summary>
        /// Runs the host message box on a worker task and waits for it, returning the host's
        /// result.
        /// </summary>
        public override bool ShowMessageBox(string message, string caption = null, MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None, Action<MessageBoxResult> callbackAction = null)
        {
            bool isCallback = false;
            bool result = false;
            var task = Task.Factory.StartNew(() =>
            {
                try
                {
                    result = _mainWindow.ShowMessageBox(message, caption, button, icon, callbackAction);
                    isCallback = true;
                }
                catch (Exception e)
                {
                }
                finally
                {
                    isCallback = true;
                }

            });
            // The flag is set once the host call has finished; if it throws, the exception is
            // swallowed, the wait still ends and false is returned.
            while (!isCallback)
            {
                Thread.Sleep(1);
            }
            return result;

        }

        public void Dispose()
        {
            try
            {
                // Any exception from FunctionClose is swallowed, so Dispose does not throw because
                // of it.
                this.FunctionClose();
            }
            catch (Exception)
            {
            }
        }

        public override bool GetCommunicationStatus()
        {
            // Passes the query straight to the host window.
            return _mainWindow.GetCommunicationStatus();
        }
        public override byte[] CommunicationDevice(short cmd, byte[] Reqeust)
        {
            byte[] responseData = null;
            _mainWindow.CommunicationDevice(cmd, Reqeust, (response, responseCode, deviceStatus, commError) =>
            {
                // The response is kept only when the variable object accepts the response code and
                // the response is not null; otherwise responseData stays null.
                var result =  _variable.CommunicationErrorCheck(responseCode);
                    if (!result)
                    {
                        return;
                    }
                    if (response == null)
                    {
                        return;
                    }
                    responseData = response;
            });

            return responseData;
        }
        public override Dictionary<string, byte[]> GetItemValue(List<string> symNames)
        {
            bool isCallback = false;
             Dictionary<string, byte[]> responseData = null;
            _mainWindow.GetItemValue(symNames, (response, responseCodes, deviceStatuses, commError) =>
            {
                try
                {
                    foreach (var code in responseCodes)
                    {
                        // One rejected response code discards the whole response, even if the
                        // other symbols were read correctly.
                        var result = _variable.CommunicationErrorCheck(code.Value);
                        if (!result)
                        {
                            return;
                        }
                    }
                    if (response == null)
                    {
                        return;
                    }
                    responseData = response;
                }
                finally
                {
                    isCallback = true;
                }
            }, true);
            // Blocks by polling until the GetItemValue callback has run; the callback sets the
            // flag after its checks, so a failed response code or a null response still ends the
            // wait and returns null.
            while (!isCallback)
            {
                Thread.Sleep(1);
            }
            return responseData;

        }
    }

}
