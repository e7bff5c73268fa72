/*
 * Window that shows a license agreement read from the file path given at construction, loading it
 * as RTF into its rich text box when that box is loaded.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Welbetor.IA.SELVATRA.Verification.UI.Activation
{
    public partial class LicenseAgreementView : Window
    {
        string licenseFilePath = string.Empty;
        public LicenseAgreementView(string licensePath)
        {
            this.licenseFilePath = licensePath;
            InitializeComponent();
        }

        private void richTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            string path = this.licenseFilePath;
            // A missing file, or any read or RTF load error, appends a fallback notice instead.
            if (File.Exists(path))
            {
                try
                {
                    // The file text is written into a memory stream and rewound, because the
                    // writer leaves the position at the end and TextRange.Load reads from the
                    // current position.
                    string content = File.ReadAllText(path);
                    // The range spans the whole document, so loading replaces any existing
                    // content.
                    TextRange tr = new TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);
                    using (MemoryStream stream = new MemoryStream())
                    {
                        using (StreamWriter sw = new StreamWriter(stream))
                        {
                            sw.Write(content);
                            sw.Flush();
                            //find the buffer from the head
                            stream.Seek(0, SeekOrigin.Begin);
                            tr.Load(stream, System.Windows.DataFormats.Rtf);
                        }
                    }
                }
                catch (Exception)
                {
                    //error
                    richTextBox.AppendText("Not found license agreement !");
                }
            }
            else
            {
                //file is not found
                richTextBox.AppendText("Not found license agreement !");
            }
        }
    }
}
