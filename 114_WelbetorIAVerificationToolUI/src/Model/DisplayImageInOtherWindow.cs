using Welbetor.IA.VerificationTool.Datatypes;
using System;
using System.Diagnostics;
using System.IO;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    /// <summary>
    /// Display image with OS Tool.
    /// </summary>
    public static class DisplayImageWithOSTool
    {
        /// <summary>
        /// Displays the specified image name.
        /// </summary>
        /// <param name="imageName">Name of the image.</param>
        public static void Display(string imageName)
        {
            // Image names are resolved relative to the tool folder, not the working directory.
            string imagePath = Path.Combine(VerificationToolFilePathUtility.GetVerificationToolFolderPath(), imageName);

            if (File.Exists(imagePath))
            {
                try
                {
                    ProcessStartInfo processInfo = new ProcessStartInfo(imagePath);
                    // The file is opened with its associated OS program; any launch failure is
                    // ignored.
                    Process.Start(processInfo);
                }
                catch (Exception)
                { }
            }
            else
            {
                // Shown asynchronously so the caller does not wait on the message box.
                new System.Action(() =>
                {
                    FunctionContext.Instance.UIFrame.ShowMessageBox(
                        Resources.Resources.Message_No_Find_Image_Failed,
                        Resources.Resources.Caption_Verification_Tool,
                        System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Error);
                }).BeginInvoke(null, null);
            }
        }
    }

    /// <summary>
    ///  Implements the function to display the Image  in other window.
    /// </summary> 
    public class DisplayImageInOtherWindowOperation
    {

        public DisplayImageInOtherWindowOperation(string imageName)
        {
            ImageName = imageName;
        }

        /// <summary>
        /// Gets the name of the image.
        /// </summary>
        public string ImageName { get; private set; }

        /// <summary>
        /// Reopens the image with the OS tool.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public void ReOpenImageCommand(object parameter)
        {
            DisplayImageWithOSTool.Display(ImageName);
        }
    }
}
