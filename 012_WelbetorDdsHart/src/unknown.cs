using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using YDDSHLib;

namespace Welbetor.Dds.Hart
{
    /// <summary>
    /// This class represents an item that has an unknown type.
    /// </summary>
    [Serializable]
    public class Unknown : IItemBaseInformation, IDisposable
    {
        private uint _id;
        private string _symName;
        private string _label;
        private string _help;
        private uint _validity;

        /// <summary>
        /// Creates a new instance of an unknown item.
        /// </summary>
        /// <remarks></remarks>
        public static Unknown CreateUnknown()
        {
            // Unknown has no flat conversion, so every field stays at its default until a caller
            // sets it.
            return new Unknown();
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
                // MAX lies past the last real item type, so an unknown item never matches any
                // defined type.
                return ItemType.MAX;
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
        /// Disposes this unknown item.
        /// </summary>
        public void Dispose()
        {
            // The empty Dispose(true) is kept so that subclasses can release resources through the
            // usual pattern.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
