/*
 * Shows the license agreement in a rich text box. The window keeps the path passed to its
 * constructor. When the box loads, it reads that file and loads its text into the document as RTF.
 * If the file is missing, or reading or parsing throws, a fixed not-found message is appended
 * instead.
 */
using System;
using System.IO;
using System.Windows;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Activation
{
    /// <summary>
    /// Interaction logic for LicenseAgreementView.xaml
    /// </summary>
    public partial class LicenseAgreementView : Window
    {
        private string licenseFilePath = string.Empty;

        public LicenseAgreementView(string licensePath)
        {
            licenseFilePath = licensePath;
            this.InitializeComponent();
        }

        private void richTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            string licenseFilePath = this.licenseFilePath;

            if (File.Exists(licenseFilePath))
            {
                try
                {
                    var licenseText = File.ReadAllText(licenseFilePath);

                    var range = new System.Windows.Documents.TextRange(this.richTextBox.Document.ContentStart, this.richTextBox.Document.ContentEnd);

                    using (var stream = new MemoryStream())
                    {
                        using (var sw = new StreamWriter(stream))
                        {
                            sw.Write(licenseText);
                            sw.Flush();
                            // The writer leaves the stream positioned at its end, so the stream is
                            // rewound before Load. Without the Flush, buffered text might not have
                            // reached the stream yet.
                            stream.Seek(0, SeekOrigin.Begin);
                            range.Load(stream, DataFormats.Rtf);
                        }
                    }
                }
                catch (Exception)
                {
                    this.richTextBox.AppendText("Not found license agreement !");
                }
            }
            else
            {
                this.richTextBox.AppendText("Not found license agreement !");
            }
        }
    }
}
