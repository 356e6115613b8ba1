/*
 * Drives NimbusClient through INimbusClient with StandInAgent behind StandInProxy, so each call
 * passes through the proxy code to an agent working on a temp folder. The constructor creates that
 * folder and calls Init, and Dispose closes the client and deletes the folder, so every test
 * starts from the same files and a new client. Most tests call interface members directly and
 * check the returned ComNimbusError code and out values. HostCall instead takes a member's entry
 * from the COM vtable, so that arrays are marshalled by their declared counts, as a native host
 * passes them.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ExternalInterface;
using ProductPointProEConnector;
using Stubs;
using Xunit;

namespace ConnectorTests
{
	/// <summary>
	/// The host's calls through INimbusClient, on a client over the stand-in agent in a folder of
	/// its own: a.prt with its instance a_m6.prt, b.prt, top.asm naming both, and lib/bolt.prt.
	/// </summary>
	public class NimbusClientTests : IDisposable
	{
		/// <summary>
		/// The interface members return int, so the expected codes are kept as ints.
		/// </summary>
		const int Success = (int)ComNimbusError.NE_SUCCESS;
		const int Internal = (int)ComNimbusError.NE_INTERNAL;
		/// <summary>
		/// A Guid-named folder under the temp path keeps each test's files apart from other runs
		/// and other files.
		/// </summary>
		readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		readonly INimbusClient client;

		public NimbusClientTests()
		{
			Directory.CreateDirectory(Path.Combine(folder, "lib"));
			File.WriteAllText(Path.Combine(folder, "a.prt"), "part a");
			File.WriteAllText(Path.Combine(folder, "a_m6.prt"), "part a, m6");
			File.WriteAllText(Path.Combine(folder, "b.prt"), "part b");
			// gone.prt is listed but never created. Several tests use it as the failing name, and
			// the item tree of top.asm leaves it out.
			File.WriteAllLines(Path.Combine(folder, "top.asm"), new[] { "a.prt", "b.prt", "gone.prt" });
			File.WriteAllText(Path.Combine(folder, "lib", "bolt.prt"), "bolt");
			// Proxy, agent and client are built again for every test, so nothing set on them in
			// one test reaches another.
			client = new NimbusClient(new StandInProxy(new StandInAgent(folder)));
			// Init runs before any other member; the offline test keeps the same order on its own
			// client.
			client.Init("connection", "1.0", "server", "http://site");
		}

		public void Dispose()
		{
			// The client is closed before its folder is removed.
			client.Close();
			Directory.Delete(folder, true);
		}

		/// <summary>
		/// These signatures mirror the vtable entries: the interface pointer comes first, then the
		/// member's parameters, with the name array as a raw pointer whose length arrives as a
		/// separate count.
		/// </summary>
		delegate int CacheModels3Call(IntPtr self, int numofModels, IntPtr modelNames);
		delegate int SubscribeCall(IntPtr self, bool bSubscUnsubsc, long nChangeType, IntPtr names, long nNames);

		/// <summary>
		/// A member as the host calls it, through the client's COM vtable, where the marshaller reads
		/// each array by the count that the interface declares for it.
		/// </summary>
		T HostCall<T>(string member, out IntPtr self)
		{
			// GetComInterfaceForObject gives the interface pointer a native caller would hold for
			// the client.
			self = Marshal.GetComInterfaceForObject(client, typeof(INimbusClient));
			// GetComSlotForMethodInfo gives the member's vtable index. The pointer at self is the
			// vtable, and the entry lies slot times pointer size past it; for example, slot 7 in a
			// 64-bit process is read at offset 56.
			int slot = Marshal.GetComSlotForMethodInfo(typeof(INimbusClient).GetMethod(member));
			return (T)(object)Marshal.GetDelegateForFunctionPointer(Marshal.ReadIntPtr(Marshal.ReadIntPtr(self), slot * IntPtr.Size), typeof(T));
		}

		static IntPtr Bstrs(params string[] names)
		{
			// Lays out an array of BSTR pointers, one pointer-sized slot per name, the way a host
			// passes a string array.
			IntPtr array = Marshal.AllocCoTaskMem(names.Length * IntPtr.Size);
			for (int i = 0; i < names.Length; i++)
			{
				// Each name becomes its own BSTR, whose pointer is written at i times pointer
				// size.
				Marshal.WriteIntPtr(array, i * IntPtr.Size, Marshal.StringToBSTR(names[i]));
			}
			return array;
		}

		[Fact]
		public void ConnectBindsASessionThatDisconnectEnds()
		{
			string[] strs;
			int size, errorCode;
			string errorMsg, url = "http://site";
			// Connect yields exactly one string, the session id, which must parse as a non-empty
			// Guid.
			Assert.Equal(Success, client.Connect("server", "http://site", "2026", 5, out strs, out size, out errorMsg, out errorCode));
			Assert.Equal(1, size);
			Assert.NotEqual(Guid.Empty, Guid.Parse(strs[0]));
			Assert.Equal(Success, client.Disconnect("server", ref url));
			// A second Disconnect finds no session and returns NE_INTERNAL.
			Assert.Equal(Internal, client.Disconnect("server", ref url));
		}

		[Fact]
		public void CachePathListsTheFolderForGetFromDirMap()
		{
			int count;
			string token, cached;
			ProductItemStruct[] model;
			// *.prt matches a.prt, a_m6.prt and b.prt, so count is 3. The token names this listing
			// for GetFromDirMap.
			Assert.Equal(Success, client.CachePath("1", folder, "*.prt", 0, out count, out token, out cached));
			Assert.Equal(3, count);
			// Index 2 is the third entry in name order, b.prt, returned as a one-element array
			// with its full path.
			Assert.Equal(Success, client.GetFromDirMap(token, 2, out model));
			Assert.Equal("b.prt", model.Single().mName);
			Assert.Equal(Path.Combine(folder, "b.prt"), model[0].mPath);
		}

		[Fact]
		public void GetFromDirMapPastTheEndIsOutOfRange()
		{
			int count;
			string token, cached;
			ProductItemStruct[] model;
			client.CachePath("1", folder, "*.asm", 0, out count, out token, out cached);
			// Only top.asm matches *.asm, so index 1 is one past the end. The call returns
			// NE_OUTRANGE with an empty, not null, array.
			Assert.Equal((int)ComNimbusError.NE_OUTRANGE, client.GetFromDirMap(token, 1, out model));
			Assert.Empty(model);
		}

		[Fact]
		public void GetBrowserItemsGivesEachItemItsDetailRow()
		{
			DetailsInfoStruct[] items;
			int count;
			Assert.Equal(Success, client.GetBrowserItems("1", folder, "*.prt", 0, out items, out count));
			Assert.Equal(new[] { "a.prt", "a_m6.prt", "b.prt" }, items.Select(i => i.mName));
			// Each row starts with the name. For b.prt the second cell is 6, equal to the six
			// bytes written to it.
			Assert.Equal(new[] { "b.prt", "6" }, items[2].mDetails.Take(2));
			Assert.Equal(3, count);
		}

		[Fact]
		public void GetDetailInfoGivesTheCellAndItsNumber()
		{
			int count;
			string token, cached, label;
			long value;
			client.CachePath("1", folder, "*.prt", 0, out count, out token, out cached);
			// With the fourth argument 1, the cell gives both the text 6 and the number 6 for
			// a.prt. With 0 it gives the name, whose number is 0.
			Assert.Equal(Success, client.GetDetailInfo(token, "a.prt", 0, 1, out label, out value));
			Assert.Equal("6", label);
			Assert.Equal(6, value);
			client.GetDetailInfo(token, "a.prt", 0, 0, out label, out value);
			Assert.Equal("a.prt", label);
			Assert.Equal(0, value);
		}

		[Fact]
		public void SelectingATableConfigMakesItTheDefault()
		{
			INmbTableConfigs[] configs;
			int count, selected;
			string name = null;
			Assert.Equal(Success, client.GetTableConfigs("1", out configs, out count));
			Assert.Equal(new[] { "Details", "Brief" }, configs.Select(c => c.GetName()));
			// Brief is the second offered config, so selecting it returns index 1, and
			// GetDefaultTableConfig then reports it.
			Assert.Equal(Success, client.SetSelectedTableConfig("1", "Brief", out selected));
			Assert.Equal(1, selected);
			Assert.Equal(Success, client.GetDefaultTableConfig("1", ref name));
			Assert.Equal("Brief", name);
			// An unknown name fails and sets selected to -1.
			Assert.Equal(Internal, client.SetSelectedTableConfig("1", "None", out selected));
			Assert.Equal(-1, selected);
		}

		[Fact]
		public void OpenForWriteMarksTheModelModified()
		{
			string file;
			int state;
			// Reading a.prt returns its full path and state 1. Opening the same model for write
			// then moves its state to 2.
			Assert.Equal(Success, client.OpenForRead("a.prt", out file, 0));
			Assert.Equal(Path.Combine(folder, "a.prt"), file);
			client.GetModelStateInfoJ03("ws", "a.prt", out state);
			Assert.Equal(1, state);
			Assert.Equal(Success, client.OpenForWrite("a.prt", out file, 0));
			client.GetModelStateInfoJ03("ws", "a.prt", out state);
			Assert.Equal(2, state);
		}

		[Fact]
		public void ServerSynchronizeReportsTheAgentsError()
		{
			string file;
			string[] errors;
			int count, connect, sync;
			// new.prt does not exist yet. Opening it for write leaves the server unsynchronized,
			// and synchronizing fails with one error naming it. Once the returned path is written
			// to, synchronizing succeeds with no errors.
			client.OpenForWrite("new.prt", out file, 0);
			client.SrvConn_GetStatus("server", "http://site", out connect, out sync);
			Assert.Equal((int)NmbSrvSyncState.SRV_STATUS_UNSYNCHRONIZED, sync);
			Assert.Equal(Internal, client.ServerSynchronize(0, out errors, out count));
			Assert.Contains("new.prt", errors.Single());
			File.WriteAllText(file, "new");
			Assert.Equal(Success, client.ServerSynchronize(0, out errors, out count));
			Assert.Empty(errors);
		}

		[Fact]
		public void ItemTreeGivesDependenciesAndInstances()
		{
			ProductItemStruct[] model;
			DependencyAsStoredStruct[] deps;
			InstanceAsStoredStruct[] insts;
			int nDeps, nInsts;
			// The tree gives top.asm itself and its dependencies a.prt and b.prt, in the listed
			// order, with type prt matching their extension.
			Assert.Equal(Success, client.GetItemTreeByPath("top.asm", out model, out deps, out nDeps, out insts, out nInsts));
			Assert.Equal("top.asm", model.Single().mName);
			Assert.Equal(new[] { "a.prt", "b.prt" }, deps.Select(d => d.mName));
			Assert.Equal("prt", deps[0].mType);
			Assert.Equal(2, nDeps);
			client.GetItemTreeByPath("a.prt", out model, out deps, out nDeps, out insts, out nInsts);
			// a.prt reports a_m6.prt as its one instance.
			Assert.Equal("a_m6.prt", insts.Single().mAsStoredName);
			Assert.Equal(1, nInsts);
		}

		[Fact]
		public void TransactionCollectsHintsUntilCommit()
		{
			TransactionMessageStruct[] messages;
			int count;
			Assert.Equal(Success, client.OpenTransaction());
			Assert.Equal(Success, client.AddTransHint("1", new[] { 2, 0 }, 2, "save a", "a.prt"));
			// Both hint members add to the same open transaction. TestTransaction lists their
			// messages in order and leaves the transaction open.
			Assert.Equal(Success, client.AddTransHint2("1", new[] { 2, 0 }, 2, "save b", "b.prt"));
			Assert.Equal(Success, client.TestTransaction(out messages, out count));
			Assert.Equal(new[] { "save a", "save b" }, messages.Select(m => m.mMessage));
			// Committing returns both messages and ends the transaction, so the following
			// TestTransaction fails.
			Assert.Equal(Success, client.CloseTransaction(true, out messages, out count));
			Assert.Equal(2, count);
			Assert.Equal(Internal, client.TestTransaction(out messages, out count));
			client.OpenTransaction();
			client.AddTransHint("1", new[] { 2, 0 }, 2, "save", "gone.prt");
			// A hint for a missing model makes the commit fail with a single ERROR-typed message.
			Assert.Equal(Internal, client.CloseTransaction(true, out messages, out count));
			Assert.Equal((int)TransMsgType.ERROR, messages.Single().mType);
		}

		[Fact]
		public void LockStatusFollowsLockAndUnlock()
		{
			string[] errors;
			int count, status;
			// The call fails because gone.prt is missing, with one error naming it, yet a.prt
			// still ends up hard-locked.
			Assert.Equal(Internal, client.ServerObjectsLock(new[] { "a.prt", "gone.prt" }, 2, (long)TypeOfLock.UserLock, out errors, out count));
			Assert.Contains("gone.prt", errors.Single());
			client.ServerObjectIsLocked("a.prt", out status);
			Assert.Equal((int)NmbRtaMsiLocks.RTA_MSI_STATUS_HARDLOCK, status);
			Assert.Equal(Success, client.ServerObjectsUnlock(new[] { "a.prt" }, 1, (long)TypeOfLock.UserLock, out errors, out count));
			client.ServerObjectIsLocked("a.prt", out status);
			Assert.Equal((int)NmbRtaMsiLocks.RTA_MSI_STATUS_UNLOCKED, status);
			client.ServerObjectIsLocked("gone.prt", out status);
			// A model that was never found reads UNSET, which is kept apart from UNLOCKED.
			Assert.Equal((int)NmbRtaMsiLocks.RTA_MSI_STATUS_UNSET, status);
		}

		[Fact]
		public void ParametersAndSystemAttributes()
		{
			string value = "42", back = null;
			INmbParameterJ03[] attrs;
			NmbParameterDefStruct[] definition;
			NmbParameterDefStructL03[] definitions;
			NmbValueL03Name[] transient;
			string[] tips;
			int count, tipCount;
			Assert.Equal(Success, client.SetParameter("ChangeCheckInterval", ref value));
			Assert.Equal(Success, client.GetParameter("ChangeCheckInterval", ref back));
			Assert.Equal("42", back);
			// The first system attribute is PTC_PP_VERSION, whose value is 0 here. The version
			// test below sees the same attribute at 1 after CreateVersion.
			Assert.Equal(Success, client.GetSystemAttributesJ03("a.prt", out attrs, out count));
			attrs[0].GetDefinition(out definition);
			Assert.Equal(GlobalParameters.PTC_PP_VERSION.ToString(), definition[0].mDBName);
			Assert.Equal(0, attrs[0].GetValue());
			Assert.Equal(Success, client.GetGlobalParamDefSetL03(out tips, out tipCount, out definitions, out count));
			// The tips are the definitions' descriptions, in the same order.
			Assert.Equal(definitions.Select(d => d.mDescription), tips);
			Assert.Equal(Success, client.GetTransParamSetL03("a.prt", out transient, out count));
			// a.prt has not been opened for write in this test, and its PTC_MODIFIED transient
			// value reads false.
			Assert.Equal(false, transient.Single(t => t.mName == GlobalParameters.PTC_MODIFIED.ToString()).mValue);
		}

		[Fact]
		public void SubscribedModelsReportTheirChanges()
		{
			ModifiedModelInfo[] infos;
			int count, access, modified, status;
			Assert.Equal(Success, client.SubscribeToModelChange(true, (long)RTAMdlChangeType.RTA_MDL_CHANGE_TYPE_ALL_2, new[] { "a.prt", "b.prt" }, 2));
			Assert.Equal(Success, client.GetChangedModels((long)RTAMdlChangeType.RTA_MDL_CHANGE_TYPE_ALL_2, null, 0, out infos, out count));
			// Right after subscribing, no subscribed model has changed.
			Assert.Empty(infos);
			File.SetLastWriteTimeUtc(Path.Combine(folder, "a.prt"), DateTime.UtcNow.AddHours(1));
			File.Delete(Path.Combine(folder, "b.prt"));
			// a.prt's write time moves an hour ahead and b.prt is deleted, but a query for
			// MODIFIED alone returns only a.prt, tagged with that change type's name.
			client.GetChangedModels((long)RTAMdlChangeType.RTA_MDL_CHANGE_TYPE_MODIFIED, null, 0, out infos, out count);
			Assert.Equal("a.prt", infos.Single().m_modelName);
			Assert.Equal(RTAMdlChangeType.RTA_MDL_CHANGE_TYPE_MODIFIED.ToString(), infos[0].m_modelDBStatus);
			client.GetTimeStamp("a.prt", out access, out modified, out status);
			// This call takes the time stamps from the caller. Passing a.prt's current stamp means
			// no change is reported for it.
			client.GetChangedModels3((long)RTAMdlChangeType.RTA_MDL_CHANGE_TYPE_ALL_2, new[] { new ModelStampVersStruct { mName = "a.prt", mTimeStamp = modified } }, 1, out infos, out count);
			Assert.Empty(infos);
			client.GetModifiedModelInfo("b.prt", out infos, out count);
			// The deletion of b.prt is reported per model, with a message naming the file.
			Assert.Equal("b.prt was deleted", infos.Single().m_message);
		}

		[Fact]
		public void HostNameArraysArriveByTheirCounts()
		{
			IntPtr self;
			var cache = HostCall<CacheModels3Call>("CacheModels3", out self);
			// Through the vtable the two names are read from the pointer by the count 2. A list
			// containing a missing model fails.
			Assert.Equal(Success, cache(self, 2, Bstrs("a.prt", "b.prt")));
			Assert.Equal(Internal, cache(self, 2, Bstrs("a.prt", "gone.prt")));
			// Both subscribe members share the SubscribeCall signature, and each must reject a
			// list that includes gone.prt.
			foreach (string member in new[] { "SubscribeToModelChange", "SubscribeToModelChange3" })
			{
				var subscribe = HostCall<SubscribeCall>(member, out self);
				Assert.Equal(Internal, subscribe(self, true, (long)RTAMdlChangeType.RTA_MDL_CHANGE_TYPE_LOCKED, Bstrs("a.prt", "gone.prt"), 2));
			}
		}

		[Fact]
		public void CreateVersionOfTheModelRaisesItsVersion()
		{
			INmbParameterJ03[] attrs;
			int count;
			var model = new ProductItemStruct { mName = "top.asm", mPath = Path.Combine(folder, "top.asm") };
			var dep = new ProductItemStruct { mName = "a.prt", mPath = Path.Combine(folder, "a.prt") };
			// CreateVersion is given the model and one dependency, count 1. Afterwards top.asm's
			// version attribute reads 1.
			Assert.Equal(Success, client.CreateVersion("1", new[] { model }, new[] { dep }, 1, null, 0));
			client.GetSystemAttributesJ03("top.asm", out attrs, out count);
			Assert.Equal(1, attrs[0].GetValue());
			// A missing model makes CreateVersion fail, while a null dependency array with count 0
			// is accepted.
			Assert.Equal(Internal, client.CreateVersion("1", new[] { new ProductItemStruct { mName = "gone.prt", mPath = "gone.prt" } }, null, 0, null, 0));
		}

		[Fact]
		public void GetRTAInfoSendsEachModelsTimeStamp()
		{
			int access, modified, status, count;
			string[] outNames;
			client.GetTimeStamp("a.prt", out access, out modified, out status);
			// The time stamps line up with the names: a.prt sends its current stamp and b.prt
			// sends 0, and only b.prt is listed as out of date.
			Assert.Equal(Success, client.GetRTAInfo((long)RTAInfoType.ListOutOfDateWS, new[] { "a.prt", "b.prt" }, 2, new[] { modified, 0 }, 2, out outNames, out count));
			Assert.Equal(new[] { "b.prt" }, outNames);
		}

		[Fact]
		public void RenamesAreKeptUntilCleared()
		{
			RenameInfoStruct[] renames;
			int count;
			// The rename moves b.prt to c.prt on disk and records it. The record stays until
			// ClearRenameInfos, after which the count is 0.
			Assert.Equal(Success, client.RenameServerObjects(1, new[] { "b.prt" }, new[] { "c.prt" }, new[] { "C" }, 1));
			Assert.True(File.Exists(Path.Combine(folder, "c.prt")));
			Assert.Equal(Success, client.GetRenameInfos(out renames, out count));
			Assert.Equal("c.prt", renames.Single().mNewName);
			Assert.Equal(Success, client.ClearRenameInfos());
			client.GetRenameInfos(out renames, out count);
			Assert.Equal(0, count);
		}

		[Fact]
		public void LibrarySearchFindsModelsInSubfolders()
		{
			string[] found;
			int count;
			Assert.Equal(Path.Combine(folder, "lib", "bolt.prt"), client.LibrarySearch("1", folder, "bolt.prt", null));
			// LibrarySearch looks below the given folder and finds lib/bolt.prt. The batch call
			// fails because nut.prt is missing, yet still fills bolt.prt's slot and leaves the
			// other null.
			Assert.Equal(Internal, client.LibraryBatchSearch("1", folder, 2, new[] { "bolt.prt", "nut.prt" }, new string[2], out found, out count));
			Assert.Equal(Path.Combine(folder, "lib", "bolt.prt"), found[0]);
			Assert.Null(found[1]);
		}

		[Fact]
		public void ConnectWithoutAnAgentStaysOffline()
		{
			// Built without an agent, so this client has no channel to call.
			INimbusClient offline = new NimbusClient();
			string[] strs;
			int size, errorCode, connect, sync;
			string errorMsg;
			offline.Init("connection", "1.0", "server", "http://site");
			// Connect reports NE_OFFLINE with an error text and an empty, not null, array, and the
			// connection status then reads OFFLINE.
			Assert.Equal((int)ComNimbusError.NE_OFFLINE, offline.Connect("server", "http://site", "2026", 5, out strs, out size, out errorMsg, out errorCode));
			Assert.NotEmpty(errorMsg);
			Assert.Empty(strs);
			offline.SrvConn_GetStatus("server", "http://site", out connect, out sync);
			Assert.Equal((int)NmbSrvConnState.SRV_STATUS_OFFLINE, connect);
		}

		[Fact]
		public void FailingAgentCallsAreInternal()
		{
			string file, errorMsg;
			int errorCode;
			Assert.Equal(Internal, client.OpenForRead("gone.prt", out file, 0));
			// When the agent call fails, the file out value is null. OpenForRead2 also returns the
			// error text, which names the file.
			Assert.Null(file);
			Assert.Equal(Internal, client.OpenForRead2("gone.prt", out file, 0, out errorMsg, out errorCode));
			Assert.Contains("gone.prt", errorMsg);
			// Removing a folder that still holds a file throws inside the agent.
			Assert.Equal(Internal, client.FileOperation((int)FileOperationActions.RemoveDir, "lib"));
			// The failed removal leaves lib in place.
			Assert.True(Directory.Exists(Path.Combine(folder, "lib")));
		}

		[Fact]
		public void GetTimeStampTellsEmptyMissingAndFound()
		{
			int access, modified, status;
			Assert.Equal(Internal, client.GetTimeStamp("", out access, out modified, out status));
			// An empty name and a missing file both return NE_INTERNAL and are told apart by
			// status.
			Assert.Equal((int)ComTimeStampStatus.eEmptyName, status);
			Assert.Equal(Internal, client.GetTimeStamp("gone.prt", out access, out modified, out status));
			Assert.Equal((int)ComTimeStampStatus.eDosntExist, status);
			File.SetLastWriteTimeUtc(Path.Combine(folder, "a.prt"), new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc));
			Assert.Equal(Success, client.GetTimeStamp("a.prt", out access, out modified, out status));
			Assert.Equal((int)ComTimeStampStatus.eTimeStampOK, status);
			// A found file reports eTimeStampOK, with modified taken from the write time set
			// above.
			Assert.Equal(1767225600, modified);
		}

		[Fact]
		public void GetAccessAsksParametersForUniModesAndTheItemOtherwise()
		{
			string no = ParameterNames.NO.ToString();
			Assert.Equal(Success, client.GetAccess("a.prt", (int)GetAccessMode.UNI_ACCESS_DELETEFILE));
			client.SetParameter(ParameterNames.UNI_ACCESS_DELETEFILE.ToString(), ref no);
			// UNI_ modes are answered from the parameter of the same name: allowed at first,
			// refused once it is set to NO.
			Assert.Equal(Internal, client.GetAccess("a.prt", (int)GetAccessMode.UNI_ACCESS_DELETEFILE));
			Assert.Equal(Success, client.GetAccess("a.prt", (int)GetAccessMode.CE_ACCESS_WRITE));
			// CE_ modes look at the item instead: a.prt may be written, and gone.prt fails the
			// existence check.
			Assert.Equal(Internal, client.GetAccess("gone.prt", (int)GetAccessMode.CE_ACCESS_EXIST));
		}

		[Fact]
		public void SetGetSyncOnDemandSwitchesOnlyToTheOtherMode()
		{
			int mode = (int)SyncMode.SyncOnDemand;
			Assert.Equal(Success, client.SetGetSyncOnDemand("server", "http://site", ref mode));
			Assert.Equal((int)SyncMode.SyncOnDemand, mode);
			mode = 0;
			client.SetGetSyncOnDemand("server", "http://site", ref mode);
			// Passing 0 after SyncOnDemand was set leaves the mode reading SyncOnDemand.
			Assert.Equal((int)SyncMode.SyncOnDemand, mode);
		}

		[Fact]
		public void FailedToOpenIsKeptPerFileAndMode()
		{
			Assert.Equal(0, client.IsFailedToOpen("a.prt", 1));
			client.AddToFailedToOpen("a.prt", 1);
			Assert.Equal(1, client.IsFailedToOpen("a.prt", 1));
			// Failures are kept per name and mode, so marking a.prt for mode 1 leaves mode 2
			// unmarked.
			Assert.Equal(0, client.IsFailedToOpen("a.prt", 2));
		}

		[Fact]
		public void PathsAreJudgedAgainstTheRegisteredRoot()
		{
			string cache = "c", root = "/ws/root/", display = "d";
			client.RegisterWS("1", ref cache, ref root, ref display);
			// The root comparison ignores case and the trailing slash, and a parent folder does
			// not count as the root.
			Assert.True(client.IsRootPath("1", "/WS/Root"));
			Assert.False(client.IsRootPath("1", "/ws"));
			Assert.Equal("/ws/root/a.prt", client.MakeFullName("1", "a.prt"));
			// A relative name is joined to the root, while an absolute path is returned unchanged.
			Assert.Equal("/x/a.prt", client.MakeFullName("1", "/x/a.prt"));
			// GetRootDir returns the root exactly as registered, trailing slash included.
			Assert.Equal("/ws/root/", client.GetRootDir("1", null));
		}
	}
}
