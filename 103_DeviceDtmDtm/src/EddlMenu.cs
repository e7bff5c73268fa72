/*
 * Holds a data-contract copy of a menu item. The copying constructor reads an IMenu, copies its
 * base fields, builds a new MENU_ITEM for each entry and builds a new MASKS holding attr_avail.
 * The parameterless constructor leaves every member at its default.
 */
using System.Linq;
using System.Runtime.Serialization;
using Welbetor.Dds.Hart;

namespace DeviceDtm.Dtm
{
    [KnownType(typeof(MENU_ITEM))]
    [DataContract]
    public class EddlMenu : IMenu
    {
        public EddlMenu() { }
        /// <summary>
        /// baseItem must be an IMenu whose items and masks are set, because both are read without a
        /// null check.
        /// </summary>
        public EddlMenu(ref IItemBaseInformation baseItem)
        {
            IMenu iMenu = baseItem as IMenu;

            this.help = iMenu.help;
            this.id = iMenu.id;
            this.label = iMenu.label;
            this.sym_name = iMenu.sym_name;
            this.type = iMenu.type;
            this.validity = iMenu.validity;

            // The new array has the source's length. For example, three source entries give three
            // new MENU_ITEM objects, so changing this copy's entries leaves the source's entries
            // as they were.
            this.items = new MENU_ITEM[iMenu.items.Count()];
            for (int i = 0; i < iMenu.items.Count(); i++)
            {
                MENU_ITEM tmp = new MENU_ITEM();
                tmp.id = iMenu.items[i].id;
                tmp.qual = iMenu.items[i].qual;
                tmp.subindex = iMenu.items[i].subindex;
                tmp.type = iMenu.items[i].type;
                tmp.user_string = iMenu.items[i].user_string;

                this.items[i] = tmp;
            }

            this.masks = new MASKS();

            this.masks.attr_avail = iMenu.masks.attr_avail;

            this.style = new MenuStyle();
            this.style = iMenu.style;
            this.style_string = iMenu.style_string;
        }

        #region IMenu メンバ
        [DataMember]
        public string help { get; set; }

        [DataMember]
        public uint id { get; set; }

        [DataMember]
        public string label { get; set; }

        [DataMember]
        public string sym_name { get; set; }

        [DataMember]
        public ItemType type { get; set; }

        [DataMember]
        public uint validity { get; set; }

        [DataMember]
        public MENU_ITEM[] items { get; set; }

        [DataMember]
        public MASKS masks { get; set; }

        [DataMember]
        public MenuStyle style { get; set; }

        [DataMember]
        public string style_string { get; set; }

        #endregion
    }
}
