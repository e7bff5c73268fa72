/*
 * Asks the user for a .csv path through a save dialog and writes the given text there in the
 * Shift_JIS encoding. A write failure is shown in a message box rather than thrown.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Text;
using System.Windows;

namespace QualeNor.Service
{
    public class FileWriter
    {
        public void SaveToCSVFile(string saveData)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "CSV File (*.csv)|*.csv";
            saveFileDialog.InitialDirectory = "C:\\FM\\Export\\";
            // ShowDialog returns a nullable bool, and cancelling gives false, so nothing is
            // written.
            if (saveFileDialog.ShowDialog() == true)
            {
                string saveFilePath = saveFileDialog.FileName;
                try
                {
                    // WriteAllText replaces any existing file at that path.
                    File.WriteAllText(saveFileDialog.FileName, saveData, Encoding.GetEncoding("Shift_JIS"));
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Failed to save the file...：" + ex.Message.ToString());
                }
            }
        }
    }
}
