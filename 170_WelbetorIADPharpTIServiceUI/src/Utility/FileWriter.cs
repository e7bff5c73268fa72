/*
 * Shows a save-file dialog and writes the given text to the chosen file as UTF-8. A failed write
 * returns false and puts the exception text in the out message.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Text;
using RS=Welbetor.IA.DPharpTI.Service.Resources;
namespace Welbetor.IA.DPharpTI.Service.UI.Utility
{
    public class FileWriter
    {
      
        public bool SaveToCSVFile(string saveData, out string message)
        {
            message = string.Empty;
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = RS.Resources.CSVFileFilter;
            sfd.InitialDirectory = @"C:\FM\Export\";
            // If the user cancels the dialog, nothing is written and the method returns true with
            // an empty message, so false means only that the write threw.
            if (sfd.ShowDialog() == true)
            {
                string fileName = sfd.FileName;

                try
                {
                    System.IO.File.WriteAllText(fileName, saveData, Encoding.GetEncoding("utf-8"));
                    return true;
                }
                catch (Exception ex)
                {
                    message = ex.Message;                
                }
                return false;
            }
            return true;
        }

       
    }
}
