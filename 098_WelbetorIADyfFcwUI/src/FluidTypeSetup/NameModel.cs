using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.UI.FluidTypeSetup
{
    /// <summary>
    ///     This class holds the name and ID of an object.
    ///     This is used primarily in binding values with combo boxes.
    /// </summary>
    [DataContract]
    public class NameModel
    {
        /// <summary>
        ///     Gets or sets the unique identifier of item.
        /// </summary>
        /// <value>
        ///     The unique identifier.
        /// </value>
        [DataMember]
        public int ID { get; set; }

        /// <summary>
        ///     Gets or sets the name of the source.
        /// </summary>
        /// <value>
        ///     The name of the source.
        /// </value>
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        ///     Return name of the item.
        /// </summary>
        public override string ToString()
        {
            // The combo box shows this text, so a null Name shows as an empty item.
            return Name;
        }
    }
}
