/*
 * Opens an image file in the system's default viewer and, when that fails, shows an error message
 * box in the function's UI frame.
 */
using System;
using System.Windows;
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.Device.AdvFunc.UI.Utilities;
using Welbetor.IA.SELVATRA.Verification.Resources;

namespace Welbetor.IA.SELVATRA.Verification.UI.Model
{
    public class DisplayImageInOtherWindowOperation
    {
        public DisplayImageInOtherWindowOperation(string imagePath)
        {
            this.ImageName = imagePath;
        }
        public string ImageName { get; private set; }

        public void ReOpenImageCommand(FunctionContext functionContext, object parameter)
        {
            if (!DisplayImageWithDeaultTool.Display(this.ImageName))
            {
                // The message box call is started through the delegate's BeginInvoke, so
                // ReOpenImageCommand returns without waiting for the user to close the box.
                new Action(() =>
                {
                    functionContext.UIFrame.ShowMessageBox(Resources.Resources.Message_No_Find_Image_Failed, Resources.Resources.Caption_Verification_Tool, MessageBoxButton.OK, MessageBoxImage.Error);
                }).BeginInvoke(null, null);
            }

        }
    }





}
