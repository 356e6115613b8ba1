/*
 * Declares the managed binding of a native COM interface, identified by its IID, through which the
 * connector drives the client library. It covers session setup and teardown, directory browsing,
 * transactions, file opening, server locking and synchronization, and model-change tracking. Many
 * calls take a signature string first, and several hand back string tokens (dirToken, token) that
 * later calls consume and Free calls release. Most methods carry PreserveSig and return the native
 * result directly, usually an int status for the caller to check. Data crosses the boundary as
 * BSTRs, VARIANTs and C-style arrays of the connector's structures.
 */
using System;
using System.Runtime.InteropServices;

namespace ProductPointProEConnector
{
    /// <summary>
    /// The runtime queries the native object for this IID and calls each method through the vtable
    /// slot given by its declaration order. With no InterfaceType attribute the interface counts as
    /// dual, so these slots follow the IDispatch ones. Adding, removing or reordering members
    /// shifts every later call onto the wrong native function.
    /// </summary>
    [Guid("92D25299-945A-4746-9C17-457926077985")]
    [ComImport]
    [ComVisible(true)]
    public interface INimbusClient
    {
        /// <summary>
        /// Initializes MDSCA dll. Creates and returns internal signature.
        /// </summary>
        [PreserveSig]
        int Init(string applConnectionString, string agentVersion, string serverName, string siteUrl);

        /// <summary>
        /// Closes MDSCA dll, releases resources. 
        /// </summary>
        void Close();

        /// <summary>
        /// The status comes back as the return value. strs arrives as a BSTR array with its count
        /// in size, and errorMsg and errorCode carry failure details alongside it.
        /// </summary>
        [PreserveSig]
        int Connect(string serverName, string siteUrl, string dateCode, int version, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.BStr)] out string[] strs, out int size, [MarshalAs(UnmanagedType.BStr)] out string errorMsg, out int errorCode);
       
        /// <summary>
        /// Performs inverted call of Init ()
        /// </summary>
        void Unregister(string signature);   
        
		/// <summary>
        /// GetItemsFromDirectory
        /// </summary>
        [PreserveSig]
        int GetBrowserItems(string signature, string path, string filter, int mode,
                            [MarshalAs(UnmanagedType.LPArray)]out DetailsInfoStruct[] items, out int nItemsCount);

        /// <summary>
        /// GetItemsFromDirectoryEx
        /// </summary>
        [PreserveSig]
        int GetBrowserItemsEx(string signature, string path, string filter, int mode,
                              [MarshalAs(UnmanagedType.LPArray)]out DetailsInfoStructEx[] items, out int nItemsCount);

        /// <summary>
        /// opens path for file (used for file dialogs)
        /// </summary>
        [PreserveSig]
        int CachePath(string signature, string path, string filter, int mode,
                      out int nItemCount, [MarshalAs(UnmanagedType.BStr)] out string dirToken,
                      [MarshalAs(UnmanagedType.BStr)] out string cachedPath);

        /// <summary>
        /// Performs matching directory names to wildcard.
        /// </summary>
        [PreserveSig]
        int WildcardSearch(string signature, string path, string filter,
                           out int nItemCount, [MarshalAs(UnmanagedType.BStr)] out string dirToken);

        [PreserveSig]
        int GetNumTableConfigs(string signature, out int nItemCount);

        [PreserveSig]
        int SetSelectedTableConfig(string signature, string strName, out int nItemSelected);

        /// <summary>
        /// Each element is a COM interface pointer wrapped as INmbTableConfigs, so names, labels
        /// and columns are read by calling it; nCount gives the element count.
        /// </summary>
        [PreserveSig]
        int GetTableConfigs(string signature, [MarshalAs(UnmanagedType.LPArray)]out INmbTableConfigs[] columns, out int nCount);

        /// <summary>
        /// label comes back as a BSTR and value as a 64-bit integer (I8).
        /// </summary>
        [PreserveSig]
        int GetDetailInfo(string dirToken, string entryName, int Row, int Col,
                            [MarshalAs(UnmanagedType.BStr)] out string label,
                            [MarshalAs(UnmanagedType.I8)] out long value);

        /// <summary>
        /// Takes the same arguments as GetDetailInfo, but value is marshalled as a VARIANT, so it
        /// arrives as a boxed object of whatever type the native side stored.
        /// </summary>
        [PreserveSig]
        int GetDetailInfo2(string dirToken, string entryName, /* entry name */
                            int Row, /* details info row number */
                            int Col,
                            [MarshalAs(UnmanagedType.BStr)] out string label,
                            [MarshalAs(UnmanagedType.Struct)] out object value);

        /// <summary>
        /// fullObjectName is passed by ref, so the caller's BSTR goes in and the native side may
        /// replace it; the caller reads the string again after the call.
        /// </summary>
        [PreserveSig]
        int ClaimName(string signature, [MarshalAs(UnmanagedType.BStr)] ref string fullObjectName);

        [PreserveSig]
        int RegisterWS(string signature, [MarshalAs(UnmanagedType.BStr)] ref string cache,
                        [MarshalAs(UnmanagedType.BStr)] ref string root,
                        [MarshalAs(UnmanagedType.BStr)] ref string displayString);

        [PreserveSig]
        int GetUIInfo(string signature, string path, [MarshalAs(UnmanagedType.BStr)] out string info,
                        [MarshalAs(UnmanagedType.BStr)] out string type,
                        [MarshalAs(UnmanagedType.BStr)] out string label);
        [PreserveSig]
        int GetSubclass(string objname, [MarshalAs(UnmanagedType.BStr)]out string subclass);

        [PreserveSig]
        int OpenTransaction();

        /// <summary>
        /// SizeParamIndex is zero-based: signature is 0, nTypeModeRetrConfl is 1 and nCount is 2,
        /// so nCount declares the array length. For example, four hint values go with nCount = 4.
        /// </summary>
        [PreserveSig]
        int AddTransHint(string signature, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] int[] nTypeModeRetrConfl, int nCount, string text, string objName);

        [PreserveSig]
        int TestTransaction([MarshalAs(UnmanagedType.LPArray)]out TransactionMessageStruct[] errors, out int nCount);

        /// <summary>
        /// Returns three arrays. Dependencies and instances have their counts in nCountDeps and
        /// nCountInst, while model has no count parameter.
        /// </summary>
        [PreserveSig]
        int GetItemTreeByPath(string objName, [MarshalAs(UnmanagedType.LPArray)]out ProductItemStruct[] model, [MarshalAs(UnmanagedType.LPArray)]out DependencyAsStoredStruct[] deps, out int nCountDeps,
                                [MarshalAs(UnmanagedType.LPArray)]out InstanceAsStoredStruct[] insts, out int nCountInst);

        /// <summary>
        /// A bool on a COM interface marshals as VARIANT_BOOL by default; errors come back with
        /// nCount elements.
        /// </summary>
        [PreserveSig]
        int CloseTransaction(bool bCommit, [MarshalAs(UnmanagedType.LPArray)]out TransactionMessageStruct[] errors, out int nCount);

        [PreserveSig]
        int OpenForRead(string objName, [MarshalAs(UnmanagedType.BStr)]out string fileName, int nTypeOfFile);

        [PreserveSig]
        int OpenForWrite(string objName, [MarshalAs(UnmanagedType.BStr)]out string fileName, int nTypeOfFile);

        [PreserveSig]
        int IsFailedToOpen(string fileName, int mode);

        /// <summary>
        /// Without PreserveSig, a failing HRESULT from the native call surfaces as an exception
        /// instead of a return value; Close, Unregister, FreeDirMap, FreeFile and MsiFree behave
        /// the same way.
        /// </summary>
        void AddToFailedToOpen(string fileName, int mode);

        /// <summary>
        /// With PreserveSig, the native function's own return value is the bool, marshalled as
        /// VARIANT_BOOL, so no status code is available from this call.
        /// </summary>
        [PreserveSig]
	    bool IsRootPath(string signature, string strPath);

        /// <summary>
        /// A string return on a COM interface marshals as a BSTR by default, as it also does for
        /// GetRootDir and LibrarySearch, so these calls report no separate status.
        /// </summary>
        [PreserveSig]
        string MakeFullName(string signature, string strPath); 

        [PreserveSig]
        string GetRootDir(string signature, string strPath);

        [PreserveSig]
        string LibrarySearch(string signature, string dirname, string in_entry, string inst_name);

        [PreserveSig]
        int GetTimeStamp(string objname, out int nLastAccess, out int nLastModified, out int nLastStatus);

        [PreserveSig]
        int GetAccess(string name, int nMode);

        [PreserveSig]
        int FileOperation(int nAction, string name);

        /// <summary>
        /// index selects one entry within the listing named by dirToken; FreeDirMap takes the same
        /// kind of token.
        /// </summary>
        [PreserveSig]
        int GetFromDirMap(string dirToken, int index, [MarshalAs(UnmanagedType.LPArray)]out ProductItemStruct[] model);

        void FreeDirMap(string dirToken);

        /// <summary>
        /// numModels goes in by value, and autoNumberArray comes back as a BSTR array with no
        /// separate count parameter.
        /// </summary>
        [PreserveSig]
        int GetAutoNumber(int numModels, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.BStr)]out string[] autoNumberArray);

        [PreserveSig]
        int SetContentHints(string objName, string model, int type, int retr);

        [PreserveSig]
        int ReleaseContentHints(string objName);

        [PreserveSig]
        int SynchronizeContent();

	    void FreeFile(string fileToken);

        [PreserveSig]
        int SrvConn_GetStatus(string serverName, string serverUrl, out int connect, out int sync);

        /// <summary>
        /// Unlike SrvConn_GetStatus, connect is passed by ref here, so the caller's value is sent
        /// and may be overwritten on return.
        /// </summary>
        [PreserveSig]
        int SetGetSyncOnDemand (string serverName, string serverUrl, ref int connect);

        /// <summary>
        /// SizeParamIndex 3 and 5 point at nDepCount and nInstCount (signature 0, model 1,
        /// dependencesList 2, nDepCount 3, instancesList 4, nInstCount 5), so each list is paired
        /// with the count that follows it. model instead carries SizeConst = 1.
        /// </summary>
        [PreserveSig]
        int CreateVersion(string signature,
                            [MarshalAs(UnmanagedType.LPArray, SizeConst = 1)] ProductItemStruct[] model,
                            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)]  ProductItemStruct[] dependencesList, int nDepCount,
                            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 5)]  ProductItemStruct[] instancesList, int nInstCount);

        /// <summary>
        /// Each element is a COM interface pointer to a parameter object, through which its value,
        /// ranges, enums and access table are read; nCount gives how many there are.
        /// </summary>
        [PreserveSig]
        int GetSystemAttributesJ03(string objName, [MarshalAs(UnmanagedType.LPArray)]out INmbParameterJ03[] attrArray, out int nCount);

        [PreserveSig]
        int GetVersionFormatString(string objName, [MarshalAs(UnmanagedType.BStr)]out string pattern);

        [PreserveSig]
        int GetModelStateInfoJ03(string wsName, string modelName,
                                 out int state); // 0 - no, 1 - available, 2 - modified

        /// <summary>
        /// options is a C# long, so the native side receives a 64-bit integer. Errors come back as
        /// a BSTR array with nErrors entries.
        /// </summary>
        [PreserveSig]
        int ServerSynchronize(long options,
                              [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.BStr)]out string[] outErrors,
                              out int nErrors);

        /// <summary>
        /// SizeParamIndex = 1 ties names to nNames (names 0, nNames 1), so locking three names
        /// means nNames = 3; ServerObjectsUnlock uses the same layout.
        /// </summary>
        [PreserveSig]
        int ServerObjectsLock([MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.BStr, SizeParamIndex = 1)]string[] names, long nNames, long options,
                              [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.BStr)]out string[] outErrors, out int nErrors); 

        [PreserveSig]
        int ServerObjectsUnlock([MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.BStr, SizeParamIndex = 1)]string[] names, long nNames, long options,
                                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.BStr)]out string[] outErrors, out int nErrors); 

        [PreserveSig]
        int ServerObjectIsLocked(string name, out int status);

        /// <summary>
        /// ModelNames takes its length from nModel through SizeParamIndex = 3 (whereCalled 0,
        /// activeWS 1, ModelNames 2, nModel 3). token and message are plain out strings and arrive
        /// as BSTRs. token is the kind of value that MsiApply, MsaDoIt, GetModifiedModelInfo and
        /// MsiFree take.
        /// </summary>
        [PreserveSig]
        int GetModifyStatusInterface(int             whereCalled, 
                                        string          activeWS, 
                                        [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)] ModelStampVersStruct []  ModelNames,

                                        int             nModel,
                                        out string      token,
                                        out string      message,

                                        [MarshalAs(UnmanagedType.LPArray)] out ModifyStatusInfoStruct []   info,
                                        out int                                                            nInfo,
                                        [MarshalAs(UnmanagedType.LPArray)] out ModifyStatusActionStruct [] actions,
                                        out int nAction);

	    [PreserveSig]
        int MsiApply(string token,
                     [MarshalAs(UnmanagedType.LPArray)]out ModelStampStatusStruct[] attrArray,
		             out int nCount); 

        /// <summary>
        /// Deallocates token data.
        /// </summary>
        void MsiFree(string token); 

	    /// <summary>
	    /// oldMsaVer goes in by value and doitMsaVer by ref; both are 64-bit, and the native side
	    /// may replace the caller's doitMsaVer.
	    /// </summary>
	    [PreserveSig]
	    int MsaDoIt(string     token,
                    long       oldMsaVer,
                    ref long   doitMsaVer);

        [PreserveSig]
        int SetContext(string signature, [MarshalAs(UnmanagedType.BStr)]ref string path);

        [PreserveSig]
        int GetDefaultTableConfig(string signature, [MarshalAs(UnmanagedType.BStr)]ref string defaultTableConfig);

        [PreserveSig]
        int GetDefaultSaveLocation(string signature, [MarshalAs(UnmanagedType.BStr)]ref string defaultSaveLocation);

        [PreserveSig]
        int GetServerFolderPageUrl(string signature, [MarshalAs(UnmanagedType.BStr)]ref string pathInUrlOut);

        /// <summary>
        /// siteUrl is passed by ref, so the call may rewrite the caller's string.
        /// </summary>
        [PreserveSig]
        int Disconnect(string serverName, [MarshalAs(UnmanagedType.BStr)]ref string siteUrl);

        [PreserveSig]
        int SynchronizeAndLockCache([MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.BStr)]out string[] outChangedModels, out int nChangedModels);

        [PreserveSig]
        int UnLockCache();

        [PreserveSig]
        int GetRenameInfos([MarshalAs(UnmanagedType.LPArray)]out RenameInfoStruct[] renameInfos, out int nRenamed);

        [PreserveSig]
        int ClearRenameInfos();

        /// <summary>
        /// names takes its length from nNames through SizeParamIndex = 1. nModelState is a single
        /// 64-bit value sent once for the whole array.
        /// </summary>
        [PreserveSig]
        int AcknowledgeProEModelState([MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.BStr, SizeParamIndex = 1)]string[] names, long nNames, long nModelState);

        /// <summary>
        /// The length of names comes from nNames (index 2). The declared size of in_ModelTimeStamp
        /// also points at index 2, which is nNames, while nCount goes in separately.
        /// </summary>
        [PreserveSig]
        int GetRTAInfo(long TypeOfInfoRequested, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.BStr, SizeParamIndex = 2)]string[] names, 
                                                 long nNames, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)]int[] in_ModelTimeStamp,
                                                 int nCount,[MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.BStr)]out string[] outNames, 
                                                 out int nOutNames);

		/// <summary>
		/// oldNames and newNames both take their size from index 0, nCount, and commonNames takes
		/// its size from index 4, nCommonNames (nCount 0, oldNames 1, newNames 2, commonNames 3,
		/// nCommonNames 4).
		/// </summary>
		[PreserveSig]
        int RenameServerObjects(
            long nCount,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.BStr, SizeParamIndex = 0)]string[] oldNames,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.BStr, SizeParamIndex = 0)]string[] newNames,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.BStr, SizeParamIndex = 4)]string[] commonNames,
            long nCommonNames);

        [PreserveSig]
        int SetContentHints2(string objName, string model, int type, int retr);

        /// <summary>
        /// Same inputs as OpenForRead, with errorMsg and errorCode added as out values.
        /// </summary>
        [PreserveSig]
        int OpenForRead2(string objName, [MarshalAs(UnmanagedType.BStr)]out string fileName, int nTypeOfFile, [MarshalAs(UnmanagedType.BStr)]out string errorMsg, out int errorCode);

        /// <summary>
        /// names takes its length from nNames at index 3 (bSubscUnsubsc 0, nChangeType 1, names 2,
        /// nNames 3). bSubscUnsubsc crosses as VARIANT_BOOL, and SubscribeToModelChange3 uses the
        /// same layout.
        /// </summary>
        [PreserveSig]
        int SubscribeToModelChange(bool bSubscUnsubsc, long nChangeType,
                                   [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.BStr, SizeParamIndex = 3)]string[] names, long nNames);

        [PreserveSig]
        int GetParameter(string paramName, [MarshalAs(UnmanagedType.BStr)] ref string paramValue);
        
        [PreserveSig]
        int SetParameter(string paramName,[MarshalAs(UnmanagedType.BStr)] ref string paramValue);


        [PreserveSig]
        int GetModifiedModelInfo(string token, [MarshalAs(UnmanagedType.LPArray)] out ModifiedModelInfo[] infos, out int nCount);

        /// <summary>
        /// ModelNames takes its length from nModel at index 2 (nChangeType 0, ModelNames 1, nModel
        /// 2); GetChangedModels3 repeats this layout.
        /// </summary>
        [PreserveSig]
        int GetChangedModels(long nChangeType, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] ModelStampVersStruct[] ModelNames,
                         int nModel, [MarshalAs(UnmanagedType.LPArray)] out ModifiedModelInfo[] infos, out int nCount);

       /// <summary>
       /// trgtNames and instNames both take their size from nCount at index 2 (signature 0, path 1,
       /// nCount 2). fullName comes back with its count in fullNameSize.
       /// </summary>
       [PreserveSig]
        int LibraryBatchSearch(string signature,
                     [MarshalAs(UnmanagedType.BStr)] string path,
                     long nCount,
                     [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.BStr, SizeParamIndex = 2)] string[] trgtNames,
                     [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.BStr, SizeParamIndex = 2)] string[] instNames,
                     [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.BStr)] out string[] fullName,
                     out int fullNameSize);

       [PreserveSig]
       int AddTransHint2(string signature, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] int[] nTypeModeRetrConfl, int nCount, string text, string objName);

       /// <summary>
       /// Returns two independent arrays: toolTips is counted by nToolTipCount and attrArray by
       /// nCount.
       /// </summary>
       [PreserveSig]
       int GetGlobalParamDefSetL03(
               [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.BStr)] out string [] toolTips,
						               out int nToolTipCount,
		       [MarshalAs(UnmanagedType.LPArray)] out NmbParameterDefStructL03 [] attrArray, 
                                  out int nCount);

       [PreserveSig]
       int GetTransParamSetL03(
	               string		   objName, 
		       [MarshalAs(UnmanagedType.LPArray)] out NmbValueL03Name [] attrArray, 
			      out int           nCount);

       /// <summary>
       /// Same shape as GetBrowserItemsEx, but it fills DetailsInfoStructEx2 elements.
       /// </summary>
       [PreserveSig]
       int GetBrowserItemsEx2(string signature, string path, string filter, int mode,
							  [MarshalAs(UnmanagedType.LPArray)]out DetailsInfoStructEx2[] items, out int nItemsCount);
       
       
       [PreserveSig]
       int GetNumTableConfigs2(string signature, out int nItemCount);

       /// <summary>
       /// SizeParamIndex = 0 ties the length of modelNames to numofModels.
       /// </summary>
       [PreserveSig]
       int CacheModels3(int numofModels, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.BStr, SizeParamIndex = 0)]string[] modelNames);

        [PreserveSig]
        int SubscribeToModelChange3(bool bSubscUnsubsc, long nChangeType,
        [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.BStr, SizeParamIndex = 3)] string[] names, long nNames);

        [PreserveSig]
        int GetChangedModels3(long nChangeType, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] ModelStampVersStruct[] ModelNames,
                         int nModel, [MarshalAs(UnmanagedType.LPArray)] out ModifiedModelInfo[] infos, out int nCount);


    }
}
