/*
 * Builds and shows a WPF message box whose buttons, details expander and details text box come
 * from its control template. The static Show, ShowError and ShowNonModal methods create an
 * instance and pick an owner. They copy message, caption, details, type, icon and default button
 * into it, then open it with ShowDialog or Show. OnApplyTemplate fetches the template parts and
 * wires each button to Button_Click. The Loaded handler then chooses the visible buttons and the
 * default from MessageType and DefaultButton, so those must be set before the window opens. On the
 * modal path Button_Click's result goes back to the caller; on non-modal paths it reaches only the
 * optional callback.
 */
using System;
using System.Windows.Controls;
using System.Windows;

namespace Welbetor.IA.Rcct.Common.CustomControl.MessageBox
{
    /// <summary>
    /// Custom Message Window
    /// </summary>
    [TemplatePart(Name = "PART_btnOk", Type = typeof(Button))]
    [TemplatePart(Name = "PART_btnCancel", Type = typeof(Button))]
    [TemplatePart(Name = "PART_btnYes", Type = typeof(Button))]
    [TemplatePart(Name = "PART_btnNo", Type = typeof(Button))]
    [TemplatePart(Name = "PART_btnAbort", Type = typeof(Button))]
    [TemplatePart(Name = "PART_btnRetry", Type = typeof(Button))]
    [TemplatePart(Name = "PART_btnIgnore", Type = typeof(Button))]
    public class CustomMessageBox : Window
    {

        #region Privatedata members

        /// <summary>
        /// Template parts, assigned in OnApplyTemplate and null before it runs; code touching them
        /// therefore runs from OnApplyTemplate, from the Loaded handler or after an IsLoaded check.
        /// </summary>
        private Button btnOk;
        private Button btnCancel;
        private Button btnYes;
        private Button btnNo;
        private Button btnAbort;
        private Button btnRetry;
        private Button btnIgnore;
        private Expander xpandDetails;
        private TextBox tbAdditionalDetails;

        /// <summary>
        /// Stays MessageBoxResult.None, the enum default, until Button_Click assigns it. Each
        /// button assigns its own value.
        /// </summary>
        private MessageBoxResult result;
        /// <summary>
        /// Set only by the Panel overload of Show. Button_Click calls it from its catch path, which
        /// is the path taken by boxes opened with Show rather than ShowDialog; boxes built by
        /// ShowInternal leave it null, so that path only closes them.
        /// </summary>
        private OnCustomMessageBoxResponse responseCallback;
        #endregion

        #region Public Functions

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="message">The message.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="messageType">Type of the message.</param>
        /// <returns>Message Dialog result</returns>
        public static MessageBoxResult Show(Window owner, string message, string caption, MessageType messageType)
        {
            // Modal: blocks until a button closes the box and returns that button's result, with
            // no additional details, no icon and the first button as default.
            return ShowInternal(message, caption, string.Empty, messageType, MessageBoxImage.None, DefaultButton.Button1, owner);
        }

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="message">The message.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="messageType">Type of the message.</param>
        /// <param name="additionalDetails">The additional details.</param>
        /// <returns>The Message DialogResult.</returns>
        public static MessageBoxResult Show(Window owner, string message, string caption, MessageType messageType, string additionalDetails)
        {
            // As above, but a non-empty additionalDetails makes the details expander visible once
            // the template is applied.
            return ShowInternal(message, caption, additionalDetails, messageType, MessageBoxImage.None, DefaultButton.Button1, owner);
        }

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="icon">The icon.</param>
        /// <param name="messageType">Type of the message.</param>
        /// <returns>The Message DialogResult.</returns>
        public static MessageBoxResult Show(Window owner, string message, string caption, MessageType messageType, MessageBoxImage icon)
        {
            // As the first overload, with the given icon stored in MessageIcon.
            return ShowInternal(message, caption, string.Empty, messageType, icon, DefaultButton.Button1, owner);
        }

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="icon">The icon.</param>
        /// <param name="messageType">Type of the message.</param>
        /// <param name="additionalDetails">The additional details.</param>
        /// <returns>The Message DialogResult.</returns>
        public static MessageBoxResult Show(Window owner, string message, string caption, MessageType messageType, MessageBoxImage icon, string additionalDetails)
        {
            // Combines the icon and additional details overloads, still with the first button as
            // default.
            return ShowInternal(message,caption,additionalDetails,messageType,icon,DefaultButton.Button1, owner);
        }

        public static MessageBoxResult Show(Window owner, string message, string caption, MessageType messageType, MessageBoxImage icon, string additionalDetails, DefaultButton defaultButton)
        {
            // The only modal overload that lets the caller pick the default button; for example
            // DefaultButton.Button2 with MessageType.YesNo makes No the focused default.
            return ShowInternal(message, caption, additionalDetails, messageType, icon, defaultButton, owner);
        }
        /// <summary>
        /// Shows the error.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="message">The message.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="ex">The ex.</param>
        /// <returns>The Message DialogResult.</returns>
        public static MessageBoxResult ShowError(Window owner, string message, string caption, Exception ex)
        {
            // Details stay empty when ex is null, so the expander stays hidden; otherwise
            // Exception.ToString supplies the type, message and stack trace shown in the expander.
            string details = string.Empty;
            
            if(ex != null)
            {
                details = ex.ToString();
            }
            // Always a single OK button with the Error icon, so the result is OK unless the box
            // closes without a button click.
            return ShowInternal(message, caption, details, MessageType.Ok, MessageBoxImage.Error, DefaultButton.Button1, owner);
        }
        #endregion

        /// <summary>
        /// Shows the and ask response. No blocking functionality
        /// </summary>
        /// <param name="parentPanel">The parent panel.</param>
        /// <param name="message">The message.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="messageType">Type of the message.</param>
        /// <param name="icon">The icon.</param>
        /// <param name="additionalDetails">The additional details.</param>
        /// <param name="responseCallback">The response callback.</param>
        public static void Show(Panel parentPanel, string message, string caption, MessageType messageType, MessageBoxImage icon, string additionalDetails, DefaultButton defaultButton, OnCustomMessageBoxResponse responseCallback)
        {
            // Non-blocking: returns before the user answers, and the answer reaches
            // responseCallback when Button_Click's attempt to set DialogResult fails for a window
            // opened with Show.
            CustomMessageBox msg = new CustomMessageBox();
            //this part is done because all the default property values for these variables are set in the constructor of this basewindow class
            //which will cause problem when using messgaebox in constructor.
           msg.DefaultButton = defaultButton;
            msg.MessageType = messageType;
            msg.Details = message;
            msg.Title = caption;
            msg.AdditionalDetails = additionalDetails;
            msg.MessageIcon = icon;
            msg.responseCallback = responseCallback;
            // GetWindow yields the window that contains the panel, or null if it is in none.
            // Without one, the main window becomes owner, except when this new box is itself the
            // main window, as WPF makes the first window an application creates; a window cannot
            // be its own owner.
            Window owner = Window.GetWindow(parentPanel);
            
            if (owner != null)
            {
                msg.Owner = owner;
            }
            else if (msg != Application.Current.MainWindow)
            {
                msg.Owner = Application.Current.MainWindow;
            }

            msg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Utilities.WindowServices.AttachWindowModalToPanelHandlers(msg, parentPanel, owner);
            // Disables the host panel so it takes no input while the box is up; the box itself
            // stays usable because it is a separate window.
            parentPanel.IsEnabled = false;
            msg.Topmost = true;
            msg.Show();

            // showDialog does not work inside the dockingtool and therefore the show method is called instead and the focus is set to the window. Tried the Topmost property,
            //but does not exactly do what is intended. If the parent is hidden and shown again then the message box is not shown.
        }

        /// <summary>
        /// Opens the box without blocking and without a callback; additionalDetails comes before
        /// messageType here, unlike in the Show overloads. A click closes the box through
        /// Button_Click's catch path and the result is discarded.
        /// </summary>
        public static void ShowNonModal(System.Windows.Window owner, string message, string caption, string additionalDetails,MessageType messageType, MessageBoxImage icon)
        {
            bool isModal = false;
            ShowInternal(message, caption, additionalDetails, messageType, icon, DefaultButton.Button1, owner, isModal);
        }
        #region Private Methods
        /// <summary>
        /// Shared worker for every overload except the Panel one. isModal defaults to true, so only
        /// ShowNonModal passes false. The owner is set first, then the display properties, then the
        /// window opens.
        /// </summary>
        private static MessageBoxResult ShowInternal(string message, string caption, string additionalDetails, MessageType messageType, MessageBoxImage icon, DefaultButton defaultButton, Window owner, bool isModal = true)
        {

            CustomMessageBox msg = new CustomMessageBox();
            
            if(owner!= null)
            {
                try
                {
                    msg.Owner = owner;
                }
                catch (InvalidOperationException)
                {
                    //the exception is generated because some case would try to display messagebox before window being first created.
                    //afer title bar for dcs is changed, we need to remove close button, mindize, etc along build text; these funciton need window to be loaded.
                    msg.Owner = null;
                }
                catch(ArgumentException)
                {
                    // WPF throws ArgumentException when the requested owner is the box itself or
                    // would form an ownership cycle; the box then opens without an owner.
                    msg.Owner = null;
                }
            }
            else if ((Application.Current.MainWindow != msg) && (Application.Current.MainWindow.IsLoaded))
            {
                // With no owner given, the main window becomes owner only if it is already loaded
                // and is not this new box, the same case the Panel overload guards against.
                msg.Owner = Application.Current.MainWindow;
            }
            msg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            //this part is done because all the default property values for these variables are set in the constructor of this basewindow class
            //which will cause problem when using messgaebox in constructor.
            msg.DefaultButton = defaultButton;
            msg.MessageType = messageType;
            msg.Details = message;
            msg.Title = caption;
            msg.AdditionalDetails = additionalDetails;
            msg.MessageIcon = icon;
            if (isModal)
            {
                // ShowDialog blocks until Button_Click sets DialogResult, which closes the box;
                // result then holds the clicked button's value, or None if the box closed without
                // a click.
                msg.ShowDialog();
                return msg.result;
            }
            else
            {
                msg.Show();
            }
            // Reached only on the non-modal path; OK is a fixed value, not the user's answer,
            // which is not yet known.
            return MessageBoxResult.OK;
        }
        #endregion

        #region MessageEvent
        /// <summary>
        /// Main message text, copied from the message argument; empty string by default.
        /// </summary>
        public string Details
        {
            get { return GetValue(DetailsProperty) as string; }
            set { SetValue(DetailsProperty, value); }
        }
        public static readonly DependencyProperty DetailsProperty =
            DependencyProperty.Register("Details", typeof(string), typeof(CustomMessageBox),
                new PropertyMetadata(""));

        public string AdditionalDetails
        {
            get
            {
                return GetValue(AdditionalDetailsProperty) as string;
            }
            set
            {
                SetValue(AdditionalDetailsProperty, value);
            }
        }

        /// <summary>
        /// Defaults to null; the changed callback toggles the expander only after the window has
        /// loaded, and values set earlier are handled in OnApplyTemplate.
        /// </summary>
        public static readonly DependencyProperty AdditionalDetailsProperty =
            DependencyProperty.Register("AdditionalDetails", typeof(string),
                typeof(CustomMessageBox), new PropertyMetadata(null,
                    new PropertyChangedCallback(AdditionalDetails_Changed)));

        public MessageType MessageType
        {
            get
            {
                return (MessageType)GetValue(MessageTypeProperty);
            }
            set
            {
                SetValue(MessageTypeProperty, value);
            }
        }

        /// <summary>
        /// Read by SetButtonVisibilities when the window loads to decide which buttons appear.
        /// </summary>
        public static readonly DependencyProperty MessageTypeProperty =
            DependencyProperty.Register("MessageType", typeof(MessageType), typeof(CustomMessageBox));

        public MessageBoxImage MessageIcon
        {
            get
            {
                return (MessageBoxImage)GetValue(MessageIconProperty);
            }
            set
            {
                SetValue(MessageIconProperty, value);
            }
        }

        /// <summary>
        /// ShowError stores MessageBoxImage.Error here; other overloads store None unless given an
        /// icon.
        /// </summary>
        public static readonly DependencyProperty MessageIconProperty =
            DependencyProperty.Register("MessageIcon", typeof(MessageBoxImage), typeof(CustomMessageBox));

        /// <summary>
        /// A plain CLR property, not a dependency property, read only by SetButtonVisibilities on
        /// Loaded; a value set after the window has loaded does not change the buttons.
        /// </summary>
        public DefaultButton DefaultButton
        {
            get;
            set;
        }
        #endregion

        #region Initialization
        static CustomMessageBox()
        {
            // Points the default style key at this type, so WPF applies the style defined for
            // CustomMessageBox instead of Window's; that template supplies the PART_ elements
            // fetched in OnApplyTemplate.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomMessageBox), new FrameworkPropertyMetadata(typeof(CustomMessageBox)));
        }

        /// <summary>
        /// Private, so instances come only from the static methods, which set every display
        /// property before opening the window.
        /// </summary>
        private CustomMessageBox():base()
        {
            this.Loaded += new RoutedEventHandler(FdtMessageBox_Loaded);
        }

        void FdtMessageBox_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes first so the setup runs once per instance. SetButtonVisibilities waits
            // for Loaded because the button fields are filled by then and Focus needs the buttons
            // in the live visual tree.
            this.Loaded -= new RoutedEventHandler(FdtMessageBox_Loaded);
            Utilities.WindowHelper.RemoveIcon(this);
            Utilities.WindowHelper.RemoveCloseButton(this);
            SetButtonVisibilities();
        }

        private static void AdditionalDetails_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            CustomMessageBox window = sender as CustomMessageBox;
            // Before Loaded the template parts may still be null, and OnApplyTemplate reads the
            // current value anyway, so an early change only needs to be stored.
            if(!window.IsLoaded)
            {
                return;
            }
            string addDetails = e.NewValue as string;
            if(!string.IsNullOrEmpty(addDetails))
            {
                window.xpandDetails.Visibility = Visibility.Visible;
            }
            else
            {
                window.xpandDetails.Visibility = Visibility.Collapsed;
            }
        }
        
        private static void MessageType_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            CustomMessageBox window = sender as CustomMessageBox;
            if(window.IsLoaded)
            {
                window.SetButtonVisibilities();
            }
        }

        #endregion

        #region Control Template Handling
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Each cast yields null if the template lacks that part, and the subscriptions below
            // then throw, so the template must supply all seven buttons plus
            // PART_ExpanderAddDetails and PART_AdditionalDetails.
            btnOk = GetTemplateChild("PART_btnOk") as Button;
            btnCancel = GetTemplateChild("PART_btnCancel") as Button;
            btnYes = GetTemplateChild("PART_btnYes") as Button;
            btnNo = GetTemplateChild("PART_btnNo") as Button;
            btnAbort = GetTemplateChild("PART_btnAbort") as Button;
            btnRetry = GetTemplateChild("PART_btnRetry") as Button;
            btnIgnore = GetTemplateChild("PART_btnIgnore") as Button;
            xpandDetails = GetTemplateChild("PART_ExpanderAddDetails") as Expander;
            tbAdditionalDetails = GetTemplateChild("PART_AdditionalDetails") as TextBox;

            // The two expander handlers keep the details text box visible only while the expander
            // is open.
            xpandDetails.Expanded += new RoutedEventHandler(detailsExpander_Expanded);
            xpandDetails.Collapsed += new RoutedEventHandler(detailsExpander_Collapsed);
            // Covers values assigned before the template was applied, which
            // AdditionalDetails_Changed ignores; for example ShowError with an exception sets the
            // details before ShowDialog, so the expander is shown here.
            if(!string.IsNullOrEmpty(AdditionalDetails))
            {
                xpandDetails.Visibility = Visibility.Visible;
            }
            else
            {
                xpandDetails.Visibility = Visibility.Collapsed;
            }
            
            // All seven buttons share one handler, which tells them apart by comparing sender with
            // the fields.
            btnOk.Click += new RoutedEventHandler(Button_Click);
            btnYes.Click += new RoutedEventHandler(Button_Click);
            btnNo.Click += new RoutedEventHandler(Button_Click);
            btnCancel.Click += new RoutedEventHandler(Button_Click);
            btnAbort.Click += new RoutedEventHandler(Button_Click);
            btnRetry.Click += new RoutedEventHandler(Button_Click);
            btnIgnore.Click += new RoutedEventHandler(Button_Click);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // A sender matching no field leaves result unchanged.
            if(sender == btnOk)
            {
                result = MessageBoxResult.OK;
            }
            else if(sender == btnCancel)
            {
                result = MessageBoxResult.Cancel;
            }
            else if(sender == btnYes)
            {
                result = MessageBoxResult.Yes;
            }
            else if(sender == btnNo)
            {
                result = MessageBoxResult.No;
            }
            else if(sender == btnAbort)
            {
                // MessageBoxResult names no Abort, Retry or Ignore; these three carry the Win32
                // message box results IDABORT (3), IDRETRY (4) and IDIGNORE (5), numbered as its
                // OK (1), Cancel (2), Yes (6) and No (7) are.
                result = (MessageBoxResult)3;
            }
            else if(sender == btnRetry)
            {
                result = (MessageBoxResult)4;
            }
            else if(sender == btnIgnore)
            {
                result = (MessageBoxResult)5;
            }

            try
            {
                // On a box opened with ShowDialog, setting DialogResult closes it and lets
                // ShowDialog return to ShowInternal. On a box opened with Show, WPF throws
                // InvalidOperationException, so the catch reports the result and closes the box
                // instead.
                this.DialogResult = true;
            }
            catch (System.InvalidOperationException)
            {
                // close error messagebox without "DialogResult = true"
                if (responseCallback != null)
                {
                    responseCallback(result);
                }
                this.Close();
            }
        }

        /// <summary>
        /// Mirrors the expander state onto the details text box, so its text shows only while
        /// expanded.
        /// </summary>
        void detailsExpander_Collapsed(object sender, RoutedEventArgs e)
        {
            tbAdditionalDetails.Visibility = Visibility.Collapsed;
        }

        void detailsExpander_Expanded(object sender, RoutedEventArgs e)
        {
            tbAdditionalDetails.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Runs once from the Loaded handler. It resets OK, Cancel, Yes and No to hidden and
        /// non-default, then shows the set for MessageType and makes one of them default and
        /// focused, so Enter triggers it. A MessageType with no case leaves those four hidden.
        /// </summary>
        private void SetButtonVisibilities()
        {
            btnOk.Visibility = Visibility.Collapsed;
            btnCancel.Visibility = Visibility.Collapsed;
            btnNo.Visibility = Visibility.Collapsed;
            btnYes.Visibility = Visibility.Collapsed;

            btnOk.IsDefault = false;
            btnCancel.IsDefault = false;
            btnNo.IsDefault = false;
            btnYes.IsDefault = false;

            switch (this.MessageType)
            {
                // Two-button types treat Button2 as the second button and any other value as the
                // first; for example OkCancel with Button1, which every fixed-default overload
                // passes, makes OK the default.
                case MessageType.OkCancel :
                    btnOk.Visibility = Visibility.Visible;
                    btnCancel.Visibility = Visibility.Visible;
                    if(DefaultButton == DefaultButton.Button2)
                    {
                        btnCancel.IsDefault = true;
                        btnCancel.Focus();
                    }
                    else
                    {
                        btnOk.IsDefault = true;
                        btnOk.Focus();
                    }
                    break;
                case MessageType.YesNo:
                    btnNo.Visibility = Visibility.Visible;
                    btnYes.Visibility = Visibility.Visible;
                    if(DefaultButton == DefaultButton.Button2)
                    {
                        btnNo.IsDefault = true;
                        btnNo.Focus();
                    }
                    else
                    {
                        btnYes.IsDefault = true;
                        btnYes.Focus();
                    }
                    break;
                // Three-button types map Button1 to the first button, Button2 to the second and
                // any other value to the third, here Cancel.
                case MessageType.YesNoCancel:
                    btnNo.Visibility = Visibility.Visible;
                    btnYes.Visibility = Visibility.Visible;
                    btnCancel.Visibility = Visibility.Visible;
                    if(DefaultButton == DefaultButton.Button1)
                    {
                        btnYes.IsDefault = true;
                        btnYes.Focus();
                    }
                    else if(DefaultButton == DefaultButton.Button2)
                    {
                        btnNo.IsDefault = true;
                        btnNo.Focus();
                    }
                    else
                    {
                        btnCancel.IsDefault = true;
                        btnCancel.Focus();
                    }
                    break;
                // A single OK button ignores DefaultButton; ShowError always lands here.
                case MessageType.Ok:
                    btnOk.Visibility = Visibility.Visible;
                    btnOk.IsDefault = true;
                    btnOk.Focus();
                    break;
                case MessageType.AbortRetryIgnore:
                    btnAbort.Visibility = Visibility.Visible;
                    btnRetry.Visibility = Visibility.Visible;
                    btnIgnore.Visibility = Visibility.Visible;
                    if (DefaultButton == DefaultButton.Button1)
                    {
                        btnAbort.IsDefault = true;
                        btnAbort.Focus();
                    }
                    else if (DefaultButton == DefaultButton.Button2)
                    {
                        btnRetry.IsDefault = true;
                        btnRetry.Focus();
                    }
                    else
                    {
                        btnIgnore.IsDefault = true;
                        btnIgnore.Focus();
                    }
                    break;
                case MessageType.RetryCancel:
                    btnRetry.Visibility = Visibility.Visible;
                    btnCancel.Visibility = Visibility.Visible;
                    if (DefaultButton == DefaultButton.Button2)
                    {
                        btnCancel.IsDefault = true;
                        btnCancel.Focus();
                    }
                    else
                    {
                        btnRetry.IsDefault = true;
                        btnRetry.Focus();
                    }
                    break;
            }
        }
        #endregion
    }
}
