/*
 * Two types carry UI function access data for a device description item. UiFunctionAccess is built
 * only through CreateInstance. It copies label, enabled, hidden and descriptor from a function
 * item. It forwards type, validity, help, label, symbol name and id to the wrapped base item, so
 * writes to those change that item. UiFunctionAccessItem is a lighter record holding just a symbol
 * name, a function id and masks. Both match a key by symbol name.
 */
using System;
using Welbetor.Dds.Hart;

namespace Fdt.Dtm.Infrastructure.DataTypes
{
    [Serializable]
    public class UiFunctionAccess : IUiFunctionAccess
    {
        /// <summary>
        /// The function item is read once at creation; later changes to it do not show here. The
        /// masks value is stored as given.
        /// </summary>
        public static IUiFunctionAccess CreateInstance(IItemBaseInformation item, int functionId, Functions.FunctionItem functionItem, uint masks)
        {
            var ret = new UiFunctionAccess();
            ret.baseItem = item;
            ret.FunctionId = functionId;
            ret.Label = functionItem.Label;
            ret.Enabled = functionItem.Enabled;
            ret.Hidden = functionItem.Hidden;
            ret.Descriptor = functionItem.Descriptor;
            ret.Masks = masks;
            return ret;
        }

        /// <summary>
        /// The forwarding properties dereference this directly; CreateInstance is the only shown
        /// code that sets it.
        /// </summary>
        private IItemBaseInformation baseItem;


        public int FunctionId { get; set; }

        /// <summary>
        /// Copied from the function item and separate from the lowercase label, which reads and
        /// writes the base item.
        /// </summary>
        public string Label { get; set; }

        public bool Enabled { get; set; }

        public bool Hidden { get; set; }

        public string Descriptor { get; set; }

        // For diff operation
        public uint Masks { get; set; }

        /// <summary>
        /// Compares the key with the base item's symbol name using ordinal equality; null, empty or
        /// non-string keys return false.
        /// </summary>
        public bool IsEquals(object key)
        {
            string tmpSymName = key as string;
            if (string.IsNullOrEmpty(tmpSymName))
            {
                return false;
            }

            return ((sym_name == tmpSymName));
        }





        /// <summary>
        /// Private, so instances can only be created through CreateInstance.
        /// </summary>
        private UiFunctionAccess() : base()
        {
        }

        public ItemType type
        {
            get
            {
                return baseItem.type;
            }
        }

        public uint validity
        {
            get
            {
                return baseItem.validity;
            }
            set
            {
                baseItem.validity = value;
            }
        }

        public string help
        {
            get
            {
                return baseItem.help;
            }
            set
            {
                baseItem.help = value;
            }
        }

        public string label
        {
            get
            {
                return baseItem.label;
            }
            set
            {
                baseItem.label = value;
            }
        }

        /// <summary>
        /// This item uniquely identifies an entry in a device description
        /// </summary>
        public string sym_name
        {
            get
            {
                return baseItem.sym_name;
            }
            set
            {
                baseItem.sym_name = value;
            }
        }

        /// <summary>
        /// This number serves as a unique ID for an entry in a device description
        /// </summary>
        public uint id
        {
            get
            {
                return baseItem.id;
            }
            set
            {
                baseItem.id = value;
            }
        }


        #region IItemCustomInformation Members
        /// <summary>
        /// A constant tag that lets code holding an IItemCustomInformation tell this kind of item
        /// apart.
        /// </summary>
        public CustomItemType Type
        {
            get
            {
                return (CustomItemType.UiFunctionAccess);
            }
        }
        #endregion

    }

    public class UiFunctionAccessItem : IItemCustomInformation
    {
        #region IItemCustomInformation Members

        public CustomItemType Type
        {
            get { return CustomItemType.UiFunctionAccess; }
        }

        public string sym_name { get; set; }

        public int functionId { get; set; }

        // For diff operation
        public uint Masks { get; set; }

        /// <summary>
        /// Uses the same matching rule as UiFunctionAccess, but against the locally stored
        /// sym_name.
        /// </summary>
        public bool IsEquals(object key)
        {
            string tmpSymName = key as string;
            if (string.IsNullOrEmpty(tmpSymName))
            {
                return false;
            }

            return ((sym_name == tmpSymName));
        }
        #endregion
    }
}
