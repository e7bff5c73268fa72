using System;
using System.IO;
using System.Windows.Forms;

namespace ServiceCommonUtils
{
	/// <summary>
	/// Writes report text to a CSV file the user picks in a save dialog.
	/// </summary>
	public class FileWriter
	{
		/// <summary>
		/// Cancelling the dialog writes nothing; a write failure is shown to the user, not thrown.
		/// </summary>
		public void SaveToCSVFile(string saveData)
		{
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.Filter = "CSV File (*.csv)|*.csv";
			sfd.InitialDirectory = @"C:\FM\Export\";

			if (sfd.ShowDialog() == DialogResult.OK)
			{
				try
				{
					File.WriteAllText(sfd.FileName, saveData, System.Text.Encoding.GetEncoding("Shift_JIS"));
				}
				catch (Exception ex)
				{
					MessageBox.Show("Failed to save the file...：" + ex.Message.ToString());
				}
			}
		}
	}
}
