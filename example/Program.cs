/*
 * Runs a command-line walk through the connector against a given folder and prints each call, its
 * return code and its outputs. The folder must exist, or the program stops with exit code 2. A
 * NimbusClient built without arguments is tried first, and its answers are only printed. A second
 * client, built over StandInProxy and StandInAgent on that folder, then takes every later call in
 * host order: connect and register a workspace, list the folder through a dir map, read table
 * configs, open a file and commit a transaction on it, lock it, set a parameter, read attributes,
 * subscribe to changes, and disconnect. Exit code 1 means the folder holds only subfolders.
 */
using System;
using System.IO;
using System.Linq;
using ExternalInterface;
using ProductPointProEConnector;
using Stubs;

namespace Example
{
	/// <summary>
	/// Does the CAD application's part: calls NimbusClient as the host would, on a folder served
	/// by the stand-in agent, and prints each call with its return code and outs.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// Casting code to ComNimbusError prints the enum's name, or the bare number when none
		/// matches. Array outputs are printed as "[a, b]" and other values through their ToString,
		/// so Print("X", 0, new[] { "a", "b" }) prints "X -&gt; " followed by that name and " [a,
		/// b]".
		/// </summary>
		static void Print(string call, int code, params object[] outs)
		{
			Console.WriteLine("{0} -> {1} {2}", call, (ComNimbusError)code, string.Join(", ", outs.Select(o => o is Array ? "[" + string.Join(", ", ((Array)o).Cast<object>()) + "]" : o)));
		}

		static int Main(string[] args)
		{
			if (args.Length != 1 || !Directory.Exists(args[0]))
			{
				Console.Error.WriteLine("usage: ConnectorExample <folder>");
				return 2;
			}
			string folder = Path.GetFullPath(args[0]), server = "server", site = "http://localhost/site", errorMsg, token, cached, file;
			string[] strs, errors;
			int size, code, count, status;

			INimbusClient offline = new NimbusClient();
			offline.Init("example", "1.0", server, site);
			// errorMsg is printed so the client's own explanation of this Connect shows on the
			// line.
			Print("new NimbusClient(): Connect", offline.Connect(server, site, "2026", 1, out strs, out size, out errorMsg, out code), errorMsg);
			int connect, sync;
			Print("new NimbusClient(): SrvConn_GetStatus", offline.SrvConn_GetStatus(server, site, out connect, out sync), (NmbSrvConnState)connect);

			INimbusClient client = new NimbusClient(new StandInProxy(new StandInAgent(folder)));
			Console.WriteLine("Init -> signature {0}", client.Init("example", "1.0", server, site));
			Print("Connect", client.Connect(server, site, "2026", 1, out strs, out size, out errorMsg, out code), "session " + strs.FirstOrDefault());
			string cache = folder, root = folder, display = Path.GetFileName(folder);
			Print("RegisterWS", client.RegisterWS("1", ref cache, ref root, ref display), root);

			Print("CachePath", client.CachePath("1", folder, "*", 0, out count, out token, out cached), count + " entries", cached);
			ProductItemStruct[] model;
			file = null;
			// The loop reads entries by index until GetFromDirMap returns a nonzero code. file
			// keeps the first entry whose status lacks the isFolder flag, so folders before it are
			// skipped.
			for (int i = 0; client.GetFromDirMap(token, i, out model) == 0; i++)
			{
				Print("GetFromDirMap " + i, 0, model[0].mName, (ItemInfoStatus)model[0].mStatus);
				file = file ?? (((ItemInfoStatus)model[0].mStatus).HasFlag(ItemInfoStatus.isFolder) ? null : model[0].mName);
			}
			// A read at index count is one past the listed entries, and its code is printed to
			// show that case. The token is freed only after this read.
			Print("GetFromDirMap " + count, client.GetFromDirMap(token, count, out model));
			client.FreeDirMap(token);

			INmbTableConfigs[] configs;
			Print("GetTableConfigs", client.GetTableConfigs("1", out configs, out count), configs.Select(c => c.GetName() + " (" + c.GetLabel() + ")").ToArray());
			if (file == null)
			{
				Console.WriteLine("The folder holds no file to read.");
				return 1;
			}

			// The steps from here on need a file name, which is why Main returned 1 above when
			// none was found.
			string path;
			Print("OpenForRead " + file, client.OpenForRead(file, out path, (int)ContentType.isPrimaryContent), path);
			TransactionMessageStruct[] messages;
			Print("OpenTransaction", client.OpenTransaction());
			// The hint array holds the TransHintType first and 0 second, and 2 gives its length.
			Print("AddTransHint", client.AddTransHint("1", new[] { (int)TransHintType.FILE, 0 }, 2, "check in " + file, file));
			Print("CloseTransaction(commit)", client.CloseTransaction(true, out messages, out count), messages.Select(m => (TransMsgType)m.mType + ": " + m.mMessage).ToArray());

			Print("ServerObjectsLock", client.ServerObjectsLock(new[] { file }, 1, (long)TypeOfLock.UserLock, out errors, out count), errors);
			Print("ServerObjectIsLocked", client.ServerObjectIsLocked(file, out status), (NmbRtaMsiLocks)status);

			// interval starts as null and shows as "(unset)" while GetParameter leaves it so. The
			// second read, after SetParameter, shows whether "60" was stored.
			string interval = null, newInterval = "60";
			Print("GetParameter ChangeCheckInterval", client.GetParameter(ParameterNames.ChangeCheckInterval.ToString(), ref interval), interval ?? "(unset)");
			Print("SetParameter ChangeCheckInterval", client.SetParameter(ParameterNames.ChangeCheckInterval.ToString(), ref newInterval), newInterval);
			Print("GetParameter ChangeCheckInterval", client.GetParameter(ParameterNames.ChangeCheckInterval.ToString(), ref interval), interval);

			INmbParameterJ03[] attrs;
			// Each attribute is shown by the DB name in its first definition and by its value.
			Print("GetSystemAttributesJ03", client.GetSystemAttributesJ03(file, out attrs, out count), attrs.Select(a =>
			{
				NmbParameterDefStruct[] definition;
				a.GetDefinition(out definition);
				return definition[0].mDBName + " = " + a.GetValue();
			}).ToArray());

			ModifiedModelInfo[] infos;
			Print("SubscribeToModelChange", client.SubscribeToModelChange(true, (long)RTAMdlChangeType.RTA_MDL_CHANGE_TYPE_ALL_2, new[] { file }, 1));
			// Passing null with a count of 0 names no models, and count is read back as the number
			// of changed ones.
			Print("GetChangedModels", client.GetChangedModels((long)RTAMdlChangeType.RTA_MDL_CHANGE_TYPE_ALL_2, null, 0, out infos, out count), count + " changed");

			Print("Disconnect", client.Disconnect(server, ref site));
			client.Close();
			Console.WriteLine("Close");
			return 0;
		}
	}
}
