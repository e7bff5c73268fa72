/*
 * Opens a window whose rich text box, once loaded, shows a license agreement read from an RTF file
 * under the common application data folder. The file's text is written into an in-memory stream,
 * rewound, and loaded as RTF into a range that spans the whole document. If the file is absent, or
 * any step of reading or loading throws, a fixed "not found" message is appended instead.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Activation
{
    /// <summary>
    /// Interaction logic for LicenseAgreementView.xaml
    /// </summary>
    public partial class LicenseAgreementView : Window
    {
        public LicenseAgreementView()
        {
            InitializeComponent();
        }

        private void richTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            string filePath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Welbetor\DTMs\VerificationTool_RotamassTI\Rotamass_Verification_Tool_LICENSE(r0).rtf");
            if (File.Exists(filePath))
            {
                try
                {
                    string content = File.ReadAllText(filePath);
                    // The range runs from ContentStart to ContentEnd, so loading into it replaces
                    // whatever the document held before.
                    TextRange textRange = new TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);
                    using (MemoryStream ms = new MemoryStream())
                    {
                        using (StreamWriter writer = new StreamWriter(ms))
                        {
                            writer.Write(content);
                            writer.Flush();
                            // The writer leaves the stream positioned at its end, and
                            // TextRange.Load reads from the current position, so without this
                            // rewind nothing would be loaded.
                            ms.Seek(0, SeekOrigin.Begin);
                            textRange.Load(ms, DataFormats.Rtf);
                        }
                    }
                }
                catch (Exception)
                {
                    richTextBox.AppendText("Not found license agreement !");
                }
            }
            else
            {
                richTextBox.AppendText("Not found license agreement !");
            }
        }
    }
}
