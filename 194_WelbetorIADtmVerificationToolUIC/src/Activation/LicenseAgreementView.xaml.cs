/*
 * Modal window that shows a license agreement loaded from an RTF file into its rich text box. It
 * falls back to a load-failed resource message when device type info is missing, when the file is
 * absent, or when loading fails. The file path is built from the verification context's folder and
 * license name, with a "ja" subfolder chosen by the current UI culture.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using System.IO;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.ViewModel;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.WPF.Toolkit.Navigation;
using System.Threading;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Activation
{
    /// <summary>
    /// Interaction logic for LicenseAgreementView.xaml
    /// </summary>
    public partial class LicenseAgreementView : Window
    {
        /// <summary>
        /// Supplied by the constructor; its device info decides whether loading is attempted, and
        /// it also provides the folder and file name.
        /// </summary>
        private VerificationFunctionContext verificationContext = null;

        public LicenseAgreementView(VerificationFunctionContext context)
        {
            this.verificationContext = context;

            InitializeComponent();
        }

        private void richTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            // Any exception from the device-info checks or the file load ends up as the
            // load-failed message instead of escaping the Loaded handler.
            try
            {
                if (verificationContext.DeviceInfo != null && verificationContext.DeviceInfo.TypeInfo != null)
                {
                    ReadLicenceAgreementFile();
                }
                else
                {
                    richTextBox.AppendText(Welbetor.IA.VerificationTool.Resources.Resources.Message_License_File_Load_Failed);
                }
            }
            catch
            {
                richTextBox.AppendText(Welbetor.IA.VerificationTool.Resources.Resources.Message_License_File_Load_Failed);
            }
        }

        private void ReadLicenceAgreementFile()
        {
            string file = GetLicenceAgressmentFilePath();

            if (File.Exists(file))
            {
                try
                {
                    string lic = File.ReadAllText(file);
                    //RichTextBox renders a document of type FlowDocument.
                    TextRange range = new TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);

                    // The file text is written back through a StreamWriter, which uses UTF-8 by
                    // default, and the stream is rewound to position 0 so that Load reads from the
                    // start. Loading into a range that spans the whole document replaces its
                    // contents.
                    using (MemoryStream ms = new MemoryStream())
                    {
                        using (StreamWriter sw = new StreamWriter(ms))
                        {
                            sw.Write(lic);
                            sw.Flush();
                            ms.Seek(0, SeekOrigin.Begin);
                            //Load the content of a file(with .rtf extension) into a FlowDocument.
                            range.Load(ms, System.Windows.DataFormats.Rtf);
                        }
                    }
                }
                catch (Exception)
                {
                    // No license will be displayed if any exception occurs.
                    richTextBox.AppendText(Welbetor.IA.VerificationTool.Resources.Resources.Message_License_File_Load_Failed);
                }
            }
            else
            {
                richTextBox.AppendText(Welbetor.IA.VerificationTool.Resources.Resources.Message_License_File_Load_Failed);
            }
        }

        private string GetLicenceAgressmentFilePath()
        {
            string fileName = string.Empty;
            // This is a substring match on the culture name: for example, "ja-JP" yields
            // base\ja\name, while "en-US" yields base\name.
            if (Thread.CurrentThread.CurrentUICulture.Name.Contains("ja"))
            {
                fileName = System.IO.Path.Combine(System.IO.Path.Combine(this.verificationContext.GetLicenseAgreementFilePath(), "ja"), this.verificationContext.GetLicenseName());           
            }
            else
            {
                fileName = System.IO.Path.Combine(this.verificationContext.GetLicenseAgreementFilePath(), this.verificationContext.GetLicenseName());            
            }
            return fileName;
        }
    }
}
