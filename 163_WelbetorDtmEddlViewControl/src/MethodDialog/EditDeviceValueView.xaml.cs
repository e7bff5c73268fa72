/*
 * Shows a step that asks for a new value of a device variable. EditDeviceValueView passes the
 * title, text, variable name, current value, unit and type code to an EditDeviceValueViewModel and
 * binds to it. GetResult later reports the model's Val. The text box copies its content into Val
 * only when it loses focus, so GetResult returns the last text committed that way, or the starting
 * value if the box never lost focus. The variable-name and unit labels are shown only when those
 * strings are non-empty.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace Welbetor.Dtm.EddlViewControl.MethodDialog
{
    /// <summary>
    /// EditDeviceValueView.xaml の相互作用ロジック
    /// </summary>
    public partial class EditDeviceValueView : UserControl, IMethodManager
    {
        protected EditDeviceValueViewModel viewModel = new EditDeviceValueViewModel();

        public EditDeviceValueView()
        {
            InitializeComponent();
        }

        public void Create(string title, string text, string vari, string val, string unit, ushort type)
        {
            viewModel.Create(title, text, vari, val, unit, type);
            // The model is filled before it becomes the DataContext; since its properties raise no
            // change notification, this order is what puts the values on screen.
            this.DataContext = viewModel;
        }

        public object GetResult()
        {
            return viewModel.Val;
        }
    
        /// <summary>
        /// Sets both logical and keyboard focus on the edit box, so typing goes straight into it.
        /// </summary>
        public void SetInitialFocus()
        {
            textBox1.IsEnabled = true;
            textBox1.Focusable = true;
            textBox1.Focus();
            textBox1.UpdateLayout();
            Keyboard.Focus(textBox1);
        }

        private void textBox1_LostFocus(object sender, RoutedEventArgs e)
        {
            // The model, not the box, is what GetResult reads, so text only counts once this
            // handler has copied it over.
            if (textBox1.Text != null)
            {
                viewModel.Val = textBox1.Text;
            }
        }

    }

    /// <summary>
    /// Plain holder without change notification. The two label visibilities start Collapsed and are
    /// only ever raised to Visible.
    /// </summary>
    public class EditDeviceValueViewModel
    {
        private string _title;

        private string _text;

        private string _vari;

        private string _val;

        private string _unit;

        private ushort _type;

        private Visibility _variVisiblity;

        private Visibility _unitVisiblity;

        #region constructor
        //----------------------------------------
        public EditDeviceValueViewModel()
        {
            this._title = "";
            this._text = "";
            this._val = "";
            this._unit = "";
            this._type = 0;
            this._variVisiblity = Visibility.Collapsed;
            this._unitVisiblity = Visibility.Collapsed;
        }
        #endregion

        //----------------------------------------
        public void Create(
                    string title, 
                    string text, 
                    string vari, 
                    string val, 
                    string unit, 
                    ushort type)
        {
            // vari and unit must not be null, because their Length is read. An empty string keeps
            // the matching label collapsed: unit "kPa" with an empty vari makes UnitVisiblity
            // Visible and leaves VariVisiblity Collapsed.
            if (vari.Length > 0)
            {
                _variVisiblity = Visibility.Visible;
            }
            if (unit.Length > 0)
            {
                _unitVisiblity = Visibility.Visible;
            }

            this.Title = title;
            this.Text = text;
            this.Vari = vari;
            this.Val = val;
            this.Unit = unit;
            this.Type = type;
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

        public string Vari
        {
            get
            {
                return this._vari;
            }

            private set
            {
                this._vari = value;
            }
        }
        /// <summary>
        /// Val is the only public setter here; the view writes it when its text box loses focus.
        /// </summary>
        public string Val
        {
            get
            {
                return this._val;
            }
            set
            {
                this._val = value;
            }
        }
        public string Unit
        {
            get
            {
                return this._unit;
            }
            private set
            {
                this._unit = value;
            }
        }
        public ushort Type
        {
            get
            {
                return this._type;
            }
            private set
            {
                this._type = value;
            }
        }
        public Visibility VariVisiblity
        {
            get
            {
                return _variVisiblity;
            }
            private set
            {
                this._variVisiblity = value;
            }
        }
        public Visibility UnitVisiblity
        {
            get
            {
                return _unitVisiblity;
            }
            private set
            {
                this._unitVisiblity = value;
            }
        }
        #endregion
    }
}
