/*
 * Declares the enumerations passed over a WCF data contract: transaction hint and message kinds,
 * lock and status bit flags, and where hints were added, plus a message type that is not part of
 * the contract. DataContractSerializer writes enum members by name, so renaming an EnumMember
 * changes what callers receive, while the explicit numbers matter to code that casts from
 * integers.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace ExternalInterface
{
    [DataContract]
	public enum TransHintType
	{
		[EnumMember]
        UNKNOWN=-1,
		[EnumMember]
        MODE=0,
		[EnumMember]
        TRANSDIR=1,
		[EnumMember]
        FILE=2,
		[EnumMember]
        SECOND=3,
		[EnumMember]
        UNUSED=4,
		[EnumMember]
        OVERCONF=5,
		[EnumMember]
        RETRMODE=6,
		[EnumMember]
        FILERETRMODE=7,
		[EnumMember]
        FILERETRMODE_NCB=8,
		[EnumMember]
        START_BATCH_OPERATION=9,
		[EnumMember]
        END_BATCH_OPERATION=10,
		[EnumMember]
        DOWNLOAD_ACCELERATORS=11,
		[EnumMember]
        TOP_OBJECT=12,
		[EnumMember]
        UNI_TXNHINT_COPY_ASSOCIATES = 13,
		[EnumMember]
        UNI_TXNHINT_UPDATE_PDM_STATE = 14
    };

    [DataContract]
    public enum TransMsgType
	{
    [EnumMember]
		UNKNOWN=-1,
    [EnumMember]
		INFO=0,
    [EnumMember]
		WARNING=1,
    [EnumMember]
		OVERCONF=2,
    [EnumMember]
		CONFLICT=3,
    [EnumMember]
		ERROR=4,
    [EnumMember]
		UPDFTND=5
	};

    [DataContract]
    [Flags]
    public enum TypeOfLock
    {
        [EnumMember]
        NoAction = 0x0000, 
        [EnumMember]
        ClientLock = 0x0001, 
        [EnumMember]
        UserLock = 0x0002, 
        /// <summary>
        /// Composite values share the ClientLock bit: 0x0005 is 0x0001|0x0004, 0x0009 is
        /// 0x0001|0x0008 and 0x0011 is 0x0001|0x0010, so HasFlag(ClientLock) is true for each of
        /// them.
        /// </summary>
        [EnumMember]
        OnBehalfOfUserLock = 0x0005, 
        [EnumMember]
        TransactClientLock = 0x0009, 
        [EnumMember]
        OnBehalfOfUserUnLock = 0x0011, 
        [EnumMember]
        OnBehalfOfUserAllowEdit = 0x0020 
    }

    [DataContract]
    [Flags]
    public enum TypeOfStatus
    {
        [EnumMember]
        L01_RTA = 0x00000001,
        [EnumMember]
        L01_RTA_EXTENSION = 0x00000002,
        [EnumMember]
        LockStatus = 0x00000010,
        [EnumMember]
        OutOfDateStatus = 0x00000020,
        [EnumMember]
        ConflictsResolution = 0x00000040,
        [EnumMember]
        UserLockStatus = 0x00000080,
        [EnumMember]
        Exists = 0x00000100,
        /// <summary>
        /// These three values lack EnumMember, so they are outside the data contract, and
        /// DataContractSerializer rejects a value that holds them.
        /// </summary>
        UpdateWStoCS = 0x00000200,
        ListOutOfDateWS = 0x00000400,
        GetModelDBStatus = 0x00000800
    }

    [DataContract]
    public enum WhereHintsAdded
    {
        [EnumMember]
        OpenTransaction,
        [EnumMember]
        AddTransactionHints,
        [EnumMember]
        TestTransaction
    }
    
    /// <summary>
    /// This enum has no DataContract. Numbering starts at 1, so default(WppMsgType) is 0 and
    /// matches no named member.
    /// </summary>
    public enum WppMsgType
	{
		 WPP_SRV_ERR_MSG=1,
		 WPP_AUTH_DENIED_ERR_MSG=2,
		 WPP_AGENT_ERR_MSG=3,
		 WPP_GENERIC_UI_MESSAGE = 4
	};

}
