/*
 * Holds a data-contract copy of a method item. Its constructor reads an IMethod from the base item
 * and copies the base fields plus class_attr, masks and scope.
 */
using System.Runtime.Serialization;
using Welbetor.Dds.Hart;

namespace DeviceDtm.Dtm
{
    [DataContract]
    public class EddlMethod : IMethod
    {
        /// <summary>
        /// baseItem must be an IMethod. Unlike EddlMenu and EddlVariable, this class declares no
        /// parameterless constructor, so code can only create it from a source item.
        /// </summary>
        public EddlMethod(ref IItemBaseInformation baseItem)
        {
            IMethod method = baseItem as IMethod;

            this.help = method.help;
            this.id = method.id;
            this.label = method.label;
            this.sym_name = method.sym_name;
            this.type = method.type;
            this.validity = method.validity;

            this.class_attr = method.class_attr;
            this.masks = new MASKS();
            this.masks = method.masks;
            this.scope = method.scope;
        }

        #region IMethod メンバ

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
        public uint class_attr { get; set; }

        [DataMember]
        public MASKS masks { get; set; }

        [DataMember]
        public uint scope { get; set; }
        #endregion
    }
}
