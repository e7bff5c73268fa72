/*
 * Data-contract record for one keyword result: the item path from the root, its label, value,
 * message, system name and the item itself.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.Dds.Hart;

namespace Fdt.Dtm.Infrastructure
{
    [DataContract]
    public class KeyWordResultItem
    {
        /// <summary>
        /// Xpath to root
        /// </summary>
        [DataMember]
        public List<IItemBaseInformation> MenuPath { get; set; }
        [DataMember]
        public string Label { get; set; }
        [DataMember]
        public string Value { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string SysName { get; set; }

        /// <summary>
        /// The concrete type behind this interface must be known to the data-contract serializer.
        /// </summary>
        [DataMember]
        public IItemBaseInformation BaseItem { get; set; }
    }

}
