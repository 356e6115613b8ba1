using System.Runtime.InteropServices;

namespace ProductPointProEConnector
{
	/// <summary>
	/// NSS_UNKNOWN equals no NmbSrvSyncState value, so it claims no sync status.
	/// </summary>
	[ComVisible(false)]
	public enum SynchronizationStatus
	{
		NSS_UNKNOWN = -1
	}

	/// <summary>
	/// Retrieval flags of a transaction hint; AddTransHint2 reads them from its second element.
	/// </summary>
	[ComVisible(false)]
	public enum RetrFlags
	{
		RF_USER_DIR = 0x1
	}
}
