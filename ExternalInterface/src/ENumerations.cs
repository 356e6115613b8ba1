/*
 * Declares the enumerations shared across the interface. Values marked EnumMember can travel in
 * WCF data contracts, and the enums marked Flags are meant to be combined bitwise.
 */
using System.Runtime.Serialization;

namespace ExternalInterface {

  [DataContract]
  public enum BrowserType {
    [EnumMember]
    DEFAULT = 0,
    [EnumMember]
    SEARCH
  }

  /// <summary>
  /// Flag values combine with |, so RET_DIRS | RET_FILES is 8 + 16 = 24. RET_ALL is 0 and therefore
  /// means no bits set, so HasFlag(RET_ALL) is true for any value.
  /// </summary>
  [DataContract, System.Flags]
  public enum BrowserOpenMode : int {
    [EnumMember]
    CE_DIROPENMODE_RET_ALL = 0,
    [EnumMember]
    CE_DIROPENMODE_RET_INSTANCES = (1 << 0),
    [EnumMember]
    CE_DIROPENMODE_NO_INSTANCES = (1 << 1),
    [EnumMember]
    CE_DIROPENMODE_PREP_DETAILS = (1 << 2),
    [EnumMember]
    CE_DIROPENMODE_RET_DIRS = (1 << 3),
    [EnumMember]
    CE_DIROPENMODE_RET_FILES = (1 << 4),
    [EnumMember]
    CE_DIROPENMODE_REFRESH_CACHE = (1 << 5),
    /// <summary>
    /// These flags jump to bits 12 to 14 (4096, 8192, 16384) and leave bits 6 to 11 unassigned.
    /// </summary>
    [EnumMember]
    CE_DIR_SEARCH = (1 << 12),
    [EnumMember]
    CE_DIR_CACHE_ONLY = (1 << 13),
    [EnumMember]
    CE_SELF_PREFETCH = (1 << 14)
  }

  public enum CallBackNames {
    ModelChangeEvent = 0
  }

  /// <summary>
  /// Members take implicit values 0 through 8 in declaration order, so eNotSet (0) is what an
  /// unassigned field of this type holds.
  /// </summary>
  public enum ComTimeStampStatus {
    eNotSet,
    eEmptyName,
    eDosntExist,
    eTimeStampOK,
    eCantRead,
    eAbsentInCache,
    eWasStandAlone,
    eWasInstance,
    eXMLEmpty
  }

  [DataContract]
  public enum FileOperationActions {
    [EnumMember]
    IsVirtualDir = 0,
    [EnumMember]
    MakeDir,
    [EnumMember]
    RemoveDir,
    [EnumMember]
    RemoveFile,
    [EnumMember]
    FileClose
  }

  /// <summary>
  /// CE_ACCESS_EXIST is 0, so a test such as (mode &amp; CE_ACCESS_EXIST) != 0 is never true and it
  /// must be checked by equality. The other rights occupy bits 0 to 9, so READ | WRITE is 4 + 2 =
  /// 6.
  /// </summary>
  [DataContract, System.Flags]
  public enum GetAccessMode : int {
    [EnumMember]
    CE_ACCESS_EXIST = 0,
    [EnumMember]
    CE_ACCESS_EXEC = (1 << 0),
    [EnumMember]
    CE_ACCESS_WRITE = (1 << 1),
    [EnumMember]
    CE_ACCESS_READ = (1 << 2),
    [EnumMember]
    CE_ACCESS_CREATEDIR = (1 << 3),
    [EnumMember]
    CE_ACCESS_RENAMEDIR = (1 << 4),
    [EnumMember]
    CE_ACCESS_REMOVEDIR = (1 << 5),
    [EnumMember]
    UNI_ACCESS_ADDFILE = (1 << 6),
    [EnumMember]
    UNI_ACCESS_DELETEFILE = (1 << 7),
    [EnumMember]
    UNI_ACCESS_WILDCARDSEARCH = (1 << 8),
    [EnumMember]
    UNI_ACCESS_RENAMEFILE = (1 << 9),
  }

  /// <summary>
  /// Numbering starts at 1, so the default value 0 of this type is not a named member.
  /// </summary>
  [DataContract]
  public enum GetModifyStatusInterfaceCalled {
    [EnumMember]
    L01_RTA = 1,
    [EnumMember]
    L01_RTA_EXTENSION
  }

  [DataContract]
  public enum ContentType {
    [EnumMember]
    isPrimaryContent = 0,
    [EnumMember]
    isExtendedAttributes,
    [EnumMember]
    isAccelerator,
    [EnumMember]
    isSecondary,
  }

  /// <summary>
  /// Backed by long and numbered upward from Path = 1, so AsStoredName is 31.
  /// </summary>
  [DataContract]
  public enum AttrIndex : long {
    [EnumMember]
    Path = 1,
    [EnumMember]
    Name,
    [EnumMember]
    Ext,
    [EnumMember]
    LibraryName,
    [EnumMember]
    TimeStamp,
    [EnumMember]
    SubType,
    [EnumMember]
    UnixLocalTime,
    [EnumMember]
    Status,
    [EnumMember]
    LockStatus,
    [EnumMember]
    ConflictMessage,
    [EnumMember]
    StatusString,
    [EnumMember]
    TypeOfLock,
    [EnumMember]
    Title,
    [EnumMember]
    PartNumber,
    [EnumMember]
    Version,
    [EnumMember]
    ReleaseState,
    [EnumMember]
    LastModifier,
    [EnumMember]
    LockedBy,
    [EnumMember]
    Description,
    [EnumMember]
    LockDescription,
    [EnumMember]
    PtcCommonName,
    [EnumMember]
    PtcApprovedBy,
    [EnumMember]
    MainWindowTitle,
    [EnumMember]
    EntryName,
    [EnumMember]
    MsaVersion,
    [EnumMember]
    ActionKey,
    [EnumMember]
    ActionName,
    [EnumMember]
    NameExt,
    [EnumMember]
    Ptc_Modified,
    [EnumMember]
    AsStoredGenericName,
    [EnumMember]
    AsStoredName,
    /// <summary>
    /// Fixed at 32 and without EnumMember, this value is not part of the data contract.
    /// AppItemInfo's constructors use it as a cutoff and keep only keys below it, so the members
    /// after it (33 to 57) are dropped there.
    /// </summary>
    BeginNotEnumMember = 32,
    [EnumMember]
    AccessStatus,
    [EnumMember]
    RTAMdlChangeType,
    [EnumMember]
    LastModifierMail,
    [EnumMember]
    ContentSize,
    [EnumMember]
    WppAccessLevelTrue,
    [EnumMember]
    WppAccessLevelFalse,
    [EnumMember]
    WppTeamModState,
    [EnumMember]
    WppOutOfDate,
    [EnumMember]
    ProeModstate,
    [EnumMember]
    WppToolTip,
    [EnumMember]
    EMail,
    [EnumMember]
    ApproverMail,
    [EnumMember]
    LockOwnerMail,
    [EnumMember]
    ConflictMessageXml,
    [EnumMember]
    StatusStringXml,
    [EnumMember]
    GlyphStatuses,
    [EnumMember]
    GlyphIcon,
    [EnumMember]
    EventTime,
    [EnumMember]
    ChangeTime,
    [EnumMember]
    ChangeOwner,
    [EnumMember]
    ChangeOwnerMail,
    [EnumMember]
    TransientParam,
    [EnumMember]
    PtcPpRevision,
    [EnumMember]
    PtcPpIteration,
    [EnumMember]
    NewNameExt,
    /// <summary>
    /// Takes the value 58 and, like BeginNotEnumMember, carries no EnumMember.
    /// </summary>
    EndOfInterface2,
  }
}
