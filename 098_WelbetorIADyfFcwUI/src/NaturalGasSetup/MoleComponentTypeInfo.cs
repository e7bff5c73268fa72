/*
 * Holds one calculation method's id, name and list of mole component items as a data contract. The
 * private fields carry the DataMember marks, so a DataContractSerializer reads and writes them
 * directly, while other code can only read them through the getters.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;


namespace Welbetor.IA.Dyf.Fcw.UI.NaturalGasSetup
{
    /// <summary>
    /// Describes a calculation method and its mole component items.
    /// </summary>
    [Obfuscation(ApplyToMembers = false, Feature = "renaming")]
    [DataContract()]
    [KnownType(typeof(MoleItemInfo))]
    public class MoleComponentTypeInfo
    {
        //Member path: 'MethodId'
        [DataMember]
        private int methodId;
        //Member path: 'MethodName'
        [DataMember]
        private string methodName;
        //Member path: 'MoleItemInfos'
        [DataMember]
        private List<MoleItemInfo> moleItemInfos;
        /// <summary>
        ///  MethodId accessor
        /// </summary>
        public int MethodId
        {
            get { return methodId; }
        }
        public string MethodName
        {
            get { return methodName; }
        }
        public IEnumerable<MoleItemInfo> MoleItemInfos
        {
            get { return moleItemInfos; }
        }
        /// <summary>
        /// The list is stored as given, not copied, so later changes by the caller show through
        /// MoleItemInfos; a null list is stored and returned as null.
        /// </summary>
        public MoleComponentTypeInfo(int methodId, string methodName, List<MoleItemInfo> moleItemInfos)
        {
            this.methodId = methodId;
            this.methodName = methodName;
            this.moleItemInfos = moleItemInfos;

        }
    }
}
