/*
 * Supports menu steps: a bit-enumeration picker in which several entries can be ticked at once,
 * plus the view models and item types the menu views bind to. SelectFromMenuViewBitEnum keeps one
 * bit mask per entry alongside a SelectFromMenuBitEnumViewModel. The model ticks each entry whose
 * mask overlaps the starting answer, and each check-box change ORs in or clears that entry's mask.
 * Reading the answer back masks the stored value with the known entries. SelectFromMenuViewModel
 * and SelectItem serve SelectFromMenuView, whose entries get ids 0 to n-1 in list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Welbetor.Dtm.EddlViewControl.MethodDialog
{
    /// <summary>
    /// SelectFromMenuViewBitEnum.xaml の相互作用ロジック
    /// </summary>
    public partial class SelectFromMenuViewBitEnum : UserControl,IMethodManager
    {
        protected SelectFromMenuBitEnumViewModel viewModel = new SelectFromMenuBitEnumViewModel();

        /// <summary>
        /// This is the same array the model holds. Element i is the mask of SelectList item i, so
        /// it must be at least as long as the choice list.
        /// </summary>
        uint[] bitEnums;

        public SelectFromMenuViewBitEnum()
        {
            InitializeComponent();
        }

        public void Create(string title, string prompt, string[] selectList, uint[] _bitEnums, uint ans)
        {
            viewModel.Create(title, prompt, selectList, _bitEnums, ans);
            this.DataContext = viewModel;
            // The check-box handler indexes this array, so Create must run before any box is
            // toggled.
            bitEnums = _bitEnums;
        }

        public object GetResult()
        {
            return viewModel.Answer;
        }

        public void SetInitialFocus()
        {
            ListValue.IsEnabled = true;
            ListValue.Focusable = true;
            ListValue.Focus();
            ListValue.UpdateLayout();
            Keyboard.Focus(ListValue);
        }

        private void ListValue_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ListValue.SelectedValue != null)
            {
                // A list selection replaces the whole answer with the selected value rather than
                // setting a single bit.
                viewModel.Answer = Convert.ToUInt32(ListValue.SelectedValue);
            }
        }

        private void OnCbObjectsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The sender is cast without a check, so this handler must only be attached to a
            // ComboBox.
            ComboBox combo = (ComboBox)sender;

            // コンボボックスのリストボックスを閉じるため、nullを設定
            combo.SelectedItem = null;
        }

        private void OnCbObjectCheckBoxChecked(object sender, RoutedEventArgs e)
        {
            // Items are matched to the clicked box by display name, so entries that share a name
            // have their masks changed together.
            for(int i = 0; i< viewModel.SelectList.Count(); i++)
            {
                CheckBox cb = (CheckBox)sender;
                SelectFromMenuBitEnumViewModel.BitEnumSelectItem b = viewModel.SelectList[i];
                if(b.ItemName == (string)cb.Content)
                {
                    if((bool)cb.IsChecked)
                    {
                        // Example: with masks {1,2,4} and answer 1, ticking the third entry gives
                        // 1|4 = 5; unticking the first entry then gives 5 & ~1 = 4.
                        viewModel.Answer |= bitEnums[i];
                    }else
                    {
                        viewModel.Answer &= ~bitEnums[i];
                    }
                }
            }
        }
    }

    //----------------------------------------
    public class SelectFromMenuViewModel : EddlViewModelBase
    {
        /// <summary>
        /// Model for the single-choice menu. Its fields start empty so binding works before Create;
        /// only Answer raises a change notification.
        /// </summary>
        private string _title;

        private string _prompt;

        private List<SelectItem> _selectList;

        private uint _answer;

        private int _selectedItem;

        #region constructor
        //--------------------
        public SelectFromMenuViewModel()
        {
            _title = "";
            _prompt = "";
            _selectList = new List<SelectItem>();
            _answer = 0u;
            _selectedItem = 0;
        }
        #endregion

        //---------------
        public void Create(string title, string prompt, string[] selectList, uint ans)
        {
            this.Title = title;
            this.Prompt = prompt;
            // A new list replaces the old one, so a second Create does not append to earlier
            // choices.
            this.SelectList = new List<SelectItem>();     
            for (int i = 0; i < selectList.Length; i++)
            {
                // The id is the index, so choices {"Low","High"} get ids 0 and 1.
                SelectItem item = new SelectItem(i, selectList[i]);
                this.SelectList.Add(item);
            }

            this.Answer = ans;
        }

        //--------------------------------------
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

        public string Prompt
        {
            get
            {
                return this._prompt;
            }

            private set
            {
                this._prompt = value;
            }
        }

        public List<SelectItem> SelectList
        {
            get
            {
                return _selectList;
            }
            private set
            {
                this._selectList = value;
                OnPropertyChanged("ItemsSource");
            }
        }

        public uint Answer
        {
            get
            {
                return _answer;
            }
            set
            {
                this._answer = value;
                OnPropertyChanged("Answer");
            }
        }
        #endregion

    }

    //----------------------------------------
    public class SelectItem
    {
        /// <summary>
        /// SelectItem pairs a numeric id with the text shown. Both values can be changed after
        /// construction.
        /// </summary>
        private int _id;
        private string _itemName;
        //---------------
        public SelectItem(int id, string name)
        {
            _id = id;
            _itemName = name;
        }

        //---------------
        public int ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public string ItemName
        {
            get
            {
                return _itemName;
            }
            set
            {
                _itemName = value;
            }
        }
    }


    //----------------------------------------
    public class SelectFromMenuBitEnumViewModel : EddlViewModelBase
    {
        /// <summary>
        /// _bitEnums stays null until Create, and the Answer getter iterates over it, so Answer
        /// must not be read before Create.
        /// </summary>
        private string _title;

        private string _prompt;

        private ObservableCollection<BitEnumSelectItem> _selectList;

        private uint _answer;

        int _selectedItem;

        uint[] _bitEnums;

        #region constructor
        //--------------------
        public SelectFromMenuBitEnumViewModel()
        {
            _title = "";
            _prompt = "";
            _selectList = new ObservableCollection<BitEnumSelectItem>();
            _answer = 0u;
            _selectedItem = 0;
        }
        #endregion

        //---------------
        public void Create(string title, string prompt, string[] selectList, uint[] bitEnums, uint ans)
        {
            this.Title = title;
            this.Prompt = prompt;
            // _bitEnums is assigned before SelectList and Answer, so any read of Answer triggered
            // by the closing notification finds the masks in place.
            _bitEnums = bitEnums;
            this.SelectList = new ObservableCollection<BitEnumSelectItem>();
            for (int i = 0; i < selectList.Length; i++)
            {
                // An entry starts ticked when its mask shares any bit with ans: masks {1,2,4} with
                // ans 6 tick the second and third entries. bitEnums needs at least as many
                // elements as selectList.
                bool bSelected = ((_bitEnums[i] & ans) != 0) ? true : false;
                BitEnumSelectItem item = new BitEnumSelectItem(i, selectList[i], bSelected);
                this.SelectList.Add(item);
            }

            this.Answer = ans;
        }
        //--------------------------------------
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

        public string Prompt
        {
            get
            {
                return this._prompt;
            }

            private set
            {
                this._prompt = value;
            }
        }

        public ObservableCollection<BitEnumSelectItem> SelectList
        {
            get
            {
                return _selectList;
            }
            private set
            {
                this._selectList = value;
                OnPropertyChanged("SelectList");
            }
        }

        public uint Answer
        {
            get
            {
                uint val = 0;
                // The value is rebuilt from the known masks, adding each mask that shares a bit
                // with the stored value, whole. With masks {1,2,4}, a stored 13 reads back as 1+4
                // = 5, because bit 8 has no entry. A mask of 6 with a stored 2 adds all of 6.
                foreach(uint i in _bitEnums)
                {
                    if((i & _answer) != 0)
                    {
                        val += i;
                    }
                }
                return val;
            }
            set
            {
                this._answer = value;
                OnPropertyChanged("Answer");
            }
        }
        #endregion

        public class BitEnumSelectItem : SelectItem
        {
            /// <summary>
            /// Raises no change notification and reports the starting tick state set by Create; the
            /// check-box handler updates Answer, not this flag.
            /// </summary>
            public bool IsSelected
            {
                get
                {
                    return _isSelected;
                }
                set
                {
                    _isSelected = value;
                }
            }
            #region Private
            bool _isSelected;
            #endregion

            public BitEnumSelectItem(int id,string name, bool isSelected)
                :base(id, name)
            {
                _isSelected = isSelected;
            }
        }

        /// <summary>
        /// Generic wrapper that pairs any object with a check state and an enabled flag. Only
        /// IsSelected changes are announced through PropertyChanged.
        /// </summary>
        public class SelectableObject<T> : INotifyPropertyChanged
        {
            /// <summary>
            /// チェックボックスでのチェックのステータス
            /// </summary>
            private bool _isSelected;

            /// <summary>
            /// チェックボックスでのチェックのステータス
            /// </summary>
            public bool IsSelected
            {
                get { return this._isSelected; }
                set
                {
                    this._isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }

            /// <summary>
            /// オブジェクトデータ（コンボボックスにバインドします。）
            /// </summary>
            public T ObjectData { get; set; }

            /// <summary>
            /// チェックボックスの有効フラグ
            /// </summary>
            public bool IsEnabled { get; set; }

            /// <summary>
            /// コンストラクタ（IsSelectedはfalseで生成されます。）
            /// </summary>
            /// <param name="objectData"></param>
            public SelectableObject(T objectData)
            {
                // IsEnabled is also left at its default of false here.
                this.ObjectData = objectData;
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="objectData"></param>
            /// <param name="isSelected"></param>
            public SelectableObject(T objectData, bool isSelected)
            {
                // IsEnabled keeps its default of false with this constructor.
                this.IsSelected = isSelected;
                this.ObjectData = objectData;
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="objectData"></param>
            /// <param name="isSelected"></param>
            /// <param name="isEnabled"></param>
            public SelectableObject(T objectData, bool isSelected, bool isEnabled)
            {
                this.IsSelected = isSelected;
                this.ObjectData = objectData;
                this.IsEnabled = isEnabled;
            }

            // プロパティ変更通知処理
            public event PropertyChangedEventHandler PropertyChanged;

            // プロパティ変更通知メソッド
            protected void OnPropertyChanged(string propertyName)
            {
                // With no subscribers the event is null, so it is checked before being raised.
                if (PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

    }

}
