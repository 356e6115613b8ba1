// Stand-in for the agent, the server that the connector reaches by WCF over named pipes. Mono's
// WCF runs neither that transport nor a host for the IAppService3 contract, and no package serves
// them, so this plain in-process class answers the contract instead. Its content is a folder it is
// given: every answer is computed from the call and that folder, and paired calls share state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ExternalInterface;

namespace Stubs
{
	public class StandInAgent : IAppService3
	{
		static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		readonly string _folder;
		readonly HashSet<Guid> _sessions = new HashSet<Guid>();
		readonly Dictionary<string, List<string>> _browsers = new Dictionary<string, List<string>>();
		readonly List<ITableConfig> _configs = new List<ITableConfig>();
		string _selectedConfig;
		List<TransactionMessage> _transaction;
		readonly HashSet<string> _openFiles = new HashSet<string>();
		readonly HashSet<string> _modified = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<string, TypeOfLock> _locks = new Dictionary<string, TypeOfLock>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<string, int> _versions = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<string, string> _parameters = new Dictionary<string, string>();
		readonly Dictionary<string, RTAMdlChangeType> _subscriptions = new Dictionary<string, RTAMdlChangeType>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<string, int> _subscribedStamps = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
		readonly List<AppRenameInfo> _renames = new List<AppRenameInfo>();
		SyncMode _syncMode = SyncMode.AutoSync;
		int _lastAutoNumber;

		public StandInAgent(string folder)
		{
			_folder = Path.GetFullPath(folder);
			var details = new BaseTableConfig("Details", "Name, size and time");
			details.AddColumn("Name", "Name", TableConfigColumnType.PDC_FILENAME);
			details.AddColumn("Size", "Size", 10, TableConfigColumnType.PDC_SIZE_T);
			details.AddColumn("Modified", "Modified", TableConfigColumnType.PDC_TIME_T);
			var brief = new BaseTableConfig("Brief", "Name only");
			brief.AddColumn("Name", "Name", TableConfigColumnType.PDC_FILENAME);
			_configs.Add(details);
			_configs.Add(brief);
			_selectedConfig = details.Name;
			_parameters[ParameterNames.LastErrorMessage.ToString()] = string.Empty;
			foreach (var access in new[] { ParameterNames.UNI_ACCESS_ADDFILE, ParameterNames.UNI_ACCESS_DELETEFILE, ParameterNames.UNI_ACCESS_WILDCARDSEARCH, ParameterNames.UNI_ACCESS_RENAMEFILE })
			{
				_parameters[access.ToString()] = ParameterNames.YES.ToString();
			}
		}

		#region The folder

		string Full(string path)
		{
			return Path.Combine(_folder, path ?? string.Empty);
		}

		bool Exists(string name)
		{
			return File.Exists(Full(name)) || Directory.Exists(Full(name));
		}

		static string NameOf(AppItemInfo item)
		{
			return (string)item[AttrIndex.NameExt];
		}

		static int UnixTime(DateTime utc)
		{
			return (int)(utc - Epoch).TotalSeconds;
		}

		static int Stamp(string full)
		{
			return UnixTime(File.GetLastWriteTimeUtc(full));
		}

		bool Fail(string message)
		{
			_parameters[ParameterNames.LastErrorMessage.ToString()] = message;
			return false;
		}

		static AppItemInfo Named(string name)
		{
			var item = new AppItemInfo();
			item[AttrIndex.NameExt] = name;
			return item;
		}

		/// <summary>
		/// The item of a name in the folder, or a bare item with only the name when it is not there.
		/// </summary>
		AppItemInfo Answer(string name)
		{
			return Item(Full(name)) ?? Named(name);
		}

		AppItemInfo Item(string full)
		{
			bool folder = Directory.Exists(full);
			if (!folder && !File.Exists(full))
			{
				return null;
			}
			var info = new FileInfo(full);
			string name = info.Name;
			bool locked = _locks.ContainsKey(name);
			var status = (folder ? ItemInfoStatus.isFolder : ItemInfoStatus.noStatus)
				| (!folder && info.IsReadOnly ? ItemInfoStatus.isReadOnly : ItemInfoStatus.noStatus)
				| (locked ? ItemInfoStatus.isLocked | ItemInfoStatus.isLockOwner : ItemInfoStatus.noStatus);
			int version;
			_versions.TryGetValue(name, out version);
			AppItemInfo item = Named(name);
			item[AttrIndex.Name] = Path.GetFileNameWithoutExtension(name);
			item[AttrIndex.Ext] = info.Extension.TrimStart('.');
			item[AttrIndex.Path] = full;
			item[AttrIndex.LibraryName] = info.Directory.Name;
			item[AttrIndex.AsStoredName] = name;
			item[AttrIndex.SubType] = folder ? "folder" : info.Extension.TrimStart('.');
			item[AttrIndex.TimeStamp] = Stamp(full);
			item[AttrIndex.UnixLocalTime] = UnixTime(File.GetLastAccessTimeUtc(full));
			item[AttrIndex.Status] = status;
			item[AttrIndex.LockStatus] = locked ? NmbRtaMsiLocks.RTA_MSI_STATUS_HARDLOCK : NmbRtaMsiLocks.RTA_MSI_STATUS_UNLOCKED;
			item[AttrIndex.Version] = version.ToString(CultureInfo.InvariantCulture);
			item[AttrIndex.ContentSize] = folder ? 0 : (int)info.Length;
			if (_modified.Contains(name))
			{
				item[AttrIndex.Ptc_Modified] = true;
			}
			item[AttrIndex.TransientParam] = new[] {
				new NmbTransientParam(GlobalParameters.PTC_MODIFIED, NmbValueTypes.ND_VT_Bool, _modified.Contains(name)),
				new NmbTransientParam(GlobalParameters.PTC_PP_LOCKED_BY_ME, NmbValueTypes.ND_VT_Bool, locked) };
			return item;
		}

		object Cell(string full, string column)
		{
			switch (column)
			{
				case "Name":
					return Path.GetFileName(full);
				case "Size":
					return File.Exists(full) ? new FileInfo(full).Length : 0L;
				case "Modified":
					return Stamp(full);
			}
			return null;
		}

		ITableConfig Config(string name)
		{
			return _configs.FirstOrDefault(c => c.Name == name);
		}

		bool Rows(string browserId, int nStartFrom, ITableConfig config, out AppItemInfo[] items, out string[][] details, out object[][] values)
		{
			List<string> entries;
			items = null;
			details = null;
			values = null;
			if (browserId == null || !_browsers.TryGetValue(browserId, out entries))
			{
				return false;
			}
			List<string> page = entries.Skip(nStartFrom).ToList();
			items = page.Select(Item).ToArray();
			values = page.Select(e => config.Columns.Select(c => Cell(e, c.Name)).ToArray()).ToArray();
			details = values.Select(row => row.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)).ToArray()).ToArray();
			return true;
		}

		string Entry(string browserId, string name, int row)
		{
			List<string> entries;
			if (browserId == null || !_browsers.TryGetValue(browserId, out entries))
			{
				return null;
			}
			return string.IsNullOrEmpty(name) ? entries.ElementAtOrDefault(row)
				: entries.FirstOrDefault(e => Path.GetFileName(e).Equals(name, StringComparison.OrdinalIgnoreCase));
		}

		TransactionMessage Hint(string text, string objName)
		{
			return string.IsNullOrEmpty(objName) || Exists(objName)
				? new TransactionMessage(text, TransMsgType.INFO, objName)
				: new TransactionMessage(objName + " is not in the folder", TransMsgType.ERROR, objName);
		}

		RTAMdlChangeType Change(AppItemInfo model)
		{
			string name = NameOf(model);
			if (!Exists(name))
			{
				return RTAMdlChangeType.RTA_MDL_CHANGE_TYPE_DELETED;
			}
			int stamp = model.IsAvailable(AttrIndex.TimeStamp) ? Convert.ToInt32(model[AttrIndex.TimeStamp]) : _subscribedStamps[name];
			return Stamp(Full(name)) != stamp ? RTAMdlChangeType.RTA_MDL_CHANGE_TYPE_MODIFIED : RTAMdlChangeType.NoChange;
		}

		AppItemInfo Changed(AppItemInfo model, RTAMdlChangeType change)
		{
			string name = NameOf(model);
			AppItemInfo item = Answer(name);
			item[AttrIndex.ConflictMessage] = string.Format("{0} was {1}", name, change == RTAMdlChangeType.RTA_MDL_CHANGE_TYPE_DELETED ? "deleted" : "modified");
			item[AttrIndex.RTAMdlChangeType] = change;
			item[AttrIndex.ChangeTime] = Exists(name) ? Stamp(Full(name)) : UnixTime(DateTime.UtcNow);
			item[AttrIndex.ChangeOwner] = Environment.UserName;
			item[AttrIndex.StatusString] = change.ToString();
			return item;
		}

		#endregion

		#region IAppService Members

		public Guid BindToAgent(ServerInfo serverInfo, AuthoringAppInfo appInfo, UserInfo userInfo, Guid sessionId)
		{
			Guid session = sessionId == Guid.Empty ? Guid.NewGuid() : sessionId;
			_sessions.Add(session);
			return session;
		}

		public Guid UnBindFromAgent(ServerInfo serverInfo, AuthoringAppInfo appInfo, UserInfo userInfo, Guid sessionId)
		{
			return _sessions.Remove(sessionId) ? sessionId : Guid.Empty;
		}

		public string OpenForRead(string path, ContentType cntntType)
		{
			string full = Full(path);
			if (!File.Exists(full))
			{
				Fail(path + " is not in the folder");
				return null;
			}
			_openFiles.Add(full);
			return full;
		}

		public string OpenForWrite(string modelToSave, ContentType cntntType)
		{
			string full = Full(modelToSave);
			_openFiles.Add(full);
			_modified.Add(Path.GetFileName(full));
			return full;
		}

		public AppItemInfo GetItemByPath(string path)
		{
			return Item(Full(path));
		}

		/// <summary>
		/// The dependencies are the files that the model's lines name; the instances are the files
		/// beside it named after it: a.prt has the instances a_*.prt.
		/// </summary>
		public AppItemInfo GetItemTreeByPath(string path, out AppItemInfo[] depList, out AppItemInfo[] instList)
		{
			string full = Full(path);
			depList = instList = new AppItemInfo[0];
			if (!File.Exists(full))
			{
				return null;
			}
			depList = File.ReadAllLines(full).Select(l => l.Trim()).Where(l => l.Length > 0 && File.Exists(Full(l))).Select(l => Item(Full(l))).ToArray();
			instList = Directory.GetFiles(Path.GetDirectoryName(full), Path.GetFileNameWithoutExtension(full) + "_*" + Path.GetExtension(full)).Select(Item).ToArray();
			return Item(full);
		}

		public bool SetContext(string path)
		{
			return Directory.Exists(Full(path)) || Fail(path + " is not a folder");
		}

		public bool OpenTransaction()
		{
			if (_transaction != null)
			{
				return Fail("A transaction is open already");
			}
			_transaction = new List<TransactionMessage>();
			return true;
		}

		public bool AbortTransaction(out List<TransactionMessage> list)
		{
			list = _transaction ?? new List<TransactionMessage>();
			bool open = _transaction != null;
			_transaction = null;
			return open;
		}

		public bool CommitTransaction(out List<TransactionMessage> list)
		{
			bool ok = TestTransaction(out list);
			_transaction = null;
			return ok;
		}

		public bool TestTransaction(out List<TransactionMessage> list)
		{
			list = new List<TransactionMessage>(_transaction ?? new List<TransactionMessage>());
			return _transaction != null && list.All(m => m.Type != TransMsgType.ERROR);
		}

		public int GetSyncStatus()
		{
			return (int)(_modified.Count == 0 ? NmbSrvSyncState.SRV_STATUS_SYNCHRONIZED : NmbSrvSyncState.SRV_STATUS_UNSYNCHRONIZED);
		}

		public int GetSyncDemandMode()
		{
			return (int)_syncMode;
		}

		public void ChangeSyncDemandMode()
		{
			_syncMode = _syncMode == SyncMode.AutoSync ? SyncMode.SyncOnDemand : SyncMode.AutoSync;
		}

		public string LibrarySearch(string dirname, string in_entry, string inst_name)
		{
			string dir = Full(dirname);
			return Directory.Exists(dir) ? Directory.GetFiles(dir, in_entry, SearchOption.AllDirectories).FirstOrDefault() : null;
		}

		public string[] GetAutoNumber(int numModels)
		{
			var names = new List<string>();
			while (names.Count < numModels)
			{
				string name = string.Format(CultureInfo.InvariantCulture, "model_{0:D4}", ++_lastAutoNumber);
				if (Directory.GetFiles(_folder, name + ".*").Length == 0)
				{
					names.Add(name);
				}
			}
			return names.ToArray();
		}

		/// <summary>
		/// Fails on the first model that was opened for write but never written.
		/// </summary>
		public bool SynchronizeContent()
		{
			string missing = _modified.FirstOrDefault(n => !File.Exists(Full(n)));
			if (missing != null)
			{
				return Fail(missing + " was not written");
			}
			_modified.Clear();
			return true;
		}

		public bool FileOperation(FileOperationActions nAction, string name)
		{
			string full = Full(name);
			switch (nAction)
			{
				case FileOperationActions.IsVirtualDir:
					return Directory.Exists(full);
				case FileOperationActions.MakeDir:
					Directory.CreateDirectory(full);
					return true;
				case FileOperationActions.RemoveDir:
					if (!Directory.Exists(full))
					{
						return Fail(name + " is not a folder");
					}
					Directory.Delete(full);
					return true;
				case FileOperationActions.RemoveFile:
					if (!File.Exists(full))
					{
						return Fail(name + " is not in the folder");
					}
					File.Delete(full);
					return true;
			}
			return _openFiles.Remove(full);
		}

		public bool CreateVersion(string itemFullPath, AppItemInfo model, AppItemInfo[] depList, AppItemInfo[] instList)
		{
			string name = Path.GetFileName(itemFullPath);
			if (!File.Exists(Full(itemFullPath)))
			{
				return Fail(name + " is not in the folder");
			}
			int version;
			_versions.TryGetValue(name, out version);
			_versions[name] = version + 1;
			_modified.Remove(name);
			return true;
		}

		public IList<ITableConfig> GetTableConfigs()
		{
			return _configs.ToList();
		}

		public bool SelectTableConfig(string tableConfig)
		{
			if (Config(tableConfig) == null)
			{
				return Fail(tableConfig + " is no table config");
			}
			_selectedConfig = tableConfig;
			return true;
		}

		public string GetDefaultTableConfig()
		{
			return _selectedConfig;
		}

		/// <summary>
		/// Lists the folder that browserPath names, entries matching filter; a search lists folders
		/// only.
		/// </summary>
		public BrowserOpenRes OpenBrowser(string protocol, string browserPath, string filter, BrowserOpenMode openMode)
		{
			string dir = Full(browserPath);
			if (!Directory.Exists(dir))
			{
				Fail(browserPath + " is not a folder");
				return new BrowserOpenRes();
			}
			string pattern = string.IsNullOrEmpty(filter) ? "*" : filter;
			bool search = (openMode & BrowserOpenMode.CE_DIR_SEARCH) != 0;
			List<string> entries = (search ? Directory.GetDirectories(dir, pattern) : Directory.GetFileSystemEntries(dir, pattern))
				.OrderBy(e => e, StringComparer.Ordinal).ToList();
			var browser = new BrowserOpenRes(Guid.NewGuid(), entries.Count, search ? BrowserType.SEARCH : BrowserType.DEFAULT);
			_browsers[browser.Token] = entries;
			return browser;
		}

		public bool GetBrowserItems(string browserId, int nStartFrom, ITableConfig tableConfig, out AppItemInfo[] items, out string[][] itemDetails)
		{
			object[][] values;
			return Rows(browserId, nStartFrom, tableConfig ?? Config(_selectedConfig), out items, out itemDetails, out values);
		}

		public AppItemInfo GetItemByIndx(string browserId, int indx)
		{
			List<string> entries;
			if (browserId == null || !_browsers.TryGetValue(browserId, out entries) || indx < 0 || indx >= entries.Count)
			{
				return null;
			}
			return Item(entries[indx]);
		}

		public void CloseBrowser(string browserId)
		{
			if (browserId != null)
			{
				_browsers.Remove(browserId);
			}
		}

		public int GetItemCount(string browserId)
		{
			List<string> entries;
			return browserId != null && _browsers.TryGetValue(browserId, out entries) ? entries.Count : -1;
		}

		/// <summary>
		/// The cell in column col of the selected config, for the entry called name, or the entry
		/// at row when no name is given.
		/// </summary>
		public string GetCellValue(string browserId, string name, int row, int col)
		{
			object value;
			return GetCellValue2(browserId, name, row, col, out value);
		}

		public bool GetItemsStatus(AppItemInfo[] names, TypeOfStatus action, out AppItemInfo[] outInfos, out AppItemInfo message)
		{
			outInfos = names.Select(n => Answer(NameOf(n))).ToArray();
			message = new AppItemInfo();
			return true;
		}

		public bool LockItems(AppItemInfo[] names, TypeOfLock action, out AppItemInfo[] outInfos)
		{
			outInfos = names.Select(n => Named(NameOf(n))).ToArray();
			foreach (AppItemInfo answer in outInfos)
			{
				string name = NameOf(answer);
				if (!Exists(name))
				{
					answer[AttrIndex.ConflictMessage] = name + " is not in the folder";
				}
				else if (_locks.ContainsKey(name))
				{
					answer[AttrIndex.ConflictMessage] = name + " is locked already";
				}
				else
				{
					_locks[name] = action;
				}
			}
			return outInfos.All(i => !i.IsAvailable(AttrIndex.ConflictMessage));
		}

		public bool UnlockItems(AppItemInfo[] names, TypeOfLock action, out AppItemInfo[] outInfos)
		{
			outInfos = names.Select(n => Named(NameOf(n))).ToArray();
			foreach (AppItemInfo answer in outInfos.Where(i => !_locks.Remove(NameOf(i))))
			{
				answer[AttrIndex.ConflictMessage] = NameOf(answer) + " is not locked";
			}
			return outInfos.All(i => !i.IsAvailable(AttrIndex.ConflictMessage));
		}

		public void Ping()
		{
		}

		public bool GetRenameInfos(out AppRenameInfo[] outInfos)
		{
			outInfos = _renames.ToArray();
			return true;
		}

		public bool ClearRenameInfos()
		{
			_renames.Clear();
			return true;
		}

		/// <summary>
		/// Models erased from the CAD session need no more change reports.
		/// </summary>
		public bool AcknowledgeModelState(AppItemInfo[] modelNames, ModelStatusType modelStatus)
		{
			return modelNames.Select(m => _subscriptions.Remove(NameOf(m))).ToList().All(removed => removed);
		}

		public string GetServerFolderPageUrl(string path)
		{
			return new Uri(Full(path)).AbsoluteUri;
		}

		public string GetDefaultSaveLocation(string serverName, string serverUrl)
		{
			return _folder;
		}

		/// <summary>
		/// Answers the models whose given time stamp is not the file's, or whose file is gone.
		/// </summary>
		public bool GetRTAInfo(RTAInfoType type, AppItemInfo[] modelNames, out AppItemInfo[] outNames)
		{
			outNames = modelNames.Where(m => !Exists(NameOf(m)) || Stamp(Full(NameOf(m))) != Convert.ToInt32(m[AttrIndex.TimeStamp] ?? 0))
				.Select(m => Answer(NameOf(m))).ToArray();
			return true;
		}

		public bool Abort()
		{
			return false;
		}

		public void Close()
		{
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
		}

		#endregion

		#region IProeServiceInterface Members

		public bool AddTransHint(string protocol, int[] nTypeModeRetrConfl, string text, string objName)
		{
			if (_transaction == null)
			{
				return Fail("No transaction is open");
			}
			_transaction.Add(Hint(text, objName));
			return true;
		}

		/// <summary>
		/// Hints steer what the real agent fetches; the folder has everything, so they are taken and
		/// not kept.
		/// </summary>
		public void SetContentHints(string objName, string model, SecondaryDepType type, RetrFileMode retr)
		{
		}

		public void ReleaseContentHints(string objName)
		{
		}

		#endregion

		#region IAppService2 Members

		/// <summary>
		/// A subscription keeps the model's time stamp, against which later changes are told.
		/// </summary>
		public bool SubscribeToModelChange(bool bSubscUnsubsc, RTAMdlChangeType type, AppItemInfo[] modelNames)
		{
			foreach (string name in modelNames.Select(NameOf))
			{
				if (!bSubscUnsubsc)
				{
					_subscriptions.Remove(name);
				}
				else if (Exists(name))
				{
					_subscriptions[name] = type;
					_subscribedStamps[name] = Stamp(Full(name));
				}
			}
			return !bSubscUnsubsc || modelNames.All(m => _subscriptions.ContainsKey(NameOf(m))) || Fail("A model is not in the folder");
		}

		public bool GetParameter(string paramName, ref string paramValue)
		{
			string value;
			if (!_parameters.TryGetValue(paramName, out value))
			{
				return false;
			}
			paramValue = value;
			return true;
		}

		public bool SetParameter(string paramName, ref string paramValue)
		{
			_parameters[paramName] = paramValue;
			return true;
		}

		public bool GetModifiedModelInfo(string token, out AppItemInfo[] modelNames)
		{
			return GetChangedModels(RTAMdlChangeType.RTA_MDL_CHANGE_TYPE_ALL_2, new[] { Named(token) }, out modelNames);
		}

		/// <summary>
		/// Of the subscribed models given (all subscribed models when none are given), those whose
		/// change is of a kind both nType and the subscription name.
		/// </summary>
		public bool GetChangedModels(RTAMdlChangeType nType, AppItemInfo[] modelNames, out AppItemInfo[] changedModelNames)
		{
			IEnumerable<AppItemInfo> models = modelNames != null && modelNames.Length > 0 ? modelNames : _subscriptions.Keys.Select(Named);
			changedModelNames = models.Where(m => _subscriptions.ContainsKey(NameOf(m)))
				.Select(m => new { Model = m, Change = Change(m) & nType & _subscriptions[NameOf(m)] })
				.Where(c => c.Change != RTAMdlChangeType.NoChange)
				.Select(c => Changed(c.Model, c.Change)).ToArray();
			return true;
		}

		public bool RenameServerObjects(AppItemInfo[] oldNames, AppItemInfo[] newNames)
		{
			for (int i = 0; i < oldNames.Length; i++)
			{
				string oldName = NameOf(oldNames[i]), newName = NameOf(newNames[i]);
				if (!File.Exists(Full(oldName)) || Exists(newName))
				{
					return Fail(string.Format("{0} cannot become {1}", oldName, newName));
				}
				File.Move(Full(oldName), Full(newName));
				_renames.Add(new AppRenameInfo(oldName, newName));
			}
			return true;
		}

		public bool SetContentHints2(string objName, string model, SecondaryDepType type, RetrFileMode retr)
		{
			return true;
		}

		public bool OpenForRead2(string modelToRead, ContentType cntntType, out string path)
		{
			path = OpenForRead(modelToRead, cntntType);
			return path != null;
		}

		public bool LibraryBatchSearch(string path, string[] trgtNames, string[] instNames, out string[] foolNames, out bool bOK)
		{
			foolNames = trgtNames.Select(n => LibrarySearch(path, n, null)).ToArray();
			bOK = foolNames.All(n => n != null);
			return true;
		}

		public bool AddTransHint2(string protocol, int[] nTypeModeRetrConfl, string text, string objName, out bool bSucceed)
		{
			bSucceed = AddTransHint(protocol, nTypeModeRetrConfl, text, objName);
			return bSucceed;
		}

		public bool GetTableConfigs2(out IList<ITableConfig> configs)
		{
			configs = GetTableConfigs();
			return true;
		}

		public bool GetBrowserItems2(string browserId, int nStartFrom, out AppItemInfo[] items, out string[][] itemDetails, out object[][] itemValues, out bool bSucceed)
		{
			bSucceed = Rows(browserId, nStartFrom, Config(_selectedConfig), out items, out itemDetails, out itemValues);
			return bSucceed;
		}

		public bool OpenBrowser2(string protocol, string browserPath, string filter, BrowserOpenMode openMode, out BrowserOpenRes browser)
		{
			browser = OpenBrowser(protocol, browserPath, filter, openMode);
			return browser.Token != null;
		}

		public bool GetChangedModelInfo(string modelName, out AppItemInfo modelInfo)
		{
			AppItemInfo[] changed;
			GetModifiedModelInfo(modelName, out changed);
			modelInfo = changed.FirstOrDefault();
			return modelInfo != null;
		}

		public bool GetGlobalParamDefSetL03(out bool bOk, out string[] toolTips, out AppValueL03Def[] paramList)
		{
			paramList = new[] {
				new AppValueL03Def(GlobalParameters.PTC_PP_VERSION, NmbValueTypes.ND_VT_Integer, NmbParameterClass.PCl_System, false, "Versions the agent created", "Version"),
				new AppValueL03Def(GlobalParameters.PTC_PP_LOCKED_BY_ME, NmbValueTypes.ND_VT_Bool, NmbParameterClass.PCl_System | NmbParameterClass.PCl_AccessStatus, false, "Locked through the agent", "Locked"),
				new AppValueL03Def(GlobalParameters.PTC_MODIFIED, NmbValueTypes.ND_VT_Bool, NmbParameterClass.PCl_Transient, false, "Opened for write, not synchronized", "Modified") };
			toolTips = paramList.Select(p => p._description).ToArray();
			bOk = true;
			return true;
		}

		public bool GetSystemParam(string objName, out NmbProeParam[] attrs)
		{
			AppItemInfo item = Item(Full(objName));
			attrs = null;
			if (item == null)
			{
				return Fail(objName + " is not in the folder");
			}
			attrs = new[] {
				new NmbProeParam(GlobalParameters.PTC_PP_VERSION, int.Parse((string)item[AttrIndex.Version], CultureInfo.InvariantCulture), NmbValueTypes.ND_VT_Integer),
				new NmbProeParam(GlobalParameters.PTC_PP_LOCKED_BY_ME, _locks.ContainsKey(NameOf(item)), NmbValueTypes.ND_VT_Bool) };
			return true;
		}

		public string GetCellValue2(string browserId, string name, int row, int col, out object value)
		{
			string entry = Entry(browserId, name, row);
			ITableConfig config = Config(_selectedConfig);
			value = entry == null || col < 0 || col >= config.Columns.Count ? null : Cell(entry, config.Columns.ElementAt(col).Name);
			return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		public bool GetRenameInfos2(out AppItemInfo[] outInfos, out bool bOk)
		{
			outInfos = _renames.Select(r =>
			{
				AppItemInfo item = Named(r.OldName);
				item[AttrIndex.NewNameExt] = r.NewName;
				return item;
			}).ToArray();
			bOk = true;
			return true;
		}

		#endregion

		#region IAppService3 Members

		public bool CacheModels3(int numofModels, string[] modelNames)
		{
			return modelNames.Take(numofModels).All(Exists) || Fail("A model is not in the folder");
		}

		public bool SubscribeToModelChange3(bool bSubscUnsubsc, RTAMdlChangeType type, AppItemInfo[] modelNames, out bool bOk)
		{
			bOk = SubscribeToModelChange(bSubscUnsubsc, type, modelNames);
			return bOk;
		}

		public bool GetChangedModels3(RTAMdlChangeType nType, AppItemInfo[] modelNames, out AppItemInfo[] changedModelNames, out bool bOk)
		{
			bOk = GetChangedModels(nType, modelNames, out changedModelNames);
			return bOk;
		}

		#endregion
	}
}
