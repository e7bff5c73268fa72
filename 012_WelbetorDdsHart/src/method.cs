using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using YDDSHLib;

namespace Welbetor.Dds.Hart
{
    /// <summary>
    /// This class represents a method which is the item type "method".
    /// A METHOD  describes an algorithm that is accessible over the network in a standard way. 
    /// The typical use for a method will be to allow an interface device to calibrate, 
    /// monitor, or test a field device.
    /// </summary>
    [Serializable]
    public class Method : IItemBaseInformation, IMethod, IDisposable
    {
        private uint _id;
        private string _symName;
        private string _label;
        private string _help;
        private uint _validity;
        private MASKS _masks;

        private uint _classAttr;
        private uint _scope;

        /// <summary>
        /// The empty constructor is hidden from being created explicitly.
        /// The constructor is private because static method is required for conversion of pointers to system readable data.
        /// </summary>
        /// <remarks></remarks>
        private Method()
        {
        }

        /// <summary>
        /// This method converts a flat data structure of type YDDSH_METHOD.
        /// The method is for internal use only and is not meant to be exposed externally.
        /// </summary>
        /// <param name="pFlat">The pointer to the flat data structure.</param>
        /// <remarks>
        /// This method is unsafe since member functions have to deference the pointer of YDDSH_METHOD.
        /// </remarks>
        public static unsafe Method CreateMethod(__MIDL___MIDL_itf_yddsH_0001_0064_0046* pFlat)
        {
            // Construct a method instance.
            Method me = new Method();
            // Set the flat data to the created instance.
            me.SetFlat(pFlat);
            // The returned method holds converted values only, and the caller still owns the
            // memory behind pFlat.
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
        /// This method converts a flat data structure of type YDDSH_METHOD.
        /// The method is for internal use only and is not meant to be exposed externally.
        /// </summary>
        /// <param name="pFlat">The pointer to the flat data structure.</param>
        /// <remarks>
        /// This method is unsafe since member functions have to deference the pointer of YDDSH_METHOD.
        /// </remarks>
        public unsafe void SetFlat(__MIDL___MIDL_itf_yddsH_0001_0064_0046* pFlat)
        {
            // A null pointer is ignored, so the instance keeps its default values: null strings,
            // zero numbers and null masks.
            if (pFlat != null)
            {
                // id
                this.id = (uint)*(int*)pFlat;
                // sym_name
                this.sym_name = Utility.ConvertCharToSystemString(*(int*)((byte*)pFlat + 4), *(ushort*)((byte*)pFlat + 8));
                // label
                this.label = Utility.ConvertCharToSystemString(*(int*)((byte*)pFlat + 72), *(ushort*)((byte*)pFlat + 76));
                // help
                this.help = Utility.ConvertCharToSystemString(*(int*)((byte*)pFlat + 52), *(ushort*)((byte*)pFlat + 56));
                // validity
                this.validity = (uint)*(int*)((byte*)pFlat + 92);
                // masks
                this.masks = new MASKS();
                // The bits are read as uint with no sign change, while id and validity are read as
                // int and then cast to uint.
                this.masks.attr_avail = *(uint*)((byte*)pFlat + 32);
                // class attr
                this.class_attr = *(uint*)((byte*)pFlat + 40);
                // scope
                this.scope = *(uint*)((byte*)pFlat + 96);
            }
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
                // The type is always METHOD and cannot be set.
                return ItemType.METHOD;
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
        /// Gets or sets class attributes infromation for this method.
        /// </summary>
        public virtual uint class_attr
        {
            get
            {
                return this._classAttr;
            }
            set
            {
                this._classAttr = value;
            }
        }

        /// <summary>
        /// Gets or sets scope of this method.
        /// </summary>
        public virtual uint scope
        {
            get
            {
                return this._scope;
            }
            set
            {
                this._scope = value;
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
        /// Disposes this method.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
