/*
 * Immutable pair of an integer id and a display name, serialized as a data contract. NameInfo
 * values make up the Names list of CategoryTypeInfo.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.FluidTypeSetup
{
    [DataContract]
    public class NameInfo
    {
        [DataMember]
        private int id;
        [DataMember]
        private string name;

        /// <summary>
        /// Stores both values as given, with no check for duplicate ids or a null name.
        /// </summary>
        public NameInfo(int id, string name)
        {
            this.id = id;
            this.name = name;
        }

        #region Properties

        public int ID
        {
            get { return id; }
        }

        public string Name
        {
            get { return name; }
        }

        #endregion
    }
}
