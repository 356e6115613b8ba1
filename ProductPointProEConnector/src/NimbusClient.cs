/*
 * Turns the host's COM calls into calls on an agent service and turns the agent's item records
 * back into the flat marshalled structs the host reads. Init stores the connection settings and
 * sets the log flags. Connect swaps the placeholder service for a proxy, binds a session and keeps
 * the bind arguments so Disconnect can reuse them. Most operations run inside Call, which maps a
 * true answer to NE_SUCCESS and a false answer or an exception to NE_INTERNAL after logging it.
 * Out values are then built from locals the lambda filled, so they are set, often as empty arrays,
 * even when the agent call fails. The workspace root and the failed-to-open set live only in this
 * instance and are answered without the agent.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ExternalInterface;

namespace ProductPointProEConnector
{
	/// <summary>
	/// The class the CAD application creates over COM and calls through INimbusClient. It is offline,
	/// on a DummyAppService, until Connect opens the agent; every call then goes to the agent.
	/// </summary>
	[ComVisible(true)]
	[ProgId("NimbusComClient.NimbusClient")]
	[Guid("8739DA4E-4F11-4B3F-B594-C47163354F2E")]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class NimbusClient : INimbusClient
	{
		/// <summary>
		/// The signature LogFlags.cs gives this client: 1 in clientCOM.
		/// </summary>
		private const int ClientComSignature = 1;
		/// <summary>
		/// Passed to the MSClientProxy3 constructor when Connect opens the agent.
		/// </summary>
		private const int InterfaceVersion = 3;
		/// <summary>
		/// Call reports only these two codes; the methods that answer NE_OFFLINE or NE_OUTRANGE set
		/// those codes themselves.
		/// </summary>
		private const int Success = (int)ComNimbusError.NE_SUCCESS;
		private const int Internal = (int)ComNimbusError.NE_INTERNAL;

		/// <summary>
		/// Holds the service given to the constructor. Connect replaces it only while it is a
		/// DummyAppService, and SrvConn_GetStatus reads its type to report the connection state.
		/// </summary>
		private IAppService3 mService;
		/// <summary>
		/// Set by Init. It is passed into the AuthoringAppInfo that Connect builds.
		/// </summary>
		private string mConnectionString;
		/// <summary>
		/// Set by Init and passed as the agent version when Connect creates the proxy.
		/// </summary>
		private string mAgentVersion;
		/// <summary>
		/// Set by Init and used only by GetDefaultSaveLocation. Connect builds ServerInfo from its
		/// own serverName and siteUrl parameters instead.
		/// </summary>
		private string mServerName;
		private string mSiteUrl;
		/// <summary>
		/// Set by RegisterWS. While it is null, IsRootPath answers false, MakeFullName returns its
		/// path unchanged and GetRootDir returns null.
		/// </summary>
		private string mRoot;
		/// <summary>
		/// Connect keeps these bind arguments and the session so that Disconnect unbinds with the
		/// same values. Before a Connect they hold null and Guid.Empty.
		/// </summary>
		private ServerInfo mServerInfo;
		private AuthoringAppInfo mAppInfo;
		private UserInfo mUserInfo;
		private Guid mSession;
		/// <summary>
		/// Entries are (file name, mode) pairs, and Tuple equality compares both parts, so the same
		/// file with mode 1 and with mode 2 are separate entries. Name comparison is
		/// case-sensitive. Entries are only added and stay for the life of the instance.
		/// </summary>
		private readonly HashSet<Tuple<string, int>> mFailedToOpen = new HashSet<Tuple<string, int>>();

		/// <summary>
		/// The constructor COM activation uses; the client starts on the placeholder service and is
		/// offline until Connect.
		/// </summary>
		public NimbusClient() : this(new DummyAppService())
		{
		}

		/// <summary>
		/// Takes an agent connection that the caller opened.
		/// </summary>
		public NimbusClient(IAppService3 service)
		{
			mService = service;
		}

		#region Helpers

		/// <summary>
		/// Writes the exception only when the PRINT_OUT_EXCEPTION flag is on, which Init sets from
		/// the environment.
		/// </summary>
		private static void LogException(Exception ex)
		{
			if (Logger.DoLog(LogFlags.PRINT_OUT_EXCEPTION))
			{
				Logger.Log(ex);
			}
		}

		/// <summary>
		/// NE_SUCCESS when the agent call answers true, NE_INTERNAL when it answers false or throws.
		/// </summary>
		private static int Call(Func<bool> call)
		{
			try
			{
				// An answer of true becomes NE_SUCCESS and an answer of false becomes NE_INTERNAL.
				// Catching here means wrapped agent failures come back as a code instead of an
				// exception to the COM caller.
				return call() ? Success : Internal;
			}
			catch (Exception ex)
			{
				LogException(ex);
				return Internal;
			}
		}

		/// <summary>
		/// For agent operations that answer nothing: NE_SUCCESS unless the call throws.
		/// </summary>
		private static int Call(Action call)
		{
			// Wraps the action in a function that answers true, so only a thrown exception makes
			// the result NE_INTERNAL.
			return Call(() =>
			{
				call();
				return true;
			});
		}

		private static TOut[] Map<TIn, TOut>(IEnumerable<TIn> items, Func<TIn, TOut> convert)
		{
			// A null source becomes an empty array, so arrays handed to COM are not null and
			// counts taken from Length are 0.
			return items == null ? new TOut[0] : items.Select(convert).ToArray();
		}

		/// <summary>
		/// This overload passes each item's index, which lets a converter pair item i with row i of
		/// a parallel array such as the browser details.
		/// </summary>
		private static TOut[] Map<TIn, TOut>(IEnumerable<TIn> items, Func<TIn, int, TOut> convert)
		{
			return items == null ? new TOut[0] : items.Select(convert).ToArray();
		}

		private static string Text(AppItemInfo item, AttrIndex idx)
		{
			// A null item makes item?[idx] null, and Convert.ToString gives an empty string for
			// null instead of returning null.
			return Convert.ToString(item?[idx], CultureInfo.InvariantCulture);
		}

		private static int Number(AppItemInfo item, AttrIndex idx)
		{
			// A null item gives 0. Boxed enum values, such as the ItemInfoStatus set by
			// Item(ProductItemStruct), convert to their integer value.
			return Convert.ToInt32(item?[idx] ?? 0, CultureInfo.InvariantCulture);
		}

		private static AppItemInfo Item(string name)
		{
			AppItemInfo item = new AppItemInfo();
			// Every request item is built from this one, with the name stored under NameExt; the
			// other Item overloads add attributes to it.
			item[AttrIndex.NameExt] = name;
			return item;
		}

		private static AppItemInfo Item(ProductItemStruct product)
		{
			AppItemInfo item = Item(product.mName);
			item[AttrIndex.Path] = product.mPath;
			// The integer status is stored as ItemInfoStatus, and Number reads it back as an int.
			item[AttrIndex.Status] = (ItemInfoStatus)product.mStatus;
			return item;
		}

		private static AppItemInfo Item(ModelStampVersStruct model)
		{
			AppItemInfo item = Item(model.mName);
			item[AttrIndex.TimeStamp] = model.mTimeStamp;
			item[AttrIndex.Version] = model.mVersion;
			return item;
		}

		/// <summary>
		/// Sets idx of each item to the value at its index, where there is one.
		/// </summary>
		private static AppItemInfo[] With<T>(AppItemInfo[] items, AttrIndex idx, T[] values)
		{
			// Only the overlap is set. With 3 items and 2 values, items 0 and 1 get the attribute
			// and item 2 is left without it; a null values array sets nothing. The array is
			// changed in place and returned, so calls can be nested inside the agent call.
			for (int i = 0; i < Math.Min(items.Length, values == null ? 0 : values.Length); i++)
			{
				items[i][idx] = values[i];
			}
			return items;
		}

		private static ProductItemStruct Product(AppItemInfo item)
		{
			// The reverse of Item(ProductItemStruct): a missing attribute becomes an empty string
			// or 0.
			return new ProductItemStruct { mName = Text(item, AttrIndex.NameExt), mPath = Text(item, AttrIndex.Path), mStatus = Number(item, AttrIndex.Status) };
		}

		private static TransactionMessageStruct Message(TransactionMessage message)
		{
			return new TransactionMessageStruct { mMessage = message.Message, mObject = message.Object, mType = (int)message.Type };
		}

		private static ModifiedModelInfo Modified(AppItemInfo item)
		{
			ModifiedModelInfo info = new ModifiedModelInfo();
			// Each attribute is read through Text or Number, so an attribute the agent did not
			// send becomes an empty string or 0 instead of failing.
			info.Init(Text(item, AttrIndex.NameExt), Text(item, AttrIndex.ConflictMessage), (RTAMdlChangeType)Number(item, AttrIndex.RTAMdlChangeType),
				Number(item, AttrIndex.ChangeTime), Text(item, AttrIndex.ChangeOwner), Text(item, AttrIndex.ChangeOwnerMail),
				Text(item, AttrIndex.Version), Number(item, AttrIndex.ContentSize), Text(item, AttrIndex.StatusString));
			return info;
		}

		private static string[] Conflicts(AppItemInfo[] answers)
		{
			// Keeps only the answers that carry a ConflictMessage and returns their texts; null
			// answers give an empty array through Map.
			return Map(answers == null ? null : answers.Where(a => a.IsAvailable(AttrIndex.ConflictMessage)), a => Text(a, AttrIndex.ConflictMessage));
		}

		private static string TrimSeparator(string path)
		{
			// Trims all trailing separators, so "C:\ws\\" becomes "C:\ws". The backslash is listed
			// explicitly, so it is trimmed even where the platform separator is '/'.
			return path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar, '\\');
		}

		private int ItemByPath(string path, out AppItemInfo item)
		{
			AppItemInfo found = null;
			// The assignment inside the lambda keeps the item for the caller. A null item counts
			// as failure, and on failure or exception the out item is null.
			int result = Call(() => (found = mService.GetItemByPath(path)) != null);
			item = found;
			return result;
		}

		private string LastError()
		{
			string message = null;
			// The Call result is ignored. A failed query or a null message yields an empty string,
			// which ServerSynchronize and OpenForRead2 return as their error text.
			Call(() => mService.GetParameter(ParameterNames.LastErrorMessage.ToString(), ref message));
			return message ?? string.Empty;
		}

		private int OpenBrowser(string signature, string path, string filter, BrowserOpenMode mode, out int nItemCount, out string dirToken)
		{
			// Starts from a default value so that Count and Token can be read even when the agent
			// call throws.
			BrowserOpenRes browser = new BrowserOpenRes();
			// Success requires a non-null token. The token stays open for the caller and is later
			// released through FreeDirMap.
			int result = Call(() => (browser = mService.OpenBrowser(signature, path, filter, mode)).Token != null);
			nItemCount = browser.Count;
			dirToken = browser.Token;
			return result;
		}

		private int Browse(string signature, string path, string filter, int mode, out AppItemInfo[] items, out string[][] details)
		{
			AppItemInfo[] found = null;
			string[][] rows = null;
			int result = Call(() =>
			{
				// Opens, reads and closes within one wrapped call, so the COM caller never holds a
				// token for these listings.
				BrowserOpenRes browser = mService.OpenBrowser(signature, path, filter, (BrowserOpenMode)mode);
				if (browser.Token == null)
				{
					return false;
				}
				// The rows come back in details, parallel to found; callers index them by the
				// item's position.
				bool read = mService.GetBrowserItems(browser.Token, 0, null, out found, out rows);
				mService.CloseBrowser(browser.Token);
				return read;
			});
			items = found;
			details = rows;
			return result;
		}

		#endregion

		public int Init(string applConnectionString, string agentVersion, string serverName, string siteUrl)
		{
			mConnectionString = applConnectionString;
			mAgentVersion = agentVersion;
			mServerName = serverName;
			mSiteUrl = siteUrl;
			uint flags;
			// The CONNECTOR_LOG_FLAGS variable must hold an unsigned decimal number; a value such
			// as "5" becomes (LogFlags)5. A missing or unparsable value turns logging off.
			Logger.SetLogFlags(null, uint.TryParse(Environment.GetEnvironmentVariable("CONNECTOR_LOG_FLAGS"), out flags) ? (LogFlags)flags : LogFlags.NO_LOGGING);
			// Answers the client signature, not a status code.
			return ClientComSignature;
		}

		public void Close()
		{
			// Not wrapped in Call, so an exception from Dispose reaches the caller.
			mService.Dispose();
		}

		/// <summary>
		/// Opens the agent when offline; without one the client stays offline and answers
		/// NE_OFFLINE with the reason. strs holds the session id.
		/// </summary>
		public int Connect(string serverName, string siteUrl, string dateCode, int version, out string[] strs, out int size, out string errorMsg, out int errorCode)
		{
			strs = new string[0];
			size = 0;
			errorMsg = string.Empty;
			// The swap happens only while the client is offline, so a later Connect reuses the
			// existing proxy and binds again.
			if (mService is DummyAppService)
			{
				try
				{
					mService = new MSClientProxy3(mAgentVersion, InterfaceVersion, null);
				}
				catch (Exception ex)
				{
					// When the proxy cannot be created, mService stays the placeholder, so later
					// calls keep going to DummyAppService and the status reads offline.
					LogException(ex);
					errorMsg = ex.Message;
					errorCode = (int)ComNimbusError.NE_OFFLINE;
					return errorCode;
				}
			}
			// The process id and main module path go into AuthoringAppInfo and identify this host
			// process to the agent.
			Process process = Process.GetCurrentProcess();
			mServerInfo = new ServerInfo(serverName, siteUrl, null);
			mAppInfo = new AuthoringAppInfo(GlobalExternalConst.ProEClientAppName, dateCode, version.ToString(CultureInfo.InvariantCulture),
				process.Id.ToString(CultureInfo.InvariantCulture), process.MainModule.FileName, mConnectionString, StringComparison.OrdinalIgnoreCase);
			mUserInfo = new UserInfo(Environment.UserName, null);
			// A bind that answers Guid.Empty counts as failure; mSession keeps whatever the bind
			// answered.
			errorCode = Call(() => (mSession = mService.BindToAgent(mServerInfo, mAppInfo, mUserInfo, Guid.Empty)) != Guid.Empty);
			if (errorCode == Success)
			{
				// On success size is 1; otherwise strs stays empty and size stays 0.
				strs = new[] { mSession.ToString() };
				size = strs.Length;
			}
			return errorCode;
		}

		public void Unregister(string signature)
		{
			// Only closes the logger; the signature is not used.
			Logger.Close();
		}

		public int GetBrowserItems(string signature, string path, string filter, int mode, out DetailsInfoStruct[] items, out int nItemsCount)
		{
			AppItemInfo[] found;
			string[][] details;
			int result = Browse(signature, path, filter, mode, out found, out details);
			// Each item is paired with the details row at the same index; when no details came
			// back, mDetails stays null.
			items = Map(found, (item, i) => new DetailsInfoStruct { mName = Text(item, AttrIndex.NameExt), mStatus = Number(item, AttrIndex.Status), mDetails = details?[i] });
			nItemsCount = items.Length;
			return result;
		}

		public int GetBrowserItemsEx(string signature, string path, string filter, int mode, out DetailsInfoStructEx[] items, out int nItemsCount)
		{
			AppItemInfo[] found;
			string[][] details;
			int result = Browse(signature, path, filter, mode, out found, out details);
			items = Map(found, (item, i) => new DetailsInfoStructEx { mName = Text(item, AttrIndex.NameExt), mStatus = Number(item, AttrIndex.Status), mDetails = details?[i], mPath = Text(item, AttrIndex.Path) });
			nItemsCount = items.Length;
			return result;
		}

		public int CachePath(string signature, string path, string filter, int mode, out int nItemCount, out string dirToken, out string cachedPath)
		{
			// cachedPath is the path the caller gave.
			cachedPath = path;
			return OpenBrowser(signature, path, filter, (BrowserOpenMode)mode, out nItemCount, out dirToken);
		}

		public int WildcardSearch(string signature, string path, string filter, out int nItemCount, out string dirToken)
		{
			// Same as CachePath, with the mode fixed to CE_DIR_SEARCH.
			return OpenBrowser(signature, path, filter, BrowserOpenMode.CE_DIR_SEARCH, out nItemCount, out dirToken);
		}

		public int GetNumTableConfigs(string signature, out int nItemCount)
		{
			IList<ITableConfig> configs = null;
			int result = Call(() => (configs = mService.GetTableConfigs()) != null);
			nItemCount = configs == null ? 0 : configs.Count;
			return result;
		}

		public int SetSelectedTableConfig(string signature, string strName, out int nItemSelected)
		{
			IList<ITableConfig> configs = null;
			// The selection must succeed before the list is read again, and the index is looked up
			// by exact, case-sensitive name. A failed call or an unknown name gives -1.
			int result = Call(() => mService.SelectTableConfig(strName) && (configs = mService.GetTableConfigs()) != null);
			nItemSelected = configs == null ? -1 : configs.Select(c => c.Name).ToList().IndexOf(strName);
			return result;
		}

		public int GetTableConfigs(string signature, out INmbTableConfigs[] columns, out int nCount)
		{
			IList<ITableConfig> configs = null;
			int result = Call(() => (configs = mService.GetTableConfigs()) != null);
			columns = Map(configs, c => (INmbTableConfigs)new NmbDetailConfigs(c));
			nCount = columns.Length;
			return result;
		}

		public int GetDetailInfo(string dirToken, string entryName, int Row, int Col, out string label, out long value)
		{
			string cell = null;
			int result = Call(() => (cell = mService.GetCellValue(dirToken, entryName, Row, Col)) != null);
			long number;
			label = cell;
			// The label is the raw cell text, and the value is its invariant integer parse: "42"
			// gives 42, while "4.2" or a null cell gives 0.
			value = long.TryParse(cell, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? number : 0;
			return result;
		}

		public int GetDetailInfo2(string dirToken, string entryName, int Row, int Col, out string label, out object value)
		{
			string cell = null;
			object cellValue = null;
			// GetCellValue2 answers the display text and the typed value separately; a null text
			// counts as failure.
			int result = Call(() => (cell = mService.GetCellValue2(dirToken, entryName, Row, Col, out cellValue)) != null);
			label = cell;
			value = cellValue;
			return result;
		}

		public int ClaimName(string signature, ref string fullObjectName)
		{
			return Internal;
		}

		public int RegisterWS(string signature, ref string cache, ref string root, ref string displayString)
		{
			// Only stores the root for the path helpers below and always answers NE_SUCCESS; the
			// ref values are left unchanged.
			mRoot = root;
			return Success;
		}

		public int GetUIInfo(string signature, string path, out string info, out string type, out string label)
		{
			info = type = label = string.Empty;
			return Internal;
		}

		public int GetSubclass(string objname, out string subclass)
		{
			AppItemInfo item;
			int result = ItemByPath(objname, out item);
			// A failed lookup leaves the item null, so the subclass is an empty string.
			subclass = Text(item, AttrIndex.SubType);
			return result;
		}

		public int OpenTransaction()
		{
			return Call(mService.OpenTransaction);
		}

		public int AddTransHint(string signature, int[] nTypeModeRetrConfl, int nCount, string text, string objName)
		{
			return Call(() => mService.AddTransHint(signature, nTypeModeRetrConfl, text, objName));
		}

		public int TestTransaction(out TransactionMessageStruct[] errors, out int nCount)
		{
			List<TransactionMessage> messages = null;
			int result = Call(() => mService.TestTransaction(out messages));
			// The messages are mapped even when the test fails, so the caller sees why it failed.
			errors = Map(messages, Message);
			nCount = errors.Length;
			return result;
		}

		public int GetItemTreeByPath(string objName, out ProductItemStruct[] model, out DependencyAsStoredStruct[] deps, out int nCountDeps, out InstanceAsStoredStruct[] insts, out int nCountInst)
		{
			AppItemInfo root = null;
			AppItemInfo[] depList = null, instList = null;
			int result = Call(() => (root = mService.GetItemTreeByPath(objName, out depList, out instList)) != null);
			// model holds at most one element, the tree's root item.
			model = root == null ? new ProductItemStruct[0] : new[] { Product(root) };
			deps = Map(depList, d => new DependencyAsStoredStruct { mName = Text(d, AttrIndex.NameExt), mType = Text(d, AttrIndex.SubType), mLibName = Text(d, AttrIndex.LibraryName), mAsStoredName = Text(d, AttrIndex.AsStoredName) });
			nCountDeps = deps.Length;
			insts = Map(instList, i => new InstanceAsStoredStruct { mName = Text(i, AttrIndex.NameExt), mAsStoredName = Text(i, AttrIndex.AsStoredName) });
			nCountInst = insts.Length;
			return result;
		}

		public int CloseTransaction(bool bCommit, out TransactionMessageStruct[] errors, out int nCount)
		{
			List<TransactionMessage> messages = null;
			// The commit or abort is chosen by bCommit, and the agent's messages are returned in
			// both cases.
			int result = Call(() => bCommit ? mService.CommitTransaction(out messages) : mService.AbortTransaction(out messages));
			errors = Map(messages, Message);
			nCount = errors.Length;
			return result;
		}

		public int OpenForRead(string objName, out string fileName, int nTypeOfFile)
		{
			string file = null;
			int result = Call(() => (file = mService.OpenForRead(objName, (ContentType)nTypeOfFile)) != null);
			fileName = file;
			return result;
		}

		public int OpenForWrite(string objName, out string fileName, int nTypeOfFile)
		{
			string file = null;
			int result = Call(() => (file = mService.OpenForWrite(objName, (ContentType)nTypeOfFile)) != null);
			fileName = file;
			return result;
		}

		public int IsFailedToOpen(string fileName, int mode)
		{
			// Answers 1 or 0 for COM instead of a bool.
			return mFailedToOpen.Contains(Tuple.Create(fileName, mode)) ? 1 : 0;
		}

		public void AddToFailedToOpen(string fileName, int mode)
		{
			mFailedToOpen.Add(Tuple.Create(fileName, mode));
		}

		/// <summary>
		/// Compares with the root RegisterWS kept, ignoring case and a trailing separator.
		/// </summary>
		public bool IsRootPath(string signature, string strPath)
		{
			// A trailing "C:\Work\" matches "c:\work". A null root or a null path gives false.
			return mRoot != null && strPath != null && string.Equals(TrimSeparator(mRoot), TrimSeparator(strPath), StringComparison.OrdinalIgnoreCase);
		}

		public string MakeFullName(string signature, string strPath)
		{
			// A relative path is joined to the root, so root "C:\ws" and "a\b" give "C:\ws\a\b". A
			// rooted path, or no root, gives the path unchanged.
			return mRoot == null || Path.IsPathRooted(strPath) ? strPath : Path.Combine(mRoot, strPath);
		}

		public string GetRootDir(string signature, string strPath)
		{
			return mRoot;
		}

		public string LibrarySearch(string signature, string dirname, string in_entry, string inst_name)
		{
			string found = null;
			// The status is discarded; a failed or empty search returns null.
			Call(() => (found = mService.LibrarySearch(dirname, in_entry, inst_name)) != null);
			return found;
		}

		public int GetTimeStamp(string objname, out int nLastAccess, out int nLastModified, out int nLastStatus)
		{
			AppItemInfo item = null;
			// An empty name skips the agent and answers NE_INTERNAL. With a null item, both times
			// read as 0.
			int result = string.IsNullOrEmpty(objname) ? Internal : ItemByPath(objname, out item);
			nLastAccess = Number(item, AttrIndex.UnixLocalTime);
			nLastModified = Number(item, AttrIndex.TimeStamp);
			// The status is eEmptyName for an empty name, eDosntExist when no item came back and
			// eTimeStampOK otherwise.
			nLastStatus = (int)(string.IsNullOrEmpty(objname) ? ComTimeStampStatus.eEmptyName : item == null ? ComTimeStampStatus.eDosntExist : ComTimeStampStatus.eTimeStampOK);
			return result;
		}

		/// <summary>
		/// The UNI_ACCESS_ modes ask the agent parameter of that name; the others ask whether the
		/// item exists and, for CE_ACCESS_WRITE, is not read-only.
		/// </summary>
		public int GetAccess(string name, int nMode)
		{
			GetAccessMode mode = (GetAccessMode)nMode;
			// Modes from UNI_ACCESS_ADDFILE upward are parameter queries. The enum member's name
			// is the parameter name, and access is granted only when the value equals the name of
			// ParameterNames.YES.
			if (mode >= GetAccessMode.UNI_ACCESS_ADDFILE)
			{
				string value = null;
				return Call(() => mService.GetParameter(mode.ToString(), ref value) && value == ParameterNames.YES.ToString());
			}
			AppItemInfo item;
			bool exists = ItemByPath(name, out item) == Success;
			// A missing item reads as status 0, so it is never read-only; existence alone decides
			// access then.
			bool readOnly = ((ItemInfoStatus)Number(item, AttrIndex.Status)).HasFlag(ItemInfoStatus.isReadOnly);
			// For a read-only item, CE_ACCESS_WRITE gives NE_INTERNAL while a read mode gives
			// NE_SUCCESS.
			return exists && !(readOnly && mode.HasFlag(GetAccessMode.CE_ACCESS_WRITE)) ? Success : Internal;
		}

		public int FileOperation(int nAction, string name)
		{
			return Call(() => mService.FileOperation((FileOperationActions)nAction, name));
		}

		public int GetFromDirMap(string dirToken, int index, out ProductItemStruct[] model)
		{
			AppItemInfo item = null;
			// The lambda assigns but answers no bool, so Call succeeds unless the agent throws.
			int result = Call(() => item = mService.GetItemByIndx(dirToken, index));
			model = item == null ? new ProductItemStruct[0] : new[] { Product(item) };
			// An index past the listing's end comes back as a null item and is reported as
			// NE_OUTRANGE with an empty model.
			return result == Success && item == null ? (int)ComNimbusError.NE_OUTRANGE : result;
		}

		public void FreeDirMap(string dirToken)
		{
			Call(() => mService.CloseBrowser(dirToken));
		}

		public int GetAutoNumber(int numModels, out string[] autoNumberArray)
		{
			string[] names = null;
			int result = Call(() => (names = mService.GetAutoNumber(numModels)) != null);
			autoNumberArray = names ?? new string[0];
			return result;
		}

		public int SetContentHints(string objName, string model, int type, int retr)
		{
			return Call(() => mService.SetContentHints(objName, model, (SecondaryDepType)type, (RetrFileMode)retr));
		}

		public int ReleaseContentHints(string objName)
		{
			return Call(() => mService.ReleaseContentHints(objName));
		}

		public int SynchronizeContent()
		{
			return Call(mService.SynchronizeContent);
		}

		public void FreeFile(string fileToken)
		{
			// Closes the file token through the agent's FileClose operation; the result is
			// discarded.
			Call(() => mService.FileOperation(FileOperationActions.FileClose, fileToken));
		}

		public int SrvConn_GetStatus(string serverName, string serverUrl, out int connect, out int sync)
		{
			int status = 0;
			// Call succeeds unless GetSyncStatus throws; sync is 0 when it throws.
			int result = Call(() => status = mService.GetSyncStatus());
			// The connection state comes from the service's type, not from the agent: offline
			// while on the placeholder, connected otherwise.
			connect = (int)(mService is DummyAppService ? NmbSrvConnState.SRV_STATUS_OFFLINE : NmbSrvConnState.SRV_STATUS_CONNECTED);
			sync = status;
			return result;
		}

		/// <summary>
		/// Switches the agent's mode when connect names the other SyncMode, then answers the mode.
		/// </summary>
		public int SetGetSyncOnDemand(string serverName, string serverUrl, ref int connect)
		{
			int wanted = connect, mode = connect;
			int result = Call(() =>
			{
				// The mode is switched only when connect names a defined SyncMode that differs
				// from the current one. An undefined value changes nothing, but connect still
				// receives the current mode.
				if (Enum.IsDefined(typeof(SyncMode), wanted) && wanted != mService.GetSyncDemandMode())
				{
					mService.ChangeSyncDemandMode();
				}
				mode = mService.GetSyncDemandMode();
				return true;
			});
			connect = mode;
			return result;
		}

		public int CreateVersion(string signature, ProductItemStruct[] model, ProductItemStruct[] dependencesList, int nDepCount, ProductItemStruct[] instancesList, int nInstCount)
		{
			// Only the first model entry is sent, and its path is the target. The counts are
			// ignored in favour of the array lengths, and an empty model array throws inside Call,
			// which answers NE_INTERNAL.
			return Call(() => mService.CreateVersion(model[0].mPath, Item(model[0]), Map(dependencesList, Item), Map(instancesList, Item)));
		}

		public int GetSystemAttributesJ03(string objName, out INmbParameterJ03[] attrArray, out int nCount)
		{
			NmbProeParam[] attrs = null;
			int result = Call(() => mService.GetSystemParam(objName, out attrs));
			attrArray = Map(attrs, a => (INmbParameterJ03)new NmbParameterJ03(a));
			nCount = attrArray.Length;
			return result;
		}

		public int GetVersionFormatString(string objName, out string pattern)
		{
			pattern = string.Empty;
			return Internal;
		}

		public int GetModelStateInfoJ03(string wsName, string modelName, out int state)
		{
			AppItemInfo item;
			int result = ItemByPath(modelName, out item);
			// 0 means no item was found, 2 means the item carries the Ptc_Modified attribute, and
			// 1 means it was found without it.
			state = item == null ? 0 : item.IsAvailable(AttrIndex.Ptc_Modified) ? 2 : 1;
			return result;
		}

		public int ServerSynchronize(long options, out string[] outErrors, out int nErrors)
		{
			int result = Call(mService.SynchronizeContent);
			// A failed synchronization returns exactly one error string, the agent's last error
			// message.
			outErrors = result == Success ? new string[0] : new[] { LastError() };
			nErrors = outErrors.Length;
			return result;
		}

		public int ServerObjectsLock(string[] names, long nNames, long options, out string[] outErrors, out int nErrors)
		{
			AppItemInfo[] answers = null;
			// options is cast to TypeOfLock. The output lists one conflict message for each answer
			// that carries one.
			int result = Call(() => mService.LockItems(Map(names, Item), (TypeOfLock)options, out answers));
			outErrors = Conflicts(answers);
			nErrors = outErrors.Length;
			return result;
		}

		public int ServerObjectsUnlock(string[] names, long nNames, long options, out string[] outErrors, out int nErrors)
		{
			AppItemInfo[] answers = null;
			int result = Call(() => mService.UnlockItems(Map(names, Item), (TypeOfLock)options, out answers));
			outErrors = Conflicts(answers);
			nErrors = outErrors.Length;
			return result;
		}

		public int ServerObjectIsLocked(string name, out int status)
		{
			AppItemInfo[] answers = null;
			AppItemInfo message = null;
			int result = Call(() => mService.GetItemsStatus(new[] { Item(name) }, TypeOfStatus.LockStatus, out answers, out message));
			object lockStatus = answers?.FirstOrDefault()?[AttrIndex.LockStatus];
			// When no answer or no LockStatus attribute comes back, the status is
			// RTA_MSI_STATUS_UNSET.
			status = lockStatus == null ? (int)NmbRtaMsiLocks.RTA_MSI_STATUS_UNSET : Convert.ToInt32(lockStatus, CultureInfo.InvariantCulture);
			return result;
		}

		public int GetModifyStatusInterface(int whereCalled, string activeWS, ModelStampVersStruct[] ModelNames, int nModel, out string token, out string message,
			out ModifyStatusInfoStruct[] info, out int nInfo, out ModifyStatusActionStruct[] actions, out int nAction)
		{
			token = message = string.Empty;
			info = new ModifyStatusInfoStruct[0];
			actions = new ModifyStatusActionStruct[0];
			nInfo = nAction = 0;
			return Internal;
		}

		public int MsiApply(string token, out ModelStampStatusStruct[] attrArray, out int nCount)
		{
			attrArray = new ModelStampStatusStruct[0];
			nCount = 0;
			return Internal;
		}

		public void MsiFree(string token)
		{
		}

		public int MsaDoIt(string token, long oldMsaVer, ref long doitMsaVer)
		{
			return Internal;
		}

		public int SetContext(string signature, ref string path)
		{
			// The path is copied into a local because a lambda cannot capture a ref parameter; the
			// same pattern recurs below.
			string context = path;
			return Call(() => mService.SetContext(context));
		}

		public int GetDefaultTableConfig(string signature, ref string defaultTableConfig)
		{
			string name = null;
			int result = Call(() => (name = mService.GetDefaultTableConfig()) != null);
			// A null answer keeps the caller's value.
			defaultTableConfig = name ?? defaultTableConfig;
			return result;
		}

		public int GetDefaultSaveLocation(string signature, ref string defaultSaveLocation)
		{
			string location = null;
			// Uses the server name and URL stored by Init, not those given to Connect.
			int result = Call(() => (location = mService.GetDefaultSaveLocation(mServerName, mSiteUrl)) != null);
			defaultSaveLocation = location ?? defaultSaveLocation;
			return result;
		}

		public int GetServerFolderPageUrl(string signature, ref string pathInUrlOut)
		{
			string path = pathInUrlOut, url = null;
			int result = Call(() => (url = mService.GetServerFolderPageUrl(path)) != null);
			pathInUrlOut = url ?? pathInUrlOut;
			return result;
		}

		public int Disconnect(string serverName, ref string siteUrl)
		{
			// An UnBindFromAgent answer of Guid.Empty counts as failure.
			return Call(() => mService.UnBindFromAgent(mServerInfo, mAppInfo, mUserInfo, mSession) != Guid.Empty);
		}

		public int SynchronizeAndLockCache(out string[] outChangedModels, out int nChangedModels)
		{
			outChangedModels = new string[0];
			nChangedModels = 0;
			return Internal;
		}

		public int UnLockCache()
		{
			return Internal;
		}

		public int GetRenameInfos(out RenameInfoStruct[] renameInfos, out int nRenamed)
		{
			AppRenameInfo[] infos = null;
			int result = Call(() => mService.GetRenameInfos(out infos));
			renameInfos = Map(infos, i => new RenameInfoStruct { mOldName = i.OldName, mNewName = i.NewName });
			nRenamed = renameInfos.Length;
			return result;
		}

		public int ClearRenameInfos()
		{
			return Call(mService.ClearRenameInfos);
		}

		public int AcknowledgeProEModelState(string[] names, long nNames, long nModelState)
		{
			return Call(() => mService.AcknowledgeModelState(Map(names, Item), (ModelStatusType)nModelState));
		}

		public int GetRTAInfo(long TypeOfInfoRequested, string[] names, long nNames, int[] in_ModelTimeStamp, int nCount, out string[] outNames, out int nOutNames)
		{
			AppItemInfo[] answers = null;
			// Timestamps are matched to names by position; names beyond the timestamp array are
			// sent without a TimeStamp.
			int result = Call(() => mService.GetRTAInfo((RTAInfoType)TypeOfInfoRequested, With(Map(names, Item), AttrIndex.TimeStamp, in_ModelTimeStamp), out answers));
			outNames = Map(answers, a => Text(a, AttrIndex.NameExt));
			nOutNames = outNames.Length;
			return result;
		}

		public int RenameServerObjects(long nCount, string[] oldNames, string[] newNames, string[] commonNames, long nCommonNames)
		{
			// Common names are set by position on the new-name items only.
			return Call(() => mService.RenameServerObjects(Map(oldNames, Item), With(Map(newNames, Item), AttrIndex.PtcCommonName, commonNames)));
		}

		public int SetContentHints2(string objName, string model, int type, int retr)
		{
			return Call(() => mService.SetContentHints2(objName, model, (SecondaryDepType)type, (RetrFileMode)retr));
		}

		public int OpenForRead2(string objName, out string fileName, int nTypeOfFile, out string errorMsg, out int errorCode)
		{
			string file = null;
			errorCode = Call(() => mService.OpenForRead2(objName, (ContentType)nTypeOfFile, out file));
			fileName = file;
			// The error text is fetched only on failure; on success it is an empty string.
			errorMsg = errorCode == Success ? string.Empty : LastError();
			return errorCode;
		}

		public int SubscribeToModelChange(bool bSubscUnsubsc, long nChangeType, string[] names, long nNames)
		{
			return Call(() => mService.SubscribeToModelChange(bSubscUnsubsc, (RTAMdlChangeType)nChangeType, Map(names, Item)));
		}

		public int GetParameter(string paramName, ref string paramValue)
		{
			string value = paramValue;
			int result = Call(() => mService.GetParameter(paramName, ref value));
			paramValue = value;
			return result;
		}

		public int SetParameter(string paramName, ref string paramValue)
		{
			string value = paramValue;
			int result = Call(() => mService.SetParameter(paramName, ref value));
			paramValue = value;
			return result;
		}

		public int GetModifiedModelInfo(string token, out ModifiedModelInfo[] infos, out int nCount)
		{
			AppItemInfo[] models = null;
			int result = Call(() => mService.GetModifiedModelInfo(token, out models));
			infos = Map(models, Modified);
			nCount = infos.Length;
			return result;
		}

		public int GetChangedModels(long nChangeType, ModelStampVersStruct[] ModelNames, int nModel, out ModifiedModelInfo[] infos, out int nCount)
		{
			AppItemInfo[] changed = null;
			int result = Call(() => mService.GetChangedModels((RTAMdlChangeType)nChangeType, Map(ModelNames, Item), out changed));
			infos = Map(changed, Modified);
			nCount = infos.Length;
			return result;
		}

		public int LibraryBatchSearch(string signature, string path, long nCount, string[] trgtNames, string[] instNames, out string[] fullName, out int fullNameSize)
		{
			string[] found = null;
			bool ok = false;
			// Both the call's answer and ok must be true for NE_SUCCESS; the names found are
			// returned even on failure.
			int result = Call(() => mService.LibraryBatchSearch(path, trgtNames, instNames, out found, out ok) && ok);
			fullName = found ?? new string[0];
			fullNameSize = fullName.Length;
			return result;
		}

		public int AddTransHint2(string signature, int[] nTypeModeRetrConfl, int nCount, string text, string objName)
		{
			bool succeed;
			// Only the call's answer decides the result; succeed is not consulted.
			return Call(() => mService.AddTransHint2(signature, nTypeModeRetrConfl, text, objName, out succeed));
		}

		public int GetGlobalParamDefSetL03(out string[] toolTips, out int nToolTipCount, out NmbParameterDefStructL03[] attrArray, out int nCount)
		{
			bool ok = false;
			string[] tips = null;
			AppValueL03Def[] definitions = null;
			int result = Call(() => mService.GetGlobalParamDefSetL03(out ok, out tips, out definitions) && ok);
			toolTips = tips ?? new string[0];
			nToolTipCount = toolTips.Length;
			attrArray = Map(definitions, d => new NmbParameterDefStructL03 { mName = d._name, mLabel = d._label, mDescription = d._description, mType = (int)d._type, mClass = (int)d._pClass });
			nCount = attrArray.Length;
			return result;
		}

		public int GetTransParamSetL03(string objName, out NmbValueL03Name[] attrArray, out int nCount)
		{
			AppItemInfo item;
			int result = ItemByPath(objName, out item);
			// When the TransientParam attribute is absent or of another type, the as cast gives
			// null and the result is an empty array.
			attrArray = Map(item?[AttrIndex.TransientParam] as NmbTransientParam[], p => new NmbValueL03Name { mName = p.Name, mValue = p.Value.Value, mType = (int)p.Value.Type });
			nCount = attrArray.Length;
			return result;
		}

		public int GetBrowserItemsEx2(string signature, string path, string filter, int mode, out DetailsInfoStructEx2[] items, out int nItemsCount)
		{
			AppItemInfo[] found = null;
			string[][] details = null;
			object[][] values = null;
			bool ok = false;
			int result = Call(() =>
			{
				BrowserOpenRes browser;
				// OpenBrowser2 reports success as a bool instead of through a null token.
				if (!mService.OpenBrowser2(signature, path, filter, (BrowserOpenMode)mode, out browser))
				{
					return false;
				}
				// Both the read and ok must be true. Values are kept parallel to found, like
				// details.
				bool read = mService.GetBrowserItems2(browser.Token, 0, out found, out details, out values, out ok) && ok;
				mService.CloseBrowser(browser.Token);
				return read;
			});
			items = Map(found, (item, i) => new DetailsInfoStructEx2 { mName = Text(item, AttrIndex.NameExt), mStatus = Number(item, AttrIndex.Status), mDetails = details?[i], mPath = Text(item, AttrIndex.Path), mValues = values?[i] });
			nItemsCount = items.Length;
			return result;
		}

		public int GetNumTableConfigs2(string signature, out int nItemCount)
		{
			IList<ITableConfig> configs = null;
			// Unlike GetNumTableConfigs, the agent's bool answer decides success, and the count is
			// 0 when no list came back.
			int result = Call(() => mService.GetTableConfigs2(out configs));
			nItemCount = configs == null ? 0 : configs.Count;
			return result;
		}

		public int CacheModels3(int numofModels, string[] modelNames)
		{
			return Call(() => mService.CacheModels3(numofModels, modelNames));
		}

		public int SubscribeToModelChange3(bool bSubscUnsubsc, long nChangeType, string[] names, long nNames)
		{
			bool ok = false;
			// NE_SUCCESS requires both the call's answer and ok.
			return Call(() => mService.SubscribeToModelChange3(bSubscUnsubsc, (RTAMdlChangeType)nChangeType, Map(names, Item), out ok) && ok);
		}

		public int GetChangedModels3(long nChangeType, ModelStampVersStruct[] ModelNames, int nModel, out ModifiedModelInfo[] infos, out int nCount)
		{
			AppItemInfo[] changed = null;
			bool ok = false;
			int result = Call(() => mService.GetChangedModels3((RTAMdlChangeType)nChangeType, Map(ModelNames, Item), out changed, out ok) && ok);
			infos = Map(changed, Modified);
			nCount = infos.Length;
			return result;
		}
	}
}
