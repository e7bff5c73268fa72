/*
 * Turns one device item into a bindable view model. When Create is called, it copies the item's
 * label, help, id, symbolic name, type and validity into properties and keeps the main frame and
 * view passed to it. BaseItem must be set first, by CreateInstance or an initializer, because
 * Create throws without it. The load, transfer and persistence members are overridable defaults
 * that report success or do nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;

namespace Welbetor.Dtm.QualeNor.Common
{
    /// <summary>
    /// Adds to IEddlBaseItem the item, parent, view and main frame a view model is tied to; in
    /// EddlViewModelBase, Create is what sets the view and main frame.
    /// </summary>
    public interface IEddlViewModelBase : IEddlBaseItem
    {
        IItemBaseInformation BaseItem { get; }
        IEddlViewModelBase Parent { get; }
        ContentControl View { get; }
        IWpfEddlCommunicateFunction MainFrame { get; }

        void Create(ref IWpfEddlCommunicateFunction _mainFrame, ref ContentControl _view);
    }

    public class EddlViewModelBase : IEddlViewModelBase, INotifyPropertyChanged
    {
        protected string label = "";
        protected string help = "";
        protected uint id = 0;
        protected string symName = "";
        protected ItemType type;

        protected Validations validity;

        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            // Only BaseItem is set here; the copied fields keep their defaults until Create runs.
            return new EddlViewModelBase { BaseItem = _item };
        }

        public IItemBaseInformation BaseItem { get; set; }

        /// <summary>
        /// Never assigned in this class, so it stays null unless a subclass sets it.
        /// </summary>
        public IEddlViewModelBase Parent { get; protected set; }

        public System.Windows.Controls.ContentControl View { get; protected set; }

        public IWpfEddlCommunicateFunction MainFrame { get; protected set; }

        #region IEddlBaseItem Members

        public string Label
        {
            get
            {
                return this.label;
            }

            set
            {
                this.label = value;
            }
        }

        public string Help
        {
            get
            {
                return this.help;
            }

            set
            {
                this.help = value;
            }
        }

        public uint Id
        {
            get
            {
                return this.id;
            }

            set
            {
                this.id = value;
            }
        }

        public string SymName
        {
            get
            {
                return this.symName;
            }

            set
            {
                this.symName = value;
            }
        }

        public ItemType Type
        {
            get
            {
                return this.type;
            }

            set
            {
                this.type = value;
            }
        }

        /// <summary>
        /// The only property here that notifies, so a view can follow validity changes made after
        /// Create.
        /// </summary>
        public Validations Validity
        {
            get
            {
                return this.validity;
            }

            set
            {
                this.validity = value;
                OnPropertyChanged("Validity");
            }
        }

        #endregion

        #region IEddlBaseItem Methods

        /// <summary>
        /// Overwrites every copied field from BaseItem, so calling it again resyncs the view model
        /// with the item. MainFrame and View take the arguments as they are passed.
        /// </summary>
        public virtual void Create(ref IWpfEddlCommunicateFunction _mainFrame, ref ContentControl _view)
        {
            if (this.BaseItem == null)
            {
                throw new ArgumentNullException("BaseItem");
            }

            this.Label = BaseItem.label;
            this.Help = BaseItem.help;
            this.Id = BaseItem.id;
            this.SymName = BaseItem.sym_name;
            this.Type = BaseItem.type;
            // Any nonzero validity counts as valid; for example, 0 gives Invalid and 1 gives
            // Valid.
            this.Validity = (BaseItem.validity == 0) ? Validations.Invalid : Validations.Valid;
            
            this.MainFrame = _mainFrame;
            this.View = _view;
        }

        /// <summary>
        /// Load, Download, Upload and Refresh report success without doing anything unless
        /// overridden.
        /// </summary>
        public virtual bool Load()
        {
            return true;
        }

        public virtual bool Download()
        {
            return true;
        }

        public virtual bool Upload(bool all_parameter = true)
        {
            return true;
        }

        public virtual bool Refresh()
        {
            return true;
        }

        /// <summary>
        /// Each read returns a new empty dictionary, so there is nothing to download by default,
        /// and changes made to the returned dictionary are not kept.
        /// </summary>
        public virtual Dictionary<string, byte[]> DownloadItem
        {
            get { return new Dictionary<string, byte[]>(); }
        }

        public virtual void ResetValues()
        {
        }

        /// <summary>
        /// Both persistence hooks leave the dictionary as it is.
        /// </summary>
        public virtual void LoadPersistentData(System.Collections.Generic.Dictionary<string, PersistentData> persistentData)
        {
        }

        public virtual void SavePersistentData(System.Collections.Generic.Dictionary<string, PersistentData> persistentData)
        {
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
