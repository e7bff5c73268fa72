using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using YDDSHLib;

namespace Welbetor.Dds.Hart
{
    /// <summary>
    /// This class represents a menu which is the item type "Menu".
    /// A MENU containts a list of Menu Items. 
    /// A Menu Item is either an item or a reference to a sub-menu. 
    /// Menu items do not need to be unique except in the context that a menu 
    /// cannot be referenced recursively. The type of menu display is defined by the style of the menu. 
    /// The Menu Item can have item specific qualifiers. 
    /// </summary>
    [Serializable]
    public partial class Menu : IItemBaseInformation, IMenu, IDisposable
    {
        // private parameters.
        private uint _id;
        /// <summary>
        /// Every field starts at its default value (null or zero) and stays that way when the flat
        /// pointer is null, so callers must allow for null strings and a null item array.
        /// </summary>
        private string _symName;
        private string _label;
        private string _help;
        private uint _validity;
        /// <summary>
        /// MASKS is a class here: a menu built without flat data returns null from masks, and
        /// callers must check it before reading attr_avail.
        /// </summary>
        private MASKS _masks;
        private MenuStyle _style;
        private string _styleString;
        /// <summary>
        /// Menu items may repeat, but one menu must not reach itself through its sub-menus, so
        /// recursive walks over items can expect to end.
        /// </summary>
        private MENU_ITEM[] _items;

        /// <summary>
        /// The constructor is hidden from being created explicitly.
        /// The constructor is private because static method is required for conversion of pointers to system readable data.
        /// </summary>
        /// <remarks></remarks>
        private Menu()
        {
        }

        /// <summary>
        /// This method converts a flat data structure of type YDDSH_MENU.
        /// The method is for internal use only and is not meant to be exposed externally.
        /// </summary>
        /// <param name="pFlat">The pointer to the flat data structure.</param>
        /// <remarks>
        /// This method is unsafe since member functions have to deference the pointer of YDDSH_MENU.
        /// </remarks>
        public static unsafe Menu CreateMenu(__MIDL___MIDL_itf_yddsH_0001_0064_0018* pFlat)
        {
            // Construct a menu instance.
            Menu me = new Menu();
            // Set the flat data to the created instance.
            me.SetFlat(pFlat);
            // SetFlat is not declared in this part of the class, so it must come from another
            // part; the returned menu holds converted copies and keeps no reference to pFlat.
            return me;
        }

        /// <summary>
        /// Private method to set simple items. Arries need to be handled in a separate method.
        /// Simple items are those that just need to be converted into usable data structures.
        /// </summary>
        private void SetSimpleItems()
        {
        }

        /// <summary>
        /// Private method to set array items. Array elements need to be allocated and converted into usable data structures.
        /// </summary>
        private void SetArrayItems()
        {
        }

        /// <summary>
        /// Gets or sets the item identification number.
        /// </summary>
        public virtual uint id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        /// <summary>
        /// Gets or sets the variable name assigned to the item within the Device Description. 
        /// </summary>
        public virtual string sym_name
        {
            get
            {
                return this._symName;
            }
            set
            {
                this._symName = value;
            }
        }

        /// <summary>
        /// Gets or sets the label is a short string of characters that will be displayed 
        /// when the item is displayed free of any associated units, such as in a Menu
        /// </summary>
        public virtual string label
        {
            get
            {
                return this._label;
            }
            set
            {
                this._label = value;
            }
        }

        /// <summary>
        /// Gets or sets the help string is a character string element for storing help information 
        /// that can be displayed by a host for the purpose of providing additional information on a 
        /// device variable or other Device Description procedure. 
        /// </summary>
        public virtual string help
        {
            get
            {
                return this._help;
            }
            set
            {
                this._help = value;
            }
        }

        /// <summary>
        /// Gets or sets the validity information.
        /// </summary>
        public virtual uint validity
        {
            get
            {
                return this._validity;
            }
            set
            {
                this._validity = value;
            }
        }

        /// <summary>
        /// Gets the type property defined with ItemType.
        /// </summary>
        public virtual ItemType type
        {
            get
            {
                // The type is fixed to MENU whatever the flat data holds; there is no setter, so
                // it cannot be changed later.
                return ItemType.MENU;
            }
        }

        /// <summary>
        /// Gets or sets availability masks.
        /// </summary>
        public virtual MASKS masks
        {
            get
            {
                return this._masks;
            }
            set
            {
                this._masks = value;
            }
        }

        /// <summary>
        /// Gets or sets the display style of this menu.
        /// </summary>
        public virtual MenuStyle style
        {
            get
            {
                // The DIALOG value is zero, so a menu whose style was never set reports DIALOG
                // rather than UNDEFINED.
                return this._style;
            }
            set
            {
                this._style = value;
            }
        }

        /// <summary>
        ///  Gets or sets the display style of this menu in character string. 
        /// </summary>
        public virtual string style_string
        {
            get
            {
                return this._styleString;
            }
            set
            {
                this._styleString = value;
            }
        }

        /// <summary>
        /// Gets or sets an array of menu items to be displayed in this menu.
        /// </summary>
        public virtual MENU_ITEM[] items
        {
            get
            {
                return this._items;
            }
            set
            {
                this._items = value;
            }
        }

        /// <summary>
        /// The dispose method.
        /// </summary>
        /// <param name="isDisposing">True if called from Dispose().</param>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool isDisposing)
        {
        }

        /// <summary>
        /// Disposes this DD menu.
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) does nothing yet, but the call keeps the standard pattern so that a
            // subclass which overrides it still runs on Dispose.
            Dispose(true);
            // This only has an effect if a subclass adds a finalizer, because none is declared
            // here.
            GC.SuppressFinalize(this);
        }
    }
}
