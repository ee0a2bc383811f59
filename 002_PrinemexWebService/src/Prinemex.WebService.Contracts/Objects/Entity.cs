/*
 * Data-contract enum of the entity kinds the service contracts refer to, from documents and
 * folders through rights, search, menu and job entities.
 */
using System.Runtime.Serialization;

namespace Prinemex.WebService.Objects
{
  [DataContract]
  public enum Entity
  {
    /// <summary>
    /// DocumentAndMap is 0, so an unset Entity field or default(Entity) means DocumentAndMap, not
    /// Undefined.
    /// </summary>
    [EnumMember]
    DocumentAndMap = 0,
    [EnumMember]
    Document = 1,
    [EnumMember]
    Folder = 2,
    [EnumMember]
    Attribute = 3,
    [EnumMember]
    HistoryEntry = 4,
    [EnumMember]
    ChoiceListItem = 5,
    [EnumMember]
    ChoiceList = 6,
    [EnumMember]
    TabPage = 7,
    [EnumMember]
    ObjectTypeAttribute = 8,
    [EnumMember]
    AttributeViewInfo = 9,
    [EnumMember]
    ObjectType = 10,
    [EnumMember]
    Fulltext = 11,
    [EnumMember]
    Settings = 12,
    [EnumMember]
    Groups = 13,
    /// <summary>
    /// The Tts- and TTS-prefixed members, and later the NL-prefixed ones, carry their exact
    /// spelling into the serialized names, so renaming one changes what is written and read.
    /// </summary>
    [EnumMember]
    TtsDocument = 14,
    [EnumMember]
    TtsFolder = 15,
    [EnumMember]
    TtsFulltext = 16,
    [EnumMember]
    TtsHistoryEntry = 17,
    [EnumMember]
    User = 18,
    [EnumMember]
    TtsDocAndMap = 19,
    [EnumMember]
    LockInfo = 20,
    [EnumMember]
    ObjectStore = 21,
    [EnumMember]
    UserGroup = 22,
    [EnumMember]
    AccessList = 23,
    [EnumMember]
    AccessRight = 24,
    [EnumMember]
    AccessListItem = 25,
    [EnumMember]
    TTSAccessRight = 26,
    [EnumMember]
    UserOrGroup = 27,
    [EnumMember]
    VectorItem = 28,
    [EnumMember]
    TTSVectorItem = 29,
    [EnumMember]
    AttributeDefaultInfo = 30,
    [EnumMember]
    Domain = 31,
    [EnumMember]
    UserProperty = 32,
    [EnumMember]
    Language = 33,
    [EnumMember]
    Translation = 34,
    [EnumMember]
    CustomData = 35,
    [EnumMember]
    CopyAccessRight = 36,
    [EnumMember]
    AdminAccessRight = 37,
    [EnumMember]
    Event = 38,
    [EnumMember]
    EventLog = 39,
    [EnumMember]
    Subscription = 40,
    [EnumMember]
    BaseProperty = 41,
    [EnumMember]
    TTSBaseProperty = 42,
    [EnumMember]
    Signature = 43,
    [EnumMember]
    TTSSignature = 44,
    [EnumMember]
    WMMenu = 45,
    [EnumMember]
    MenuItem = 46,
    [EnumMember]
    SubMenu = 47,
    [EnumMember]
    WMServer = 48,
    [EnumMember]
    NodeLeaf = 49,
    [EnumMember]
    Node = 50,
    [EnumMember]
    Leaf = 51,
    [EnumMember]
    NodeLink = 52,
    [EnumMember]
    NLAccessRight = 53,
    [EnumMember]
    ServerProperty = 54,
    [EnumMember]
    BinaryReference = 55,
    [EnumMember]
    NLFulltext = 56,
    [EnumMember]
    NLHistoryEntry = 57,
    [EnumMember]
    NLBaseProperty = 58,
    [EnumMember]
    NLVectorItem = 59,
    [EnumMember]
    NLBinaryObject = 60,
    [EnumMember]
    NLCopyAccessRight = 61,
    [EnumMember]
    TtsNodeLeaf = 62,
    [EnumMember]
    TtsNode = 63,
    [EnumMember]
    TtsLeaf = 64,
    [EnumMember]
    TtsNodeLink = 65,
    [EnumMember]
    AdminHistoryEntry = 66,
    [EnumMember]
    SearchWordItem = 67,
    [EnumMember]
    Job = 68,
    [EnumMember]
    Rule = 69,
    [EnumMember]
    Task = 70,
    [EnumMember]
    Filter = 71,
    /// <summary>
    /// RuleFilter (72) ends the unbroken run from 0, so the next sequential member would take 73.
    /// </summary>
    [EnumMember]
    RuleFilter = 72,

    /// <summary>
    /// Entity (255) and Undefined (2001) lie outside that run; a new member given either value
    /// would become another name for it.
    /// </summary>
    [EnumMember]
    Entity = 255,
    [EnumMember]
    Undefined = 2001,

    // Other names of the entities above (no EnumMember: they share the value of the member they name)
    None = Undefined,
    File = Document,
    Directory = Folder,
    UserdataType = CustomData,
    Archive = ObjectStore,
    SearchFilter = Filter
  }
}
