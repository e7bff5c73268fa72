/*
 * Message types for reading EDDL item information in three ways, plus an empty pair for refreshing
 * unit relations. The single read sends one item id or symbol name for a function id and returns
 * one IItemBaseInformation. The event variant sends an array of item ids and gets an empty
 * response, and its event message carries one item with an IsCompleted flag. The offline variant
 * sends arrays of function ids and item ids and returns two item arrays. Item members are typed by
 * interface, so each class that holds one lists its concrete types with KnownType.
 */
using Fdt.Dtm;
using Welbetor.Dds.Hart;
using System.Runtime.Serialization;

namespace DeviceDtm.Dtm.Messages
{
    #region ReadEddlItemInformation
    [DataContract]
    public class ReadEddlItemInformationRequestMessage : DtmRequestMessage
    {

        /// <summary>
        /// _symName is an empty string when the caller gives only an item id.
        /// </summary>
        public ReadEddlItemInformationRequestMessage(int functionId, uint _itemId, string _symName = "")
        {
            FunctionId = functionId;
            ItemId = _itemId;
            SymName = _symName;
        }

        [DataMember]
        public int FunctionId { get; private set; }

        [DataMember]
        public uint ItemId { get; private set; }

        [DataMember]
        public string SymName { get; private set; }
    }

    /// <summary>
    /// Under DataContractSerializer only the listed types can appear behind BaseItem, so a new
    /// IItemBaseInformation implementation needs its own KnownType entry here.
    /// </summary>
    [KnownType(typeof(Menu))]
    [KnownType(typeof(Variable))]
    [KnownType(typeof(Method))]
    [KnownType(typeof(EditDisplay))]
    [KnownType(typeof(Unknown))]
    [KnownType(typeof(EddlMenu))]
    [KnownType(typeof(EddlVariable))]
    [KnownType(typeof(EddlMethod))]
    [DataContract]
    public class ReadEddlItemInformationResponseMessage : DtmResponseMessage
    {

        public ReadEddlItemInformationResponseMessage(IItemBaseInformation _baseItem)
        {
            BaseItem = _baseItem;
        }
        
        [DataMember] 
        public IItemBaseInformation BaseItem { get; private set; }
    }
    #endregion
    #region ReadEddlItemInformationEvent
    [DataContract]
    public class ReadEddlItemInformationEventRequestMessage : DtmRequestMessage
    {

        public ReadEddlItemInformationEventRequestMessage(int functionId, uint[] _itemIds)
        {
            FunctionId = functionId;
            ItemIds = _itemIds;
        }

        [DataMember]
        public int FunctionId { get; private set; }

        [DataMember]
        public uint[] ItemIds { get; private set; }
    }

    /// <summary>
    /// Has no members beyond those of DtmResponseMessage.
    /// </summary>
    [DataContract]
    public class ReadEddlItemInformationEventResponseMessage : DtmResponseMessage
    {
        public ReadEddlItemInformationEventResponseMessage()
        {
        }
    }

    [KnownType(typeof(Menu))]
    [KnownType(typeof(Variable))]
    [KnownType(typeof(Method))]
    [KnownType(typeof(EditDisplay))]
    [KnownType(typeof(Unknown))]
    [KnownType(typeof(EddlMenu))]
    [KnownType(typeof(EddlVariable))]
    [KnownType(typeof(EddlMethod))]
    [DataContract]
    public class ReadEddlItemInformationEventMessage : DtmEventMessage
    {
        /// <summary>
        /// Each event holds a single BaseItem and the IsCompleted flag exactly as passed in.
        /// </summary>
        public ReadEddlItemInformationEventMessage(IItemBaseInformation _baseItem, bool _isCompleted)
        {
            BaseItem = _baseItem;
            IsCompleted = _isCompleted;
        }

        [DataMember]
        public IItemBaseInformation BaseItem { get; private set; }

        [DataMember]
        public bool IsCompleted { get; private set; }
    }
    #endregion
    #region ReadEddlItemInformationOffline
    [DataContract]
    public class ReadEddlItemInformationOfflineRequestMessage : DtmRequestMessage
    {

        /// <summary>
        /// Both arrays are stored as given, and their lengths are not compared with each other.
        /// </summary>
        public ReadEddlItemInformationOfflineRequestMessage(int[] functionId, uint[] _itemId)
        {
            FunctionId = functionId;
            ItemId = _itemId;
        }

        [DataMember]
        public int[] FunctionId { get; private set; }

        [DataMember]
        public uint[] ItemId { get; private set; }
    }

    /// <summary>
    /// Adds the two Welbetor.DragonX.Hart types to the list the other responses use, so the offline
    /// arrays can also hold DragonX variables and menus.
    /// </summary>
    [KnownType(typeof(Welbetor.DragonX.Hart.Variable))]
    [KnownType(typeof(Welbetor.DragonX.Hart.Menu))]
    [KnownType(typeof(Variable))]
    [KnownType(typeof(Menu))]
    [KnownType(typeof(Method))]
    [KnownType(typeof(EditDisplay))]
    [KnownType(typeof(Unknown))]
    [KnownType(typeof(EddlMenu))]
    [KnownType(typeof(EddlVariable))]
    [KnownType(typeof(EddlMethod))]
    [DataContract]
    public class ReadEddlItemInformationOfflineResponseMessage : DtmResponseMessage
    {
        /// <summary>
        /// Each array is serialized element by element, and every element is resolved against the
        /// known-type list above.
        /// </summary>
        public ReadEddlItemInformationOfflineResponseMessage(IItemBaseInformation[] _baseItem1, IItemBaseInformation[] _baseItem2)
        {
            BaseItem1 = _baseItem1;
            BaseItem2 = _baseItem2;
        }

        [DataMember]
        public IItemBaseInformation[] BaseItem1 { get; private set; }

        [DataMember]
        public IItemBaseInformation[] BaseItem2 { get; private set; }
    }
    #endregion
    #region RefreshUnitRelation
    [KnownType(typeof(Menu))]
    [KnownType(typeof(Variable))]
    [KnownType(typeof(Method))]
    [KnownType(typeof(EditDisplay))]
    [KnownType(typeof(Unknown))]
    [KnownType(typeof(EddlMenu))]
    [KnownType(typeof(EddlVariable))]
    [KnownType(typeof(EddlMethod))]
    [DataContract]
    public class RefreshUnitRelationRequestMessage : DtmRequestMessage
    {
        /// <summary>
        /// The request and response of this pair have no members of their own.
        /// </summary>
        public RefreshUnitRelationRequestMessage()
        {
        }
    }

    [KnownType(typeof(Menu))]
    [KnownType(typeof(Variable))]
    [KnownType(typeof(Method))]
    [KnownType(typeof(EditDisplay))]
    [KnownType(typeof(Unknown))]
    [KnownType(typeof(EddlMenu))]
    [KnownType(typeof(EddlVariable))]
    [KnownType(typeof(EddlMethod))]
    [DataContract]
    public class RefreshUnitRelationResponseMessage : DtmResponseMessage
    {
        public RefreshUnitRelationResponseMessage()
        {
        }
    }
    #endregion

}
