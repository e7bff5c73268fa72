/*
 * Asks the user for a CSV path through a save dialog that opens in a fixed export folder, then
 * writes the given text to that path in Shift_JIS encoding.
 */
using System.Windows.Forms;
using System.IO;
using System;

namespace Welbetor.Dtm.QualeNor.Service
{

    public class FileWriter
    {
        public FileWriter()
        {
        }
        
        /// <summary>
        /// Save Data to File
        /// </summary>
        /// <param name="saveData">Save data is string format</param>
        public void SaveToCSVFile(string saveData)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "CSV File (*.csv)|*.csv";
            sfd.InitialDirectory = @"C:\FM\Export\";

            // Cancelling the dialog writes nothing. A write failure is shown in a message box and
            // not rethrown, so callers cannot tell whether the file was saved.
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    File.WriteAllText(sfd.FileName, saveData,System.Text.Encoding.GetEncoding("Shift_JIS"));
                }

                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("Failed to save the file...：" + ex.Message.ToString());
                }
            }
        }
    }
}
