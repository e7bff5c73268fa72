using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using YDDSHLib;

namespace Welbetor.Dds.Hart
{
    /// <summary>
    /// This class represents a unit which is the item type "unit".
    /// A UNIT conbtains a relationship between a variable and units of measure. 
    /// A UNIT can be sent to a host for the purpose of informing it how a particular variable should be displayed
    /// </summary>
    [Serializable]
    public partial class Unit : IItemBaseInformation, IUnit, IDisposable
    {
        private uint _id;
        private string _symName;
        private string _label;
        private string _help;
        private uint _validity;
        private uint _var;
        /// <summary>
        /// This stays null unless it is assigned, so callers should check for null before they
        /// iterate over it.
        /// </summary>
        private uint[] _varUnits;

        /// <summary>
        /// The constructor is hidden from being created explicitly.
        /// The constructor is private because static method is required for conversion of pointers to system readable data.
        /// </summary>
        /// <remarks></remarks>
        private Unit()
        {
        }

        /// <summary>
        /// This method converts a flat data structure of type YDDSH_UNIT.
        /// The method is for internal use only and is not meant to be exposed externally.
        /// </summary>
        /// <param name="pFlat">The pointer to the flat data structure.</param>
        /// <remarks>
        /// This method is unsafe since member functions have to deference the pointer of YDDSH_UNIT.
        /// </remarks>
        public static unsafe Unit CreateUnit(__MIDL___MIDL_itf_yddsH_0001_0064_0050* pFlat)
        {
            // Construct a DDsUnit instance.
            Unit uni = new Unit();
            // Set the flat data to the created instance.
            uni.SetFlat(pFlat);
            // SetFlat for Unit is not in this part of the class; the result holds converted values
            // and not the pointer.
            return uni;
        }

        /// <summary>
        /// Private method to set simple items. Arries need to be handled in a separate method.
        /// Simple items are those that just need to be converted into usable data structures.
        /// </summary>
        private void SetSimpleItems()
        {
        }

        /// <summary>
        /// Private method to set array items. Array elements need to be allocated and copied into usable data structures.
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
        /// when the item is displayed free of any associated units, such as in a Menu.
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
                // This returns UNIT, so code that sorts items by type keeps a Unit apart from the
                // variables.
                return ItemType.UNIT;
            }
        }

        /// <summary>
        /// Gets or sets the reference to a variable for which this unit should be applied. 
        /// </summary>
        public virtual uint var
        {
            // This holds an item id that refers to a variable, not the variable itself.
            get
            {
                return this._var;
            }
            set
            {
                this._var = value;
            }
        }

        /// <summary>
        /// Gets or sets an array of reference to variables for which this unit should be applied. 
        /// </summary>
        public virtual uint[] var_units
        {
            get
            {
                return this._varUnits;
            }
            set
            {
                this._varUnits = value;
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
        /// Disposes this DD unit.
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) does nothing here yet; SuppressFinalize only matters once a subclass
            // adds a finalizer.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
