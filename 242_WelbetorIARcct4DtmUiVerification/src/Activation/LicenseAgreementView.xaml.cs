/*
 * Shows the license agreement as a modal window and reports whether the user accepted it. When its
 * RichTextBox loads, the view reads an RTF file from the common application data folder and loads
 * it as formatted text, or shows a fallback line if the file is missing or fails to load. The view
 * model turns the window's Close item off once the window has loaded and fills LicenseAgreement
 * from a readme text file. It also exposes OK and Cancel commands that set DialogResult to true or
 * false.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.WPF.Toolkit.MVVM;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Activation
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

        /// <summary>
        /// Runs on each Loaded event of the RichTextBox; the file path is fixed under the common
        /// application data folder.
        /// </summary>
        private void richTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            string licensePathFile = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Welbetor\DTMs\VerificationTool_RotamassTI\Rotamass_Verification_Tool_LICENSE(r0).rtf");
            if (File.Exists(licensePathFile))
            {
                try
                {
                    var content = File.ReadAllText(licensePathFile);

                    //Store result in memory
                    TextRange tr = new TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);
                    // The text is written into memory by the StreamWriter and Flush pushes it into
                    // the stream; the Seek back to 0 is needed because TextRange.Load reads from
                    // the current position, which is at the end after writing.
                    using (var stream = new MemoryStream())
                    using (var writer = new StreamWriter(stream))
                    {
                        writer.Write(content);
                        writer.Flush();
                        stream.Seek(0, SeekOrigin.Begin);
                        tr.Load(stream, DataFormats.Rtf);
                    }
                }
                catch (Exception ex)
                {
                    // Any read or RTF parse error gives the same fallback text as a missing file.
                    richTextBox.AppendText("Not found license agreement !");
                }
            }
            else
            {
                richTextBox.AppendText("Not found license agreement !");
            }
        }
    }

    /// <summary>
    /// The view is held so the commands can set its DialogResult and the Loaded handler can reach
    /// its system menu.
    /// </summary>
    public class LicenseAgreementViewModel : ObservableObject
    {
        public Window view;
        public LicenseAgreementViewModel(Window view)
        {
            this.view = view;
            // The Close item is turned off once the window has loaded; GetString fills
            // LicenseAgreement before ShowLicenseAgreementView sets this object as DataContext.
            this.view.Loaded += new RoutedEventHandler(view_Loaded);
            GetString();
        }

        void view_Loaded(object sender, RoutedEventArgs e)
        {
            this.DisableCloseButton(this.view);
        }

        #region OK COMMAND
        private RelayCommand okCommand;

        /// <summary>
        /// Get OK Command.
        /// </summary>
        public System.Windows.Input.ICommand OkCommand
        {
            get
            {
                if (okCommand == null)
                {
                    // Created on first read and cached; no can-execute check is supplied.
                    okCommand = new RelayCommand(param => this.OnOK(param));
                }
                return okCommand;
            }
        }

        /// <summary>
        /// OnOK
        /// </summary>
        /// <param name="parameter"></param>
        private void OnOK(object parameter)
        {
            // Setting DialogResult on a window shown with ShowDialog closes it and makes
            // ShowDialog return this value; ActivateViewModel activates only on true.
            this.view.DialogResult = true;
        }
        #endregion

        #region CANCEL COMMAND
        private RelayCommand cancelCommand;

        /// <summary>
        /// Get Cancle Command.
        /// </summary>
        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {                
                if (cancelCommand == null)
                {
                    cancelCommand = new RelayCommand(param => this.OnCancel(param), param => this.OnCanCancel(param));
                }
                return cancelCommand;
            }
        }

        private bool OnCanCancel(object p)
        {
            return true;
        }

        /// <summary>
        /// OnCancel.
        /// </summary>
        /// <param name="parameter"></param>
        private void OnCancel(object parameter)
        {
            // False closes the dialog the same way without starting activation.
            this.view.DialogResult = false;
        }        
        #endregion
        
        /// <summary>
        /// Runs the change synchronously through the window's own dispatcher, so it can be called
        /// from another thread; a null window or dispatcher does nothing.
        /// </summary>
        public void DisableCloseButton(Window wnd)
        {
            if (wnd != null && wnd.Dispatcher != null)
            {
                wnd.Dispatcher.Invoke(new Action(() =>
                {
                    SystemMenuUtility.EnableSystemMenu(wnd, SystemMenus.SC_CLOSE, false);
                }), null);
            }
        }
        
        /// <summary>
        /// Reverse of DisableCloseButton, turning the Close item back on under the same null
        /// checks.
        /// </summary>
        public void EnablceCloseButton(Window wnd)
        {
            if (wnd != null && wnd.Dispatcher != null)
            {
                wnd.Dispatcher.Invoke(new Action(() =>
                {
                    SystemMenuUtility.EnableSystemMenu(wnd, SystemMenus.SC_CLOSE, true);
                }), null);
            }
        }

        /// <summary>
        /// A missing file or a read error leaves LicenseAgreement at its empty default; exceptions
        /// are swallowed.
        /// </summary>
        private void GetString()
        {
            string licensePathFile = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"welbetor\DTM\DTMev\Readme\Readme.txt");
            if (File.Exists(licensePathFile))
            {
                try
                {
                    var content = File.ReadAllText(licensePathFile);
                    LicenseAgreement = content;
                }
                catch
                {

                }
            }
        }
        private string licenseAgreement = string.Empty;
        public string LicenseAgreement
        {
            get { return licenseAgreement; }
            set { licenseAgreement = value;
            // Raises change notification so a bound view refreshes when the text is set.
            RaisePropertyChanged("LicenseAgreement");
            }
        }

    }
}                 
