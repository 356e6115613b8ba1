/*
 * Defines the WCF service contracts that a client application uses to talk to an agent, and the
 * data-contract enums exchanged over them. IProeServiceInterface is the root contract. IAppService
 * extends it, IAppService2 extends IAppService, and IAppService3 extends IAppService2, so a
 * service for the newest contract also serves every older operation. Every contract sets
 * SessionMode.Required, so it needs a binding that supports sessions. A client binds with server,
 * application and user descriptions and a session Guid, then calls item, browser, lock,
 * transaction and parameter operations. UnBindFromAgent takes the same arguments as BindToAgent.
 */
namespace ExternalInterface {
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    using System.Runtime.Serialization;
    using System.Collections.Generic;

    /// <summary>
    /// Read-only description of the calling application. GetHashCode and Equals are redeclared
    /// here, but every class already inherits them from object, so the compiler enforces nothing
    /// extra for them.
    /// </summary>
    public interface IAuthoringAppInfo {
        string ApplName { get; }
        string ApplDateCode { get; }
        string ApplVersion { get; }
        string ApplProcessId { get; }
        string ApplPath { get; }
        string ApplConnectionString { get; }
        /// <summary>
        /// Exposes a StringComparison value for the implementer to use; this interface does not say
        /// which members it applies to.
        /// </summary>
        StringComparison StrComparison { get; }
        int GetHashCode();
        bool Equals(object name);
    }

    /// <summary>
    /// Read-only description of the server being connected to: a name, a URL and a context string.
    /// </summary>
    public interface IServerInfo {
        string ServerName { get; }
        string ServerURL { get; }
        string ServerContext { get; }
        int GetHashCode();
        bool Equals(object name);
    }

    /// <summary>
    /// Read-only user credentials as two strings; the same equality members are redeclared as in
    /// IAuthoringAppInfo.
    /// </summary>
    public interface IUserInfo {
        string ApplUserId { get; }
        string ApplUserPw { get; }
        int GetHashCode();
        bool Equals(object name);
    }

    /// <summary>
    /// A named table layout whose columns are described by ITableConfigColumn. GetTableConfigs
    /// returns a list of these, and SelectTableConfig picks one by a string.
    /// </summary>
    public interface ITableConfig {
        string Name { get; }
        string Label { get; }
        /// <summary>
        /// ICollection gives a count and enumeration but no index, so code that needs column
        /// positions must enumerate the columns in order.
        /// </summary>
        ICollection<ITableConfigColumn> Columns { get; }
    }
    /// <summary>
    /// One column of a table layout: an internal name, a display label, a width, and a
    /// TableConfigColumnType code.
    /// </summary>
    public interface ITableConfigColumn {
        string Name { get; }
        string Label { get; }
        int Width { get; }
        TableConfigColumnType Type { get; }
    }

    /// <summary>
    /// GetTableConfigs returns IList&lt;ITableConfig&gt; and GetBrowserItems takes an ITableConfig.
    /// The data contract serializer cannot create an interface, so the concrete TableConfig type
    /// must be declared as known, or those calls fail at run time.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required)]
    [ServiceKnownType(typeof(TableConfig))]
    [ServiceKnownType(typeof(NmbTransientParam[]))]
    public interface IAppService : IProeServiceInterface, IDisposable {
        /// <summary>
        /// Returns a Guid and also takes one as sessionId; the same four arguments are passed to
        /// UnBindFromAgent.
        /// </summary>
        [OperationContract]
        Guid BindToAgent(
            ServerInfo serverInfo, AuthoringAppInfo appInfo, UserInfo userInfo, Guid sessionId);
        [OperationContract]
        Guid UnBindFromAgent(
            ServerInfo serverInfo, AuthoringAppInfo appInfo, UserInfo userInfo, Guid sessionId);
        /// <summary>
        /// Returns the result as a string; OpenForRead2 in IAppService2 returns a bool and sends
        /// the path back through an out parameter instead.
        /// </summary>
        [OperationContract]
        string OpenForRead(string path, ContentType cntntType);
        [OperationContract]
        string OpenForWrite(string modelToSave, ContentType cntntType);
        [OperationContract]
        AppItemInfo GetItemByPath(string path);
        /// <summary>
        /// Returns the item and also fills two arrays through out parameters. CreateVersion takes
        /// the same trio: a model, a dependency list and an instance list.
        /// </summary>
        [OperationContract]
        AppItemInfo GetItemTreeByPath(string path, out AppItemInfo[] depList, out AppItemInfo[] instList);
        [OperationContract]
        bool SetContext(string path);
        /// <summary>
        /// OpenTransaction takes no arguments. The abort, commit and test calls below each return a
        /// bool and hand back a list of TransactionMessage through an out parameter.
        /// </summary>
        [OperationContract]
        bool OpenTransaction();
        [OperationContract]
        bool AbortTransaction(out List<TransactionMessage> list);
        [OperationContract]
        bool CommitTransaction(out List<TransactionMessage> list);
        [OperationContract]
        bool TestTransaction(out List<TransactionMessage> list);
        /// <summary>
        /// Both sync queries return a plain int rather than an enum, so the caller decides how to
        /// read the value.
        /// </summary>
        [OperationContract]
        int GetSyncStatus();
        [OperationContract]
        int GetSyncDemandMode();
        [OperationContract]
        void ChangeSyncDemandMode();
        [OperationContract]
        string LibrarySearch(string dirname, string in_entry, string inst_name);
        /// <summary>
        /// numModels gives how many numbers to request; the result comes back as a string array.
        /// </summary>
        [OperationContract]
        string[] GetAutoNumber(int numModels);
        [OperationContract]
        bool SynchronizeContent();
        [OperationContract]
        bool FileOperation(FileOperationActions nAction, string name);
        [OperationContract]
        bool CreateVersion(String itemFullPath, AppItemInfo model, AppItemInfo[] depList, AppItemInfo[] instList);
        [OperationContract]
        IList<ITableConfig> GetTableConfigs();
        [OperationContract]
        bool SelectTableConfig(string tableConfig);
        [OperationContract]
        string GetDefaultTableConfig();
        /// <summary>
        /// Opens a browser session and returns a BrowserOpenRes. The browserId string taken by
        /// GetBrowserItems, GetItemByIndx, GetItemCount, GetCellValue and CloseBrowser names one
        /// such open browser.
        /// </summary>
        [OperationContract]
        BrowserOpenRes OpenBrowser(string protocol, string browserPath, string filter, BrowserOpenMode openMode);
        /// <summary>
        /// nStartFrom is the index to start reading from. Items and their details come back as two
        /// out arrays; itemDetails is a jagged array, so its inner arrays need not all be the same
        /// length.
        /// </summary>
        [OperationContract]
        bool GetBrowserItems(string browserId, Int32 nStartFrom, ITableConfig tableConfig, out AppItemInfo[] items, out string[][] itemDetails);
        [OperationContract]
        AppItemInfo GetItemByIndx(string browserId, Int32 indx);
        [OperationContract]
        void CloseBrowser(string browserId);
        [OperationContract]
        int GetItemCount(string browserId);
        [OperationContract]
        string GetCellValue(string browserId, string name, int row, int col);
        /// <summary>
        /// Status, lock and unlock each take an array of items and an action enum, and return
        /// per-item results through outInfos. Status also returns one extra AppItemInfo named
        /// message.
        /// </summary>
        [OperationContract]
        bool GetItemsStatus(AppItemInfo[] names, TypeOfStatus action, out AppItemInfo[] outInfos, out AppItemInfo message);
        [OperationContract]
        bool LockItems(AppItemInfo[] names, TypeOfLock action, out AppItemInfo[] outInfos);
        [OperationContract]
        bool UnlockItems(AppItemInfo[] names, TypeOfLock action, out AppItemInfo[] outInfos);
        [OperationContract]
        void Ping();
        [OperationContract]
        bool GetRenameInfos(out AppRenameInfo[] outInfos);
        [OperationContract]
        bool ClearRenameInfos();
        /// <summary>
        /// ModelStatusType has a single member, RTA_PROEMS_ERASED, which is 0, so that is the only
        /// named state this call can pass.
        /// </summary>
        [OperationContract]
        bool AcknowledgeModelState(AppItemInfo[] modelNames, ModelStatusType modelStatus);
        [OperationContract]
        String GetServerFolderPageUrl(String path);
        [OperationContract]
        String GetDefaultSaveLocation(String serverName, String serverUrl);
        /// <summary>
        /// RTAInfoType has three members numbered 1 to 3; the selected type and the input items
        /// produce outNames.
        /// </summary>
        [OperationContract]
        bool GetRTAInfo(RTAInfoType type, AppItemInfo[] modelNames, out AppItemInfo[] outNames);
        /// <summary>
        /// Abort and Close carry no OperationContract attribute, so they are not service
        /// operations. An implementer provides them locally, and IDisposable adds Dispose alongside
        /// them.
        /// </summary>
        bool Abort();
        void Close();
    }

    /// <summary>
    /// GetBrowserItems2 and GetCellValue2 return values typed as object. The serializer can only
    /// send or receive a concrete type in an object slot if it is declared, so every enum and class
    /// that may travel boxed is listed here.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required)]
    [ServiceKnownType(typeof(NmbValueTypes))]
    [ServiceKnownType(typeof(NmbParameterClass))]
    [ServiceKnownType(typeof(NmbRestrictionL03Type))]
    [ServiceKnownType(typeof(AppValueL03Def))]
    [ServiceKnownType(typeof(GlobalParameters))]
    [ServiceKnownType(typeof(AppValueL03))]
    [ServiceKnownType(typeof(TableConfig))]
    [ServiceKnownType(typeof(NmbTransientParam))]
    [ServiceKnownType(typeof(NmbTransientParam[]))]
    [ServiceKnownType(typeof(SecondaryDepType))]
    [ServiceKnownType(typeof(NmbRtaMsiLocks))]
    [ServiceKnownType(typeof(RTAMdlChangeType))]
    [ServiceKnownType(typeof(BrowserOpenRes))]
    [ServiceKnownType(typeof(BrowserOpenMode))]
    [ServiceKnownType(typeof(RetrFileMode))]
    [ServiceKnownType(typeof(NmbProeParam))]
    public interface IAppService2: IAppService {
        [OperationContract]
        bool SubscribeToModelChange(bool bSubscUnsubsc, RTAMdlChangeType type, AppItemInfo[] modelNames);
        /// <summary>
        /// paramValue is passed by ref, so WCF sends it to the service and returns the service's
        /// value in the same variable.
        /// </summary>
        [OperationContract]
        bool GetParameter(string paramName, ref string paramValue);
        [OperationContract]
        bool SetParameter(string paramName, ref string paramValue);
        [OperationContract]
        bool GetModifiedModelInfo(string token, out AppItemInfo[] modelNames);
        [OperationContract]
        bool GetChangedModels(RTAMdlChangeType nType, AppItemInfo[] modelNames, out AppItemInfo[] changedModelNames);
        [OperationContract]
        bool RenameServerObjects(AppItemInfo[] oldNames, AppItemInfo[] newNames);
        /// <summary>
        /// Unlike SetContentHints in IProeServiceInterface, which returns void, this variant
        /// returns a bool result.
        /// </summary>
        [OperationContract]
        bool SetContentHints2(string objName, string model, SecondaryDepType type, RetrFileMode retr);
        [OperationContract]
        bool OpenForRead2(string modelToRead, ContentType cntntType, out string path);
        /// <summary>
        /// Returns a bool and also an out bOK flag, so there are two separate result values.
        /// AddTransHint2, GetBrowserItems2, GetGlobalParamDefSetL03 and GetRenameInfos2 follow the
        /// same pattern.
        /// </summary>
        [OperationContract]
        bool LibraryBatchSearch(string path, string[] trgtNames, string[] instNames, out string[] foolNames, out bool bOK);
        [OperationContract]
        bool AddTransHint2(string protocol, int[] nTypeModeRetrConfl, string text, string objName, out bool bSucceed);
        /// <summary>
        /// Returns the list through an out parameter with a bool result; GetTableConfigs in
        /// IAppService returns the list directly.
        /// </summary>
        [OperationContract]
        bool GetTableConfigs2(out IList<ITableConfig> configs);
        /// <summary>
        /// Besides items and string details, returns itemValues as object arrays; those boxed
        /// values are why the known types above are needed.
        /// </summary>
        [OperationContract]
        bool GetBrowserItems2(string browserId, Int32 nStartFrom, out AppItemInfo[] items, out string[][] itemDetails, out object[][] itemValues, out bool bSucceed);
        [OperationContract]
        bool OpenBrowser2(string protocol, string browserPath, string filter, BrowserOpenMode openMode, out BrowserOpenRes browser);
        [OperationContract]
        bool GetChangedModelInfo(string modelName, out AppItemInfo modelInfo);
        [OperationContract]
        bool GetGlobalParamDefSetL03(out bool bOk, out String[] toolTips, out AppValueL03Def[] paramList);
        [OperationContract]
        bool GetSystemParam(string objName, out NmbProeParam[] attrs);
        [OperationContract]
        string GetCellValue2(string browserId, string name, int row, int col, out object value);
        [OperationContract]
        bool GetRenameInfos2(out AppItemInfo[] outInfos, out bool bOk);
    }

    /// <summary>
    /// Adds three operations; SubscribeToModelChange3 and GetChangedModels3 repeat the IAppService2
    /// signatures with an extra out bOk flag.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required)]
    public interface IAppService3: IAppService2 {
        [OperationContract]
        bool CacheModels3(Int32 numofModels, string[] modelNames);
        [OperationContract]
        bool SubscribeToModelChange3(bool bSubscUnsubsc, RTAMdlChangeType type, AppItemInfo[] modelNames, out bool bOk);
        [OperationContract]
        bool GetChangedModels3(RTAMdlChangeType nType, AppItemInfo[] modelNames,
            out AppItemInfo[] changedModelNames, out bool bOk);
    }

    /// <summary>
    /// Root of the contract chain, so these three content-hint operations belong to every derived
    /// service contract.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required)]
    [ServiceKnownType(typeof(SecondaryDepType))]
    [ServiceKnownType(typeof(RetrFileMode))]
    public interface IProeServiceInterface {
        /// <summary>
        /// nTypeModeRetrConfl is an int array; this contract does not define what its elements
        /// mean.
        /// </summary>
        [OperationContract]
        bool AddTransHint(string protocol, int[] nTypeModeRetrConfl, string text, string objName);
        [OperationContract]
        void SetContentHints(string objName, string model, SecondaryDepType type, RetrFileMode retr);
        /// <summary>
        /// Takes only the object name; the release is keyed by objName as passed to
        /// SetContentHints.
        /// </summary>
        [OperationContract]
        void ReleaseContentHints(string objName);
    }

    /// <summary>
    /// Values run 0 to 5. The alias _ND_VT_MAX equals ND_VT_Time (5), and the next member continues
    /// from the alias, so ND_VT_Icon is 6, ND_VT_Link is 7 and ND_VT_User is 8.
    /// </summary>
    [DataContract]
    public enum NmbValueTypes {
        [EnumMember]
        ND_VT_NULL = 0,
        [EnumMember]
        ND_VT_Bool,
        [EnumMember]
        ND_VT_Integer,
        [EnumMember]
        ND_VT_Real,
        [EnumMember]
        ND_VT_String,
        [EnumMember]
        ND_VT_Time,
        /// <summary>
        /// The two MAX aliases have no EnumMember attribute, so they are not contract members. They
        /// mark the last value of each range, so a range check can be written as value &lt;=
        /// _ND_VT_MAX.
        /// </summary>
        _ND_VT_MAX = ND_VT_Time,
        [EnumMember]
        ND_VT_Icon,
        [EnumMember]
        ND_VT_Link,
        [EnumMember]
        ND_VT_User,
        _ND_VT_MAX_L03 = ND_VT_User
    }

    /// <summary>
    /// Bit flags, and PCl_Default (0) means no bit is set. For example, PCl_System | PCl_Transient
    /// is 0x3, and a test such as (value &amp; PCl_Time) != 0 checks one class.
    /// </summary>
    [DataContract]
    [Flags]
    public enum NmbParameterClass {
        [EnumMember]
        PCl_Default = 0x0,
        [EnumMember]
        PCl_System = 0x1,
        [EnumMember]
        PCl_Transient = 0x2,
        [EnumMember]
        PCl_PDMState = 0x4,
        [EnumMember]
        PCl_StateSummary = 0x8,
        [EnumMember]
        PCl_PDMStateRank = 0x10,
        [EnumMember]
        PCl_StateDetails = 0x20,
        [EnumMember]
        PCl_AccessStatus = 0x40,
        [EnumMember]
        PCl_Time = 0x80
    }

    [DataContract]
    public enum NmbRestrictionL03Type {
        [EnumMember]
        None,
        [EnumMember]
        Range,
        [EnumMember]
        Enum,
        [EnumMember]
        List,
        [EnumMember]
        SysParam
    }

    /// <summary>
    /// Values follow declaration order from 0. Each MAX member is an alias of the member before it
    /// (3 and 4), and both carry EnumMember, so the contract has two names for each of those
    /// values. The member after the first alias takes 4.
    /// </summary>
    [DataContract]
    public enum NmbApplicationTypes {
        [EnumMember]
        ND_World = 0,
        [EnumMember]
        ND_ApplProE,
        [EnumMember]
        ND_ApplWindchill,
        [EnumMember]
        ND_ApplIntraLink,
        [EnumMember]
        ND_ApplName_MAX_J03 = ND_ApplIntraLink,
        [EnumMember]
        ND_ApplNimbus,
        [EnumMember]
        ND_ApplName_MAX_L01 = ND_ApplNimbus
    }

    [DataContract]
    public enum NmbSrvConnState {
        [EnumMember]
        SRV_STATUS_CONNECTED = 0x0,
        [EnumMember]
        SRV_STATUS_OFFLINE = 0x1
    }

    /// <summary>
    /// SRV_STATUS_SYNCHRONIZED is 0, meaning no bit is set. SRV_STATUS_OFFLINE uses the high bit
    /// 0x8000, so it can combine with a low state; for example, UNSYNCHRONIZED | OFFLINE is 0x8001.
    /// </summary>
    [Flags]
    [DataContract]
    public enum NmbSrvSyncState {
        [EnumMember]
        SRV_STATUS_SYNCHRONIZED = 0x0,
        [EnumMember]
        SRV_STATUS_UNSYNCHRONIZED = 0x1,
        [EnumMember]
        SRV_STATUS_SYNCHRONIZING = 0x2,
        [EnumMember]
        SRV_STATUS_OFFLINE = 0x8000,
    }

    /// <summary>
    /// Numbering starts at 1, so default(SyncMode), which is 0, has no name.
    /// </summary>
    [DataContract]
    public enum SyncMode {
        [EnumMember]
        AutoSync = 1,
        [EnumMember]
        SyncOnDemand = 2
    }

    /// <summary>
    /// Not a flags enum. RTA_MSI_STATUS_MAXK03 has the same value as SOFTLOCK (2), and UNSET (-1)
    /// lies outside the 0 to 8 range of the others.
    /// </summary>
    [DataContract]
    public enum NmbRtaMsiLocks {
        [EnumMember]
        RTA_MSI_STATUS_UNLOCKED = 0x0,
        [EnumMember]
        RTA_MSI_STATUS_HARDLOCK = 0x1,
        [EnumMember]
        RTA_MSI_STATUS_SOFTLOCK = 0x2,
        [EnumMember]
        RTA_MSI_STATUS_MAXK03 = 0x2,
        [EnumMember]
        RTA_MSI_STATUS_OUTOFDATE = 0x3,
        [EnumMember]
        RTA_MSI_STATUS_READONLY = 0x4,
        [EnumMember]
        RTA_MSI_STATUS_UNKNOWN = 0x8,
        [EnumMember]
        RTA_MSI_STATUS_UNSET = -1
    }

    /// <summary>
    /// No explicit values, so the members are numbered 0 to 4 in the order declared.
    /// </summary>
    [DataContract]
    public enum NmbRtaMsaVersions {
        [EnumMember]
        RTA_MSA_VER_SAME,
        [EnumMember]
        RTA_MSA_VER_NOTSURE,
        [EnumMember]
        RTA_MSA_VER_OTHER,
        [EnumMember]
        RTA_MSA_VER_NEEDSUPDATESYMBOLS,
        [EnumMember]
        RTA_MSA_VER_NEEDSUPDATESYMBOLS_WITHINST
    }

    /// <summary>
    /// Starts at 1, so ND_LT_Icon is 2 and 0 has no name.
    /// </summary>
    [DataContract]
    public enum NmbLabelL03Types {
        [EnumMember]
        ND_LT_String = 1,
        [EnumMember]
        ND_LT_Icon
    }

    /// <summary>
    /// Members are numbered 0 to 5 in order, and ND_ParamAccess_MAX_J03 is an alias of
    /// ND_FullParamAccess (5).
    /// </summary>
    [DataContract]
    public enum NmbAccessTblValues {
        [EnumMember]
        ND_NoParamAccess = 0,
        [EnumMember]
        ND_ReadOnly,
        [EnumMember]
        ND_Modify,
        [EnumMember]
        ND_Assign,
        [EnumMember]
        ND_UnAssign,
        [EnumMember]
        ND_FullParamAccess,
        [EnumMember]
        ND_ParamAccess_MAX_J03 = ND_FullParamAccess
    }

    /// <summary>
    /// Bit flags. For example, LOCKED | MODIFIED is 0x09. ALL (0xF) covers the four lower bits but
    /// not DELETED (0x10); ALL_2 (0x1F) adds that bit.
    /// </summary>
    [Flags]
    [DataContract]
    public enum RTAMdlChangeType {
        [EnumMember]
        NoChange                    = 0x00,
        [EnumMember]
        RTA_MDL_CHANGE_TYPE_LOCKED   = 0x01,
        [EnumMember]
        RTA_MDL_CHANGE_TYPE_UNLOCKED = 0x02,
        [EnumMember]
        RTA_MDL_CHANGE_TYPE_RELEASED = 0x04,
        [EnumMember]
        RTA_MDL_CHANGE_TYPE_MODIFIED = 0x08,
        [EnumMember]
        RTA_MDL_CHANGE_TYPE_ALL                            = 0xF,

        [EnumMember]
        RTA_MDL_CHANGE_TYPE_DELETED = 0x10,
        [EnumMember]
        RTA_MDL_CHANGE_TYPE_ALL_2                          = 0x1F,

        /// <summary>
        /// As an int, -1 has every bit set, so (value &amp; flag) != 0 is true for every flag
        /// above, including DELETED.
        /// </summary>
        [EnumMember]
        RTA_MDL_CHANGE_TYPE_ALL_OLD                        = -1
    };

    /// <summary>
    /// Explicit start at 1, so ListOutOfDateWS is 2, GetModelDBStatus is 3, and 0 has no name.
    /// </summary>
    [DataContract]
    public enum RTAInfoType {
        [EnumMember]
        UpdateWStoCS                    =1,
        [EnumMember]
        ListOutOfDateWS                    ,
        [EnumMember]
        GetModelDBStatus                   ,
    }

    [DataContract]
    public enum ModelStatusType {
        [EnumMember]
        RTA_PROEMS_ERASED = 0,
    }
    /// <summary>
    /// Not flags. Small codes run from 0 to 8, and a separate group runs from 0x3df to 0x3e2 (991
    /// to 994), so values are not contiguous.
    /// </summary>
    [DataContract]
    public enum TableConfigColumnType {
        [EnumMember]
        PDC_NOT_SET     =   0,      // unset
        [EnumMember]
        PDC_SIZE_T      =   1,
        [EnumMember]
        PDC_TIME_T      =   2,
        [EnumMember]
        PDC_VERSION_T   =   3,
        [EnumMember]
        PDC_DOUBLE      =   4,
        [EnumMember]
        PDC_ICON_W_HELP =   5,      // Glyph & resource ID string converted to long text to be displayed in the tool-tip window
        [EnumMember]
        PDC_FILENAME    =   6,
        [EnumMember]
        PDC_INTEGER     =   7,
        [EnumMember]
        PDC_PERSONA     =   8,
        [EnumMember]
        PDC_STRING      =   0x000003df, // a standard string object
        [EnumMember]
        PDC_ICON        =   0x000003e0, // glyph data and icon resource id string in a container, maybe with some additional stuff (filter, help id et al.)
        [EnumMember]
        PDC_GLYPH       =   0x000003e1, // a standard glyph object
        [EnumMember]
        PDC_GLYPH_ICON  =   0x000003e2, // a container pair of a string and glyph, resource ID & one for the glyph
    }

    /// <summary>
    /// Each member after noStatus is a distinct single bit, from 0x1 up to 0x4000, so statuses
    /// combine. For example, isFolder | isReadOnly is 0xC.
    /// </summary>
    [Flags]
    [DataContract]
    public enum ItemInfoStatus {
        [EnumMember]
        noStatus = 0,

        // job status info flags
        [EnumMember]
        isNew = 0x1,

        // general item flags
        [EnumMember]
        isGeneric = 0x2,
        [EnumMember]
        isFolder = 0x4,
        [EnumMember]
        isReadOnly = 0x8,
        [EnumMember]
        isLocked = 0x10,
        [EnumMember]
        isLockOwner = 0x20,
        [EnumMember]
        isInstance = 0x40,
        [EnumMember]
        isNameLock = 0x80,

        [EnumMember]
        isLockOwnerForEdit = 0x100,
        [EnumMember]
        isAbsentInMS = 0x200,
        [EnumMember]
        isParentAbsent = 0x400,
        [EnumMember]
        isOutOfDate = 0x800,
        [EnumMember]
        isGIR = 0x1000,
        [EnumMember]
        isDependent = 0x2000,


        [EnumMember]
        isRequired = 0x4000,
        };

        /// <summary>
        /// Has no DataContract attribute and no explicit values, so members are numbered 0 to 25 in
        /// order; NO is 5 and YES is 6. Inserting a member shifts every later value. It appears in
        /// no operation signature and no known-type list shown here.
        /// </summary>
        public enum ParameterNames {
            IsChangeMonitorFeatureEnabled,
            ChangeCheckInterval,
            LastErrorMessage,
            PropertyPageUrl,
            IS_HDIC_SUPPORTED,
            NO,
            YES,
            IS_LOCK_ON_OPEN_SUPPORTED,
            SAME_NAME_CONFLICT,
            CHECKOUT_LATEST_RELEASED_SUPPORTED,
            COPY_ASSOCIATES_SUPPORTED,
            SEC_CONT_MODIFIES_PRIMARY,
            UNI_ACCESS_ADDFILE,
            UNI_ACCESS_DELETEFILE,
            UNI_ACCESS_WILDCARDSEARCH,
            UNI_ACCESS_RENAMEFILE,
            UNI_PROP_PREVIEW2D_PATH,
            UNI_PROP_PREVIEW3D_PATH,
            UNI_PROP_DESIGN_REVIEW_PAGE_URL,
            UNI_PROP_MODEL_NOTES_PAGE_URL,
            NotificationsActive,
            NotificationEvents,
            SAVE_TPH_AS,
            SECONDARY,
            DEPENDENT,
            FILERETRMODE_HINT_SUPPORTED
        }

        /// <summary>
        /// Starts at 1 and counts up in declaration order, so PDM_OUT_OF_DATE is 4. A new member
        /// inserted in the middle renumbers everything after it. The type is declared as a known
        /// type on IAppService2.
        /// </summary>
        [DataContract]
        public enum GlobalParameters {
            [EnumMember]
            EW = 1,
            [EnumMember]
            RW,
            [EnumMember]
            RO,
            [EnumMember]
            PDM_OUT_OF_DATE,
            [EnumMember]
            PDM_OOD_RENAMED,
            [EnumMember]
            PDM_RELEASED,
            [EnumMember]
            PDM_ACCESS_STATUS,
            [EnumMember]
            PDM_TEAM_MODIFIED,
            [EnumMember]
            PDM_OBJECT_STATUS,
            [EnumMember]
            PDM_GLYPH_ICON,
            [EnumMember]
            PDM_EVENT_TIME,
            [EnumMember]
            PTC_PP_SERVER_VERSION,
            [EnumMember]
            PTC_PP_SESSION_VERSION,
            [EnumMember]
            PTC_PP_LOCKED_BY_ME,
            [EnumMember]
            PTC_PP_LOCKED_BY_OTHER,
            [EnumMember]
            PTC_PP_RECENTLY_CREATED_BY_ME,
            [EnumMember]
            PTC_PP_STATE_ICON,
            [EnumMember]
            PTC_PP_MODIFIED_BY,
            [EnumMember]
            PTC_PP_RELEASE_APPROVED_BY,
            [EnumMember]
            PTC_PP_LOCKED_BY,
            [EnumMember]
            PTC_PP_MODIFIED_ON,
            [EnumMember]
            PTC_PP_VERSION,
            [EnumMember]
            PTC_PP_REVISION,
            [EnumMember]
            PTC_PP_ITERATION,
            [EnumMember]
            PTC_PP_RELEASE_STATE,
            [EnumMember]
            PTC_COMMON_NAME,
            [EnumMember]
            PTC_MODIFIED,
            [EnumMember]
            PTC_PP_LOCATION,
            [EnumMember]
            PTC_PP_MODIFIED_BY_ME_STATE,
            [EnumMember]
            PTC_PP_MODIFIED_BY_ME,
            [EnumMember]
            PTC_PP_MODIFIED_BY_OTHER,
            [EnumMember]
            PTC_PP_RELEASED_ON,
            [EnumMember]
            PTC_PP_CREATED_BY,
            [EnumMember]
            PTC_PP_CREATED_ON,
            [EnumMember]
            PTC_PP_OWNER,
            [EnumMember]
            PTC_PP_SITE,
            [EnumMember]
            PDM_GLYPH_ICON_QV,
            [EnumMember]
            PTC_PP_STATE_ICON_LABEL,
            [EnumMember]
            PTC_PDM_STATE_SUMM_ICON,
            [EnumMember]
            PTC_PDM_IMPORTANCE_RANK,
        }

        /// <summary>
        /// UNI_DEPTYPE_UNKNOWN is -1, and numbering restarts at 1, so MODEL is 1 and PRIMARY is 6.
        /// The value 0 has no name.
        /// </summary>
        [DataContract]
        public enum SecondaryDepType {
            [EnumMember]
            UNI_DEPTYPE_UNKNOWN = -1,
            [EnumMember]
            UNI_DEPTYPE_MODEL = 1,
            [EnumMember]
            UNI_DEPTYPE_REQUIRED,
            [EnumMember]
            UNI_DEPTYPE_USED,
            [EnumMember]
            UNI_DEPTYPE_BASED,
            [EnumMember]
            UNI_DEPTYPE_UGCSPLIT,
            [EnumMember]
            UNI_DEPTYPE_PRIMARY
        };

        /// <summary>
        /// The values are bit flags and are not in numeric order: LOCK_SELF is 16, LATEST_RELEASED
        /// is 32 and REQUIRED is 1024. The RFM_ retrieval modes take 8 and 64 to 512. NO_HINT (0)
        /// means no bit is set.
        /// </summary>
        [DataContract]
        [Flags]
        public enum RetrFileMode {
            [EnumMember]
            UNI_CHECKOUT_NO_HINT = 0,
            /// <summary>
            /// NOTHING, SELF and ALL are bits 1, 2 and 4, so they can combine with the other bits.
            /// For example, SELF | LOCK_SELF is 18.
            /// </summary>
            [EnumMember]
            UNI_CHECKOUT_NOTHING = 1,
            [EnumMember]
            UNI_CHECKOUT_SELF = 2,
            [EnumMember]
            UNI_CHECKOUT_ALL = 4,
            [EnumMember]
            UNI_CHECKOUT_REQUIRED = 1024,
            [EnumMember]
            UNI_CHECKOUT_LOCK_SELF = 16,
            [EnumMember]
            UNI_CHECKOUT_LATEST_RELEASED = 32,
            [EnumMember]
            RFM_ASSEMBLED = 8,
            [EnumMember]
            RFM_DEF = 64,
            [EnumMember]
            RFM_GENERIC = 128,
            [EnumMember]
            RFM_INLIBRARY = 256,
            [EnumMember]
            RFM_SIMPREP = 512
        };

        /// <summary>
        /// UNKNOWN takes the high bit 0x8000, apart from IN (1) and OUT (2), so IN | OUT is 3. No
        /// member is 0.
        /// </summary>
        [DataContract]
        [Flags]
        public enum OpenFileMode {
            [EnumMember]
            UNKNOWN = 0x8000,
            [EnumMember]
            UNI_OPENMODE_IN = 1,
            [EnumMember]
            UNI_OPENMODE_OUT = 2
        };

        /// <summary>
        /// Not flags. Each status has its own explicit value from 0 to 14, so these values cannot
        /// be combined.
        /// </summary>
        [DataContract]
        public enum GlyphStatuses {
            [EnumMember]
            empty = 0,
            [EnumMember]
            modified_by_another16x16 = 1,
            [EnumMember]
            out_of_date_16x16 = 2,
            [EnumMember]
            feat_locked_me = 3,
            [EnumMember]
            feat_locked_other = 4,
            [EnumMember]
            feat_locked_me_16x16 = 5,
            [EnumMember]
            feat_locked_other_16x16 = 6,
            [EnumMember]
            feat_new_16x16 = 7,
            [EnumMember]
            modified_16x16 = 8,
            [EnumMember]
            not_allowed_16x16 = 9,
            [EnumMember]
            not_allowed_modified_16x16 = 10,
            [EnumMember]
            not_allowed_new_16x16 = 11,
            [EnumMember]
            recently_modified_16x16 = 12,
            [EnumMember]
            suspect_16x16 = 13,
            [EnumMember]
            empty9x16 = 14
        }
}
