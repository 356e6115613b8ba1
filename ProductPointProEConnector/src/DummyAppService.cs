/*
 * Stands in for the agent service: an IAppService3 that holds no state and does no real work, so
 * any member can be called in any order. Most members return null, false or Guid.Empty and set
 * their out parameters to null or false. A few give fixed answers instead. GetSyncDemandMode
 * reports SyncOnDemand, and GetItemCount returns -1. OpenBrowser and OpenBrowser2 hand back a new
 * BrowserOpenRes. GetDefaultTableConfig and GetCellValue2 return string.Empty. Only
 * SetContentHints2 and AddTransHint2 look at their arguments to decide a result.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.InteropServices;
using ExternalInterface;

namespace ProductPointProEConnector
{
	/// <summary>
	/// ComVisible(false) keeps this class out of COM type exposure even if the assembly as a whole
	/// is COM-visible.
	/// </summary>
	[ComVisible(false)]
	class DummyAppService : IAppService3
	{
		#region IAppService Members

		public Guid BindToAgent(ServerInfo serverInfo, AuthoringAppInfo appInfo, UserInfo userInfo, Guid sessionId)
		{
			// No session is created, so Guid.Empty comes back whatever sessionId was passed in.
			return Guid.Empty;
		}

		public Guid UnBindFromAgent(ServerInfo serverInfo, AuthoringAppInfo appInfo, UserInfo userInfo, Guid sessionId)
		{
			return Guid.Empty;
		}

		public string OpenForRead( string path, ContentType cntntType )
		{
			return null;
		}

		public string OpenForWrite( string modelToSave, ContentType cntntType )
		{
			return null;
		}

		public AppItemInfo GetItemByPath( string path )
		{
			return null;
		}

		public AppItemInfo GetItemTreeByPath( string path, 
			out AppItemInfo[] depList, 
			out AppItemInfo[] instList )
		{
			// The chained assignment sets both out arrays to null, which C# requires before the
			// method can return.
			depList = instList = null;
			return null;
		}

		public bool SetContext( string path )
		{
			return false;
		}

		public bool OpenTransaction()
		{
			return false;
		}

		public bool AbortTransaction( out List<TransactionMessage> list )
		{
			// The out list is null, not an empty list, so a caller that loops over the messages
			// must check for null first.
			list = null;
			return false;
		}

		public bool CommitTransaction( out List<TransactionMessage> list )
		{
			list = null;
			return false;
		}

		public bool TestTransaction( out List<TransactionMessage> list )
		{
			list = null;
			return false;
		}

		public int GetSyncStatus()
		{
			// Reports an unknown sync state rather than any claimed status.
			return (int)SynchronizationStatus.NSS_UNKNOWN;
		}

		public int GetSyncDemandMode()
		{
			// GetSyncStatus reports unknown, but this reports a concrete mode, cast to int because
			// the contract returns int.
			return (int)SyncMode.SyncOnDemand;
		}

		/// <summary>
		/// Nothing is stored, so GetSyncDemandMode still returns SyncOnDemand after this is called.
		/// </summary>
		public void ChangeSyncDemandMode()
		{
		}

		public string LibrarySearch( string dirname, string in_entry, string inst_name )
		{
			return null;
		}

		public string[] GetAutoNumber( int numModels )
		{
			return null;
		}

		public bool SynchronizeContent()
		{
			return false;
		}

		public bool FileOperation( FileOperationActions nAction, string name ) 
		{
			return false;
		}

		public bool CreateVersion( string itemFullPath, AppItemInfo model, AppItemInfo[] depList, AppItemInfo[] instList )
		{
			return false;
		}

		public IList<ITableConfig> GetTableConfigs() 
		{
			return null;
		}

		public bool SelectTableConfig(string tableConfig) 
		{
			return false;
		}

		/// <summary>
		/// Returns an empty string where most other members return null.
		/// </summary>
		public string GetDefaultTableConfig() 
		{
			return string.Empty;
		}

		public BrowserOpenRes OpenBrowser( string protocol, string browserPath, string filter, BrowserOpenMode openMode )
		{
			// Returns a default-constructed result, not null, so callers can read its fields
			// without a null check.
			return new BrowserOpenRes();
		}

		public bool GetBrowserItems( string browserId, int nStartFrom, ITableConfig tableConfig,
			out AppItemInfo[] items, out string[][] itemDetails  )
		{
			items = null;
			itemDetails = null;
			return false;
		}

		public AppItemInfo GetItemByIndx( string browserId, int indx )
		{
			return null;
		}

		/// <summary>
		/// No browser ids are tracked, so any id, including null, is accepted and nothing happens.
		/// </summary>
		public void CloseBrowser( string browserId )
		{
		}

		public int GetItemCount( string browserId )
		{
			// Returns -1, not 0, so the caller can tell there is no browser from an empty one.
			return -1;
		}

		public string GetCellValue( string browserId, string name, int row, int col )
		{
			return null;
		}

		public void Ping()
		{
		}

		public string GetServerFolderPageUrl( string path )
		{
			return null;
		}

		public string GetDefaultSaveLocation( string serverName, string serverUrl )
		{
			return null;
		}

		public bool GetRTAInfo( RTAInfoType type, AppItemInfo[] modelNames, out AppItemInfo[] outNames )
		{
			outNames = null;

			return false;
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// There are no fields or handles to release, so disposing any number of times has no
		/// effect.
		/// </summary>
		public void Dispose()
		{
		}

		#endregion

		#region IProeServiceInterface Members

		public bool AddTransHint( string protocol, int[] nTypeModeRetrConfl, string text, string objName )
		{
			return false;
		}

		public void SetContentHints( string objName, string model, SecondaryDepType type, RetrFileMode retr )
		{
		}

		public void ReleaseContentHints( string objName )
		{
		}

		public bool GetItemsStatus( AppItemInfo[] names, TypeOfStatus status, out AppItemInfo[] outInfos, out AppItemInfo msg )
		{
			msg = null;
			outInfos = null;
			return false;
		}

		public bool LockItems( AppItemInfo[] names, TypeOfLock action, out AppItemInfo[] outInfos )
		{
			outInfos = null;
			return false;
		}

		public bool UnlockItems( AppItemInfo[] names, TypeOfLock action, out AppItemInfo[] outInfos )
		{
			outInfos = null;
			return false;
		}
		
		[OperationContract]
		public bool GetRenameInfos(out AppRenameInfo[] outInfos)
		{
			outInfos = null;
			return false;
		}

		[OperationContract]
		public bool ClearRenameInfos()
		{
			return false;
		}

		[OperationContract]
		public bool AcknowledgeModelState(AppItemInfo[] modelNames, ModelStatusType modelStatus)
		{
			return false;
		}

		#endregion
		/// <summary>
		/// Abort and Close match the members MSClientProxy exposes. With no channel here, Abort
		/// reports false, meaning nothing was aborted.
		/// </summary>
		public bool Abort()
		{
			return false;
		}

		public void Close()
		{
		}

		#region IAppService2 Members

		public bool SubscribeToModelChange(bool bSubsc, RTAMdlChangeType nType, AppItemInfo[] modelNames)
		{
			return false;
		}

		public bool GetParameter( string paramName, ref string paramValue )
		{
			return false;
		}

		public bool SetParameter( string paramName, ref string paramValue )
		{
			return false;
		}

		public bool GetModifiedModelInfo( string token, out AppItemInfo[] modelNames )
		{
			modelNames = null;
			return false;
		}

		public bool GetChangedModels( RTAMdlChangeType nType, 
			AppItemInfo[] modelNames, 
			out AppItemInfo[] changedModelNames )
		{
			changedModelNames = null;
			return false;
		}

		public bool RenameServerObjects(AppItemInfo[] oldNames, AppItemInfo[] newNames)
		{
			return false;
		}

		/// <summary>
		/// Refuses (returns false) for the five listed retrieval modes and accepts every other
		/// mode.
		/// </summary>
		public bool SetContentHints2(string objName, string model, SecondaryDepType type, RetrFileMode retr)
		{
			// For example, retr equal to RFM_SIMPREP returns false, while any mode outside the
			// five returns true. objName, model and type play no part in the result.
			if( (retr == RetrFileMode.RFM_ASSEMBLED) ||
				(retr == RetrFileMode.RFM_DEF) ||
				(retr == RetrFileMode.RFM_GENERIC) || 
				(retr == RetrFileMode.RFM_INLIBRARY) ||
				(retr == RetrFileMode.RFM_SIMPREP) ) 
			{
				return false;
			}
			return true;
		}

		public bool OpenForRead2( string modelToRead, ContentType cntntType, out string path )
		{
			path = null;
			return false;
		}

		public bool LibraryBatchSearch(string path, string[] trgtNames, string[] instNames, out string[] foolNames, out bool bOK)
		{
			// Both out values report failure, so foolNames is null and bOK is false no matter
			// which names are passed.
			foolNames = null;
			bOK = false;

			return false;
		}

		public bool AddTransHint2( string protocol, int[] nTypeModeRetrConfl, string text, string objName, out bool bSucceed )
		{
			// bSucceed stays false even when the return value is true. For example, {0,
			// (int)RetrFlags.RF_USER_DIR} returns true with bSucceed false, so the result depends
			// on which of the two a caller reads.
			bSucceed = false;
			// Succeeds only when the second element equals RF_USER_DIR. A null array or one with
			// fewer than two elements throws.
			return (nTypeModeRetrConfl[1] == (int)RetrFlags.RF_USER_DIR);
		}

		public bool GetTableConfigs2(out IList<ITableConfig> configs)
		{
			configs = null;
			return false;
		}

		public bool GetBrowserItems2(string browserId, int nStartFrom,
				out AppItemInfo[] items,
				out string[][] itemDetails,
				out object[][] itemsValues,
				out bool bSucceed )
		{
			items = null;
			itemDetails = null;
			itemsValues = null;
			bSucceed = false;
			return false;
		}

		public bool OpenBrowser2(string protocol, string browserPath, string filter, BrowserOpenMode openMode, out BrowserOpenRes browser)
		{
			// Unlike OpenBrowser, the return value reports false here, yet the out result is still
			// a default-constructed object rather than null.
			browser = new BrowserOpenRes();
			return false;
		}

		public bool GetChangedModelInfo( string modelName, out AppItemInfo modelInfo )
		{
			modelInfo = null;
			return false;
		}
		public bool GetGlobalParamDefSetL03(out bool bOk, out string[] toolTips, out AppValueL03Def[] paramList)
		{
			bOk = false;
			toolTips = null;
			paramList = null;
			return false;
		}

		public bool GetSystemParam(string objName, out NmbProeParam[] attrs)
		{
			attrs = null;
			return false;
		}

		public string GetCellValue2( string browserId, string name, int row, int col, out object value )
		{
			value = null;
			// GetCellValue returns null, but this returns string.Empty with value set to null, so
			// the two cell getters differ on a miss.
			return string.Empty;
		}

		public bool GetRenameInfos2(out AppItemInfo[] outInfos, out bool bOk)
		{
			outInfos = null;
			bOk = false;
			return false;
		}

		#endregion

		public bool CacheModels3( int numofModels, string[] modelNames )
		{
			// numofModels is not checked against modelNames.Length, and neither argument is read.
			return false;
		}

		public bool SubscribeToModelChange3(bool bSubsc, RTAMdlChangeType nType, AppItemInfo[] modelNames, out bool bOk)
		{
			// bOk and the return value are both false, so either one signals that no subscription
			// was made.
			bOk = false;
			return false;
		}

		public bool GetChangedModels3(RTAMdlChangeType nType, AppItemInfo[] modelNames, out AppItemInfo[] changedModelNames, out bool bOk)
		{
			bOk = false;
			changedModelNames = null;
			return false;
		}
	}
}
