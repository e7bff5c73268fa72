/*
 * Pairs a set number with its name in a data contract filled by the constructor.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Common.DataTypes.Download
{
    [DataContract]
    public class SetInfoArgs
    {
        [DataMember]
        public string SetName { get; private set; }

        [DataMember]
        public int SetNumber { get; private set; }

        /// <summary>
        /// Takes the number before the name.
        /// </summary>
        public SetInfoArgs(int setNumber, string setName)
        {
            SetName = setName;
            SetNumber = setNumber;
        }
    }
}
