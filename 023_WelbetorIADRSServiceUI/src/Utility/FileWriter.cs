using System;
using System.IO;
using System.Text;
using System.Windows;
using Microsoft.Win32;
using Welbetor.IA.DRS.Service.UI.Resources;

namespace Welbetor.IA.DRS.Service.UI.Utility
{
    /// <summary>
    /// Writes the service output text to a CSV file the user picks in a save dialog.
    /// </summary>
    public class FileWriter
    {
        private readonly FunctionContext functionContext;

        public FileWriter(FunctionContext functionContext)
        {
            this.functionContext = functionContext;
        }

        /// <summary>
        /// Cancelling the dialog writes nothing; a write failure is shown to the user, not thrown.
        /// </summary>
        public void SaveToCSVFile(string saveData)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = Strings.CSVFileFilter;
            if (sfd.ShowDialog() == true)
            {
                try
                {
                    File.WriteAllText(sfd.FileName, saveData, Encoding.UTF8);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(Strings.ErrorMsg_FailedToSaveFile + " " + ex.Message);
                }
            }
        }
    }
}
