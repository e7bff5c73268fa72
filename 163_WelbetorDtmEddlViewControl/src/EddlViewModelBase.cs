using System.ComponentModel;
using System.Windows.Controls;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Base view model. It copies the item's fields into bindable properties. Its device methods do
    /// nothing and report success; derived classes override them.
    /// </summary>
    public class EddlViewModelBase : IEddlViewModelBase, IEddlBaseItem, INotifyPropertyChanged, System.IDisposable
    {
        #region Fanction (Static)

        /// <summary>
        /// Create an Eddl View Model instance of IItemBaseInformation class.
        /// </summary>
        /// <param name="_item">IItemBaseInformation Class.</param>
        /// <returns>IEddlBaseItem instance object.</returns>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            var ret = new EddlViewModelBase();
            ret.BaseItem = _item;
            return ret;
        }

        /// <summary>
        /// Create an Eddl View Model instance of IItemBaseInformation class.
        /// </summary>
        /// <param name="_item1">IItemBaseInformation Class original.</param>
        /// <param name="_item2">IItemBaseInformation Class of device.</param>
        /// <returns>IEddlBaseItem instance object.</returns>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item1, IItemBaseInformation _item2)
        {
            var ret = new EddlViewModelBase();
            // Only the second (device) item is kept; the first is ignored.
            ret.BaseItem = _item2;
            return ret;
        }

        #endregion

        #region Fields

        protected uint id;
            protected Welbetor.Dds.Hart.ItemType type;
            protected Validations validity;

        protected string label = "";
        protected string help = "";
        protected string symName = "";

        #endregion

        #region Properties

        /// <summary>
        /// Get/Set the instance of IItemBaseInformation class.
        /// </summary>
        public IItemBaseInformation BaseItem { get; set; }

        /// <summary>
        /// Get/Set the instance of IEddlViewModelBase class.
        /// </summary>
        public IEddlViewModelBase Parent { get; protected set; }

        /// <summary>
        /// Get the instance of WPF Control.
        /// </summary>
        public ContentControl View { get; protected set; }

        /// <summary>
        /// Get the main frame.
        /// </summary>
        public IWpfEddlCommunicateFunction MainFrame { get; protected set; }

        /// <summary>
        /// Get/Set the flag if data loaded from device.
        /// </summary>
        public bool IsLoaded { get; set; }

        #region Override Prpperty

        /// <summary>
        /// Look the view of this item is made for (desktop or touch pad); set by the view.
        /// </summary>
        public EddlUIStyle CurrentEddlUIStyle { get; set; }

        /// <summary>
        /// Button menu whose press loads this (not yet loaded) menu; null for an item loaded at once.
        /// </summary>
        public EddlViewModelBase ParentMenuBtn { get; set; }

        #region IEddlBaseItem member

        /// <summary>
        /// Item display name.
        /// </summary>
        /// <remarks>Setting member is ItemBase.label.</remarks>
        public string Label
        {
            get { return label; }
            set { 
                // A change event is raised only when the value actually changes, so re-setting the
                // same label does not trigger a refresh.
                if(label != value)
                {
                    label = value;
                    OnPropertyChanged("Label");
                }
            }
        }

        /// <summary>
        /// Item description.
        /// </summary>
        /// <remarks>Setting member is ItemBase.help.</remarks>
        public string Help
        {
            get { return help; }
            set { help = value; }
        }

        /// <summary>
        /// Item unique ID.
        /// </summary>
        /// <remarks>Setting member is ItemBase.id.</remarks>
        public uint Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Item symbol name.
        /// </summary>
        /// <remarks>Setting member is ItemBase.sym_name.</remarks>
        public string SymName
        {
            get { return symName; }
            set { symName = value; }
        }

        /// <summary>
        /// Item type.
        /// </summary>
        /// <remarks>Setting member is ItemBase.type.</remarks>
        public Welbetor.Dds.Hart.ItemType Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Verification result.
        /// </summary>
        /// <remarks>Setting member is ItemBase.validity.</remarks>
        public Validations Validity
        {
            get { return validity; }
            set
            {
                // Unlike Label, this raises a change event on every assignment, even when the
                // value is the same.
                validity = value;
                OnPropertyChanged("Validity");
            }
        }
        #endregion

        #endregion

        #endregion

        #region Methods

        #region IEddlBaseItem member

        /// <summary>
        /// Create Eddl View Model of IItemBaseInformation class.
        /// </summary>
        /// <param name="_mainFrame">Main frame.</param>
        /// <param name="_view">ContentControl instance object.</param>
        public virtual void Create(ref IWpfEddlCommunicateFunction _mainFrame, ref ContentControl _view)
        {
            // The base fields are filled first; this throws if BaseItem was not set by
            // CreateInstance.
            Create();
            MainFrame = _mainFrame;
            View = _view;
            // Marked as not loaded so that data is read from the device afterwards.
            IsLoaded = false;
        }

        public virtual void Create()
        {
            if (BaseItem == null)
            {
                throw new System.ArgumentNullException("BaseItem");
            }

            Label = BaseItem.label;
            Help = BaseItem.help;
            Id = BaseItem.id;
            SymName = BaseItem.sym_name;
            Type = BaseItem.type;
            // A validity of zero means invalid; any other value means valid.
            Validity = BaseItem.validity == 0 ? Validations.Invalid : Validations.Valid;
        }

        /// <summary>
        /// Load the device data.
        /// </summary>
        /// <returns>Result</returns>
        public virtual bool Load()
        {
            return true;
        }

        /// <summary>
        /// Write a device value to an item.
        /// </summary>
        /// <returns>Result</returns>
        public virtual bool Download() 
        {
            return true;
        }

        /// <summary>
        /// Base version does nothing and reports success. Derived classes fill the given map.
        /// </summary>
        public virtual bool Download(System.Collections.Generic.Dictionary<string, byte[]> resultList)
        {
            return true;
        }

        /// <summary>
        /// Read a device value from an item.
        /// </summary>
        /// <returns>Result</returns>
        public virtual bool Upload(bool all_parameter = true)
        {
            return true;
        }

        /// <summary>
        /// Get the IOdt class data.
        /// </summary>
        /// <returns>Result</returns>
        public virtual bool Refresh()
        {
            return true;
        }

        /// <summary>
        /// Get the Dictionary data.
        /// </summary>
        public virtual System.Collections.Generic.Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                // A new empty map is returned on every read, so adding entries to the returned map
                // has no effect here.
                return new System.Collections.Generic.Dictionary<string, byte[]>();
            }
        }

        #endregion

        public virtual void ResetValues()
        {
            //nop
        }

        /// <summary>
        /// Virtual method
        /// </summary>
        /// <param name="persistentData"></param>
        public virtual void LoadPersistentData(System.Collections.Generic.Dictionary<string, PersistentData> persistentData)
        {
            //nop
        }

        /// <summary>
        /// Virtual method
        /// </summary>
        /// <param name="persistentData"></param>
        public virtual void SavePersistentData(System.Collections.Generic.Dictionary<string, PersistentData> persistentData)
        {
            //nop
        }

        /// <summary>
        /// 指定した2つのバイト配列の内容が等しいかどうかを判定
        /// </summary>
        /// <param name="x">比較する一方のバイト配列</param>
        /// <param name="y">比較するもう一方のバイト配列</param>
        /// <returns>2つのバイト配列の内容が等しい場合はtrue</returns>
        public virtual bool ByteArrayEquals(byte[] x, byte[] y)
        {
            // Null arrays are not handled and throw; both arguments must be non-null.
            if(x.Length != y.Length)
            {
                return false;
            }

            for(int i = 0; i < x.Length; ++i)
            {
                if (x[i] != y[i])
                {
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region PropertyChangedEventHandler member

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first so that a subscriber removed on another
            // thread between the check and the call cannot cause a null call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region IDispose member

        public virtual void Dispose()
        {
            //nop
        }

        #endregion
    }
}
