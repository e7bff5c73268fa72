/*
 * Lets the user pick where tank settings are loaded from: a default, the last dataset, a file, or
 * a device. The choice is written through to UIParameters.Instance.DataSource. On construction,
 * the stored source is read into the field and then corrected by UpdateSelectedDataSource, which
 * keeps it only when it is valid for the current setting mode and start mode. Any other value
 * becomes Default, and that is written back. Each change refreshes the file flag and the
 * description text.
 */
using System.Windows.Input;
using WPF.MVVM.Componets;
using WPF.MVVM.Componets.Commands;
using System.IO;
using Welbetor.IA.DRS.UI.Model;
namespace Welbetor.IA.DRS.UI.ViewModel.Pages
{
    public class DataLoadOptionViewModel : ObservableObject
    {
        #region Properties

        public DataSources selectedDataSource;

        public TankSettingModes SelectedSettingMode
        {
            get
            {
                return UIParameters.Instance.SettingMode;
            }
        }

        public DataSources SelectedDataSource
        {
            get
            {
                return selectedDataSource;
            }
            set
            {
                // Setting the same value does nothing, so the checks that keep the current source
                // neither write to UIParameters nor raise events.
                if (selectedDataSource != value)
                {
                    selectedDataSource = value;
                    UIParameters.Instance.DataSource = value;
                    RaisePropertyChanged("SelectedDataSource");
                    RaisePropertyChanged("IsLoadFromFile");
                    RaisePropertyChanged("DataLoadOptionDescription");
                }
            }
        }

        private void UpdateSelectedDataSource()
        {
            // Dataset is kept only while the stored parameters match the last selection.
            if (SelectedDataSource == DataSources.Dataset && IsLastDatasetValid)
            {
                SelectedDataSource = DataSources.Dataset;
                return;
            }
            // File is kept only in UiMode.
            if (SelectedDataSource == DataSources.File && SelectedSettingMode == TankSettingModes.UiMode)
            {
                SelectedDataSource = DataSources.File;
                return;
            }
            // Device is kept only in UserDefinedMode when started in OnlineMode. The device's
            // online state is not checked here.
            if (SelectedDataSource == DataSources.Device && SelectedSettingMode == TankSettingModes.UserDefinedMode)
            {
                if (UIParameters.Instance.StartMode == StartModes.OnlineMode)
                {
                    SelectedDataSource = DataSources.Device;
                    return;
                }
                SelectedDataSource = DataSources.Default;
                return;
            }
            SelectedDataSource = DataSources.Default;
        }

        public bool IsLoadFromDeviceValid
        {
            get
            {
                // Requires both the OnlineMode start and a device that is currently online.
                return UIParameters.Instance.StartMode == StartModes.OnlineMode && UIParameters.Instance.IsDeviceOnline;
            }
        }

        public bool IsLastDatasetValid
        {
            get
            {
                return UIParameters.Instance.MatchLastSelection();
            }
        }

        public bool IsLoadFromFile
        {
            get { return SelectedDataSource == DataSources.File;}
        }

        public string DataLoadOptionDescription
        {
            get
            {
                // An enum value without a case gets an empty description.
                string description = string.Empty;
                switch (SelectedDataSource)
                {
                    case DataSources.Default:
                        description = Resources.Strings.Description_DataLoadOption_Default;
                        break;
                    case DataSources.Dataset:
                        description = Resources.Strings.Description_DataLoadOption_LastSetting;
                        break;
                    case DataSources.File:
                        description = Resources.Strings.Description_DataLoadOption_LoadFromFile;
                        break;
                    case DataSources.Device:
                        description = Resources.Strings.Description_DataLoadOption_LoadFromDevice;
                        break;
                }
                return description;
            }
        }

        private string tankFilePath = string.Empty;
        public string TankFilePath
        {
            get 
            {
                // Reading the path clears it when its extension does not equal the DRS binary
                // extension for the current parameter body. The comparison is case-sensitive.
                if (tankFilePath != null)
                {
                    string extension = Path.GetExtension(tankFilePath);
                    if (string.Compare(extension, UIParameterFile.GetDRSBinaryExtension(UIParameters.Instance.Parameters.Body)) != 0)
                    {
                        tankFilePath = string.Empty;
                    }
                }
                return tankFilePath; 
            }
            set { 
                tankFilePath = value; 
                RaisePropertyChanged("TankFilePath"); 
            }
        }
        #endregion Properties

        #region Iniialization

        public DataLoadOptionViewModel()
        {
            selectedDataSource = UIParameters.Instance.DataSource;
            UpdateSelectedDataSource();
        }

        #endregion Iniialization

        #region Commands

        private RelayCommand selectTankFileCommand;
        public ICommand SelectTankFileCommand
        {
            get
            {
                return selectTankFileCommand
                    ?? (selectTankFileCommand = new RelayCommand(
                        p => OnSelectTankFile(p),
                        p => OnCanSelectTankFile(p)));
            }
        }

        private bool OnCanSelectTankFile(object p)
        {
            return true;
        }

        private void OnSelectTankFile(object p)
        {
            string filePath;
            // The path changes only when the dialog reports success.
            if (UIParameterFile.OpenFileDialog(UIParameters.Instance.Parameters.Body, out filePath))
            {
                TankFilePath = filePath;
            }
        }
        #endregion Commands
    }
}
