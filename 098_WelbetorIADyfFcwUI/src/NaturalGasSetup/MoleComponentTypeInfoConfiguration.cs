/*
 * Wraps the list of MoleComponentTypeInfo entries as a serializable root, with KnownType naming
 * the element type so the serializer can resolve the list's items.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;


namespace Welbetor.IA.Dyf.Fcw.UI.NaturalGasSetup
{
    /// <summary>
    /// Holds the collection of mole component type infos.
    /// </summary>
    [Obfuscation(ApplyToMembers = false, Feature = "renaming")]
    [DataContract()]
    [KnownType(typeof(MoleComponentTypeInfo))]
    public class MoleComponentTypeInfoConfiguration
    {
        [DataMember]
        private List<MoleComponentTypeInfo> moleComponentTypeInfos;

        /// <summary>
        /// MoleComponentTypeInfos accessor.
        /// </summary>
        public IEnumerable<MoleComponentTypeInfo> MoleComponentTypeInfos
        {
            get
            {
                return this.moleComponentTypeInfos;
            }

        }
        /// <summary>
        /// Keeps the caller's list reference without copying; a null list makes
        /// MoleComponentTypeInfos return null.
        /// </summary>
        public MoleComponentTypeInfoConfiguration(List<MoleComponentTypeInfo> moleComponentTypeInfos)
        {
            this.moleComponentTypeInfos = moleComponentTypeInfos;
        }
    }
}
