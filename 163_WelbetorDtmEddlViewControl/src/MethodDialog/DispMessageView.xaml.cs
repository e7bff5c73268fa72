/*
 * Shows a message step of a method run. DispMessageView copies the title, text and bNoAck value
 * into a DispMessageViewModel, then makes that model its DataContext. The view is used through
 * IMethodManager, and MethodDialogView forwards its own GetResult call to it.
 */
using System.Windows;
using System.Windows.Controls;


namespace Welbetor.Dtm.EddlViewControl.MethodDialog
{
    /// <summary>
    /// DispMessageView.xaml の相互作用ロジック
    /// </summary>
    public partial class DispMessageView : UserControl, IMethodManager
    {
        protected DispMessageViewModel viewModel = new DispMessageViewModel();

        public DispMessageView()
        {
            InitializeComponent();
        }

        public void Create(string title, string text, int bNoAck)
        {
            viewModel.Create(title, text, bNoAck);
            // The model is filled before it becomes the DataContext. Its properties raise no
            // change notification, so this order is what puts the values in front of the bindings
            // when they first read them.
            this.DataContext = viewModel;
        }

        public object GetResult()
        {
            return viewModel.Title;
        }
    
    }

    /// <summary>
    /// Holds one message for display. Every field starts empty or zero, so the view can bind before
    /// Create runs. RetVal is the only property with a public setter.
    /// </summary>
    public class DispMessageViewModel : EddlViewModelBase
    {
        private string _title;

        private string _text;

        private int _bNoAck;

        private int _RetVal;

        #region constructor
        //----------------------------------------
        public DispMessageViewModel()
        {
            _title = "";
            _text = "";
            _bNoAck = 0;
            _RetVal = 0;
        }
        #endregion

        //----------------------------------------
        public void Create(string title, string text, int bNoAck)
        {
            this.Title = title;
            this.Text = text;
            // NoAck keeps the int exactly as received; nothing in this class interprets it.
            this.NoAck = bNoAck;
        }


        //----------------------------------------
        #region Properties
        public string Title
        {
            get
            {
                return this._title;
            }

            private set
            {
                this._title = value;
            }
        }

        public string Text
        {
            get
            {
                return this._text;
            }

            private set
            {
                this._text = value;
            }
        }
        public int NoAck
        {
            get
            {
                return this._bNoAck;
            }

            private set
            {
                this._bNoAck = value;
            }
        }
        public int RetVal
        {
            get
            {
                return this._RetVal;
            }
            set
            {
                this._RetVal = value;
            }
        }
        #endregion
    }

}
