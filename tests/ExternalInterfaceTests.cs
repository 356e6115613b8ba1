/*
 * Checks the ExternalInterface data contracts: which fields take part in equality and hashing, and
 * how AppItemInfo and AppItemInfo2 filter and store attributes. It also covers the BrowserOpenRes
 * token, the TransactionMessage and column-width defaults, and SerializableDataContract round
 * trips. The assembly-level CollectionBehavior attribute turns off parallel runs across the test
 * collections of the assembly. Tests that change the static Logger's flags or build clients over
 * temp folders therefore never overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExternalInterface;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConnectorTests
{
	public class DataContractTests
	{
		[Fact]
		public void ServerInfoIsNameAndUrlWithoutContext()
		{
			var server = new ServerInfo("srv", "http://a", "one");
			// Equals compares name and URL only: a different third argument still compares equal,
			// while a different URL does not.
			Assert.True(server.Equals(new ServerInfo("srv", "http://a", "two")));
			Assert.False(server.Equals(new ServerInfo("srv", "http://b", "one")));
			// The hash must agree for equal objects. Here it also matches an object with another
			// URL and a null third argument, so it is built from fewer fields than Equals uses.
			Assert.Equal(server.GetHashCode(), new ServerInfo("srv", "http://b", null).GetHashCode());
		}

		[Fact]
		public void AuthoringAppInfoIsItsProcessId()
		{
			var app = new AuthoringAppInfo("ProE", "d1", "1", "42", "/a", "c", StringComparison.Ordinal);
			// Every argument differs here except the fourth, the StringComparison included, and
			// the objects are still equal. Changing only the fourth, from 42 to 43, breaks
			// equality.
			Assert.True(app.Equals(new AuthoringAppInfo("Other", "d2", "2", "42", "/b", null, StringComparison.OrdinalIgnoreCase)));
			Assert.False(app.Equals(new AuthoringAppInfo("ProE", "d1", "1", "43", "/a", "c", StringComparison.Ordinal)));
		}

		[Fact]
		public void UserInfoIgnoresThePassword()
		{
			// Only the user name is compared; two passwords for joe are equal.
			Assert.True(new UserInfo("joe", "a").Equals(new UserInfo("joe", "b")));
			Assert.False(new UserInfo("joe", "a").Equals(new UserInfo("ann", "a")));
		}

		[Fact]
		public void AppItemInfoFromEnumeratorKeepsOnlyContractKeys()
		{
			// ChangeOwner carries a non-null value yet is expected to be dropped, so the
			// constructor filters by key. The null Version is dropped as well.
			var source = new Dictionary<AttrIndex, object> {
				{ AttrIndex.NameExt, "a.prt" }, { AttrIndex.Version, null }, { AttrIndex.ChangeOwner, "joe" } };
			var item = new AppItemInfo(source.GetEnumerator());
			Assert.Equal("a.prt", item[AttrIndex.NameExt]);
			Assert.False(item.IsAvailable(AttrIndex.Version));
			Assert.False(item.IsAvailable(AttrIndex.ChangeOwner));
		}

		[Fact]
		public void AppItemInfoIgnoresNullAndKeepsNamedValuesAsText()
		{
			var item = new AppItemInfo();
			item[AttrIndex.Path] = "/x";
			// Assigning null leaves the earlier value in place rather than clearing it.
			item[AttrIndex.Path] = null;
			item["size"] = 12;
			Assert.Equal("/x", item[AttrIndex.Path]);
			// A named value set as the int 12 is read back as the string "12".
			Assert.Equal("12", item["size"]);
		}

		[Fact]
		public void AppItemInfo2KeepsAttributesUnderTheirNames()
		{
			var source = new AppItemInfo();
			source[AttrIndex.Status] = ItemInfoStatus.isLocked;
			var item = new AppItemInfo2(source);
			// AppItemInfo2 stores the Status enum as its name text, readable both by AttrIndex and
			// by the string key "Status".
			Assert.Equal("isLocked", item[AttrIndex.Status]);
			Assert.Equal("isLocked", item["Status"]);
			// Through the base-class indexer the same attribute reads null, so code holding an
			// AppItemInfo reference will not find it there.
			Assert.Null(((AppItemInfo)item)[AttrIndex.Status]);
		}

		[Fact]
		public void BrowserOpenResTokenIsTheGuidInSlashes()
		{
			var id = Guid.NewGuid();
			// The token is the Guid in its 32-digit N format between slashes. The count and
			// browser type do not appear in it.
			Assert.Equal("/" + id.ToString("N") + "/", new BrowserOpenRes(id, 3, BrowserType.DEFAULT).Token);
		}

		[Fact]
		public void TransactionMessageStoresNullObjectAsEmpty()
		{
			// A null object argument is stored as an empty string, so Object can be read without a
			// null check.
			Assert.Equal(string.Empty, new TransactionMessage("m", TransMsgType.INFO, null).Object);
		}

		[Fact]
		public void AddColumnWithoutWidthTakesTheDefault()
		{
			var config = new BaseTableConfig("Default", "Default view");
			config.AddColumn("Name", "Name", TableConfigColumnType.PDC_FILENAME);
			// With no width argument, a column is 20 wide.
			Assert.Equal(20, config.Columns.Single().Width);
		}

		[Fact]
		public void SerializerRoundTripsItemsAndTableConfigs()
		{
			var item = new AppItemInfo();
			item[AttrIndex.NameExt] = "a.prt";
			item[AttrIndex.Status] = ItemInfoStatus.isReadOnly;
			item["note"] = "n";
			// After the round trip the Status value comes back as an ItemInfoStatus, not text, and
			// the named value "note" survives too.
			var back = SerializableDataContract.Deserialize<AppItemInfo>(SerializableDataContract.Serialize(item));
			Assert.Equal("a.prt", back[AttrIndex.NameExt]);
			Assert.Equal(ItemInfoStatus.isReadOnly, back[AttrIndex.Status]);
			Assert.Equal("n", back["note"]);

			var config = new TableConfig("Default", "Default view");
			// This config is filled through Columns.Add rather than AddColumn. The copy keeps both
			// its label and the column's type.
			config.Columns.Add(new TableConfigColumn("Size", "Size", 8, TableConfigColumnType.PDC_SIZE_T));
			var configBack = SerializableDataContract.Deserialize<TableConfig>(SerializableDataContract.Serialize(config));
			Assert.Equal("Default view", configBack.Label);
			Assert.Equal(TableConfigColumnType.PDC_SIZE_T, configBack.Columns.Single().Type);
		}

		[Fact]
		public void ServiceAddressNamesAgentAndInterfaceVersion()
		{
			// The address is the base URI, then /Agent-, the version and the interface number
			// joined by a dash: "1.0" and 3 give /Agent-1.0-3.
			Assert.Equal(GlobalExternalConst.WPPServiceBaseUri + "/Agent-1.0-3", GlobalExternalConst.BuildServiceAddress("1.0", 3));
		}
	}
}
