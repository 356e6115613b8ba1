/*
 * Exercises connector parts that need no server: DummyAppService's hint and browser answers, the
 * static Logger's flag checks and its restart past a size limit, and the COM wrappers
 * NmbDetailConfigs and NmbParameterJ03 built over data-contract objects. Logger keeps its state in
 * static members. LoggerTests therefore implements IDisposable, so that after every test it closes
 * the log, turns logging off and deletes its temp file. Otherwise one test's flags would still be
 * set when the next test starts.
 */
using System;
using System.IO;
using System.Linq;
using ExternalInterface;
using ProductPointProEConnector;
using Xunit;

namespace ConnectorTests
{
	public class NoServerTests
	{
		/// <summary>
		/// xUnit builds a new class instance for each test, so every test gets its own
		/// DummyAppService.
		/// </summary>
		readonly DummyAppService service = new DummyAppService();

		[Fact]
		public void SetContentHints2RefusesTheFiveRetrievalModes()
		{
			// All five modes are refused for the same file pair. The closing assert passes
			// identical arguments except the mode and is accepted, so the refusal depends on the
			// mode alone.
			foreach (var mode in new[] { RetrFileMode.RFM_ASSEMBLED, RetrFileMode.RFM_DEF, RetrFileMode.RFM_GENERIC, RetrFileMode.RFM_INLIBRARY, RetrFileMode.RFM_SIMPREP })
			{
				Assert.False(service.SetContentHints2("a.prt", "a.asm", SecondaryDepType.UNI_DEPTYPE_MODEL, mode));
			}
			Assert.True(service.SetContentHints2("a.prt", "a.asm", SecondaryDepType.UNI_DEPTYPE_MODEL, RetrFileMode.UNI_CHECKOUT_ALL));
		}

		[Fact]
		public void AddTransHint2AnswersTheUserDirFlag()
		{
			bool ok;
			// The two calls differ only in the second element of the flags array. The return value
			// follows RF_USER_DIR there: set gives true, zero gives false. The out value is not
			// checked.
			Assert.True(service.AddTransHint2("1", new[] { 0, (int)RetrFlags.RF_USER_DIR }, "t", "a.prt", out ok));
			Assert.False(service.AddTransHint2("1", new[] { 0, 0 }, "t", "a.prt", out ok));
		}

		[Fact]
		public void NoBrowserAndNoSyncStatus()
		{
			// An item count of -1 and a sync status outside NmbSrvSyncState are how this service
			// shows that it has neither a browser nor a sync state.
			Assert.Equal(-1, service.GetItemCount("/x/"));
			Assert.False(Enum.IsDefined(typeof(NmbSrvSyncState), service.GetSyncStatus()));
		}
	}

	public class LoggerTests : IDisposable
	{
		/// <summary>
		/// GetTempFileName creates the empty file, so the log path already exists before
		/// SetLogFlags names it.
		/// </summary>
		readonly string file = Path.GetTempFileName();

		public void Dispose()
		{
			// Logger is static. Closing it and setting NO_LOGGING here keeps this test's log file
			// and flags from reaching the next test.
			Logger.Close();
			Logger.SetLogFlags(null, LogFlags.NO_LOGGING);
			File.Delete(file);
		}

		[Fact]
		public void DoLogFollowsTheFlags()
		{
			Assert.False(Logger.DoLog(LogFlags.PRINT_OUT_COM));
			// With PRINT_OUT_IN_LOG alone, the COM category is logged. Once PRINT_OUT_FILTER is
			// added, COM passes only because it is also set, and HINT, which is not set, is
			// refused.
			Logger.SetLogFlags(file, LogFlags.PRINT_OUT_IN_LOG);
			Assert.True(Logger.DoLog(LogFlags.PRINT_OUT_COM));
			Logger.SetLogFlags(file, LogFlags.PRINT_OUT_IN_LOG | LogFlags.PRINT_OUT_FILTER | LogFlags.PRINT_OUT_COM);
			Assert.True(Logger.DoLog(LogFlags.PRINT_OUT_COM));
			Assert.False(Logger.DoLog(LogFlags.PRINT_OUT_HINT));
			Logger.SetLogFlags(file, LogFlags.NO_LOGGING);
			// With NO_LOGGING, DoLog with no argument answers false.
			Assert.False(Logger.DoLog());
		}

		[Fact]
		public void LogPastAMillionBytesStartsAfresh()
		{
			// The file is one byte past a million. After a single Log call it is expected to hold
			// only the new line, under 100 bytes, so an over-size log is started afresh rather
			// than appended to.
			File.WriteAllText(file, new string('x', 1000001));
			Logger.SetLogFlags(file, LogFlags.PRINT_OUT_IN_LOG);
			Logger.Log("line {0}", 1);
			// Close comes before the read so that the check sees what Log wrote.
			Logger.Close();
			Assert.EndsWith("line 1", File.ReadAllText(file).TrimEnd());
			Assert.True(new FileInfo(file).Length < 100);
		}
	}

	public class ComObjectTests
	{
		[Fact]
		public void DetailConfigsCopyTheColumnsInOrder()
		{
			var config = new BaseTableConfig("Default", "Default view");
			config.AddColumn("Name", "File", TableConfigColumnType.PDC_FILENAME);
			// The first column uses the overload without a width, and the second passes width 8,
			// which is followed into mWidth below.
			config.AddColumn("Size", "Bytes", 8, TableConfigColumnType.PDC_SIZE_T);
			NmbDetailConfigsColumnStruct[] columns;
			int count;
			// GetColumns copies the columns into structs in insertion order. It takes mLabel from
			// the second AddColumn argument and stores the column type enum as its int in mType.
			new NmbDetailConfigs(config).GetColumns(out columns, out count);
			Assert.Equal(2, count);
			Assert.Equal(new[] { "File", "Bytes" }, columns.Select(c => c.mLabel));
			Assert.Equal(8, columns[1].mWidth);
			Assert.Equal((int)TableConfigColumnType.PDC_SIZE_T, columns[1].mType);
		}

		[Fact]
		public void IsRestrictedPrefersEnumsOverRange()
		{
			// IsRestricted answers 1 when an enum list is given, -1 for a minimum/maximum range (0
			// to 9 here) and 0 when there is neither.
			Assert.Equal(1, new NmbParameterJ03(new NmbProeParam("a", "b", 1, NmbValueTypes.ND_VT_Integer, 1, new object[] { 1, 2 })).IsRestricted());
			Assert.Equal(-1, new NmbParameterJ03(new NmbProeParam("a", "b", 1, NmbValueTypes.ND_VT_Integer, 1, 0, 9)).IsRestricted());
			Assert.Equal(0, new NmbParameterJ03(new NmbProeParam("a", 1, NmbValueTypes.ND_VT_Integer)).IsRestricted());
		}

		[Fact]
		public void GetEnumsCountsZeroWithoutEnums()
		{
			object[] enums;
			int count;
			// Without enums, GetEnums gives null rather than an empty array, with count 0, so
			// callers must check before indexing.
			new NmbParameterJ03(new NmbProeParam("a", 1, NmbValueTypes.ND_VT_Integer)).GetEnums(out enums, out count);
			Assert.Null(enums);
			Assert.Equal(0, count);
		}

		[Fact]
		public void DefinitionCarriesBothNames()
		{
			NmbParameterDefStruct[] definition;
			// The ProE name comes first and the database name second; GetDefinition puts both into
			// element 0.
			new NmbParameterJ03(new NmbProeParam("proe", "db", 1, NmbValueTypes.ND_VT_Integer, null)).GetDefinition(out definition);
			Assert.Equal("proe", definition[0].mProEName);
			Assert.Equal("db", definition[0].mDBName);
		}
	}
}
