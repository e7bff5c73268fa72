/*
 * Holds the state behind the migration selection dialog: the list of compatible migration files,
 * whether a row has been selected, the chosen .mig path and the caption text. Create loads the
 * list through MigrationFileAccess, the window forwards grid events to SelectionChanged and
 * SetSelection, and the window reads the path back after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace DeviceDtm.Gui.OptionDialog
{
    /// <summary>
    /// Migrationデータ選択画面のビューモデル
    /// </summary>
    public class MigrationDataSelectionWindowViewModel : INotifyPropertyChanged, IDisposable
    {
        private List<MigrationFile> _migrationFiles;
        private bool _isFileSelected;
        private string _migrationFilePath;
        private string _dialogMessage;

        public MigrationDataSelectionWindowViewModel()
        {
            _migrationFiles = new List<MigrationFile>();
            _isFileSelected = false;
            _migrationFilePath = "";
            // The caption uses a fixed DTM label until Create finds at least one file.
            _dialogMessage = string.Format(Properties.Resources.CaptionForMigration, "FDT1.2 DTM");
        }

        /// <summary>
        /// 対象デバイスに適合するMigrationファイルを読み込む。
        /// </summary>
        /// <param name="deviceTypeId"></param>
        public void Create(string deviceTypeId)
        {
            string[] migFiles = MigrationFileAccess.GetCompatibileMigrationFiles(deviceTypeId);

            if (migFiles == null)
            {
                return;
            }

            foreach (string migFilePath in migFiles)
            {
                string txtFilePath = MigrationFileAccess.GetMigrationTxtFilePath(migFilePath);

                // A file whose text file no longer exists at this point is left out.
                if (File.Exists(txtFilePath))
                {
                    // Items are added to the existing list without raising PropertyChanged, so the
                    // grid shows them only because the window binds DataContext after Create
                    // returns.
                    MigrationFiles.Add(new MigrationFile(txtFilePath, migFilePath));
                }
            }

            if (MigrationFiles.Count > 0)
            {
                // Every returned file has the one DTMName mapped to this device type, so the first
                // file names them all.
                string dtmName = MigrationFiles[0].DTMName;
                _dialogMessage = string.Format(Properties.Resources.CaptionForMigration, dtmName);
            }
        }

        public void SetSelection(object selectedItem)
        {
            if (selectedItem == null)
            {
                return;
            }

            MigrationFile migrationFile = selectedItem as MigrationFile;
            if (migrationFile == null)
            {
                return;
            }

            // Only a MigrationFile item changes the path; anything else leaves the previous value.
            MigrationFilePath = migrationFile.MigFilePath;
        }

        public void SelectionChanged(object selectedItem)
        {
            if (selectedItem == null)
            {
                return;
            }

            MigrationFile migrationFile = selectedItem as MigrationFile;
            if (migrationFile != null)
            {
                // IsFileSelected only goes from false to true; a cleared selection returns early
                // and leaves it set.
                IsFileSelected = true;
            }
        }

        public List<MigrationFile> MigrationFiles
        {
            get { return _migrationFiles; }
            private set
            {
                _migrationFiles = value;
                OnPropertyChanged("MigrationFiles");
            }
        }

        public bool IsFileSelected
        {
            get { return _isFileSelected; }
            private set
            {
                _isFileSelected = value;
                OnPropertyChanged("IsFileSelected");
            }
        }

        /// <summary>
        /// Neither this setter nor the DialogMessage setter raises PropertyChanged.
        /// </summary>
        public string MigrationFilePath
        {
            get { return _migrationFilePath; }
            private set { _migrationFilePath = value; }
        }

        public string DialogMessage
        {
            get { return _dialogMessage; }
            private set { _dialogMessage = value; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public virtual void Dispose()
        {
        }
    }
}
