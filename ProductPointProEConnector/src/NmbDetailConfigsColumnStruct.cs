using System.Runtime.InteropServices;
using ExternalInterface;

namespace ProductPointProEConnector
{
	/// <summary>
	/// One column of a table config as the host reads it. Pack = 1 and field order must match the
	/// native struct.
	/// </summary>
	[Guid("46FD5135-2DE8-4226-8D53-0F0C02C6BBD1")]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[ComVisible(true)]
	public struct NmbDetailConfigsColumnStruct
	{
		[MarshalAs(UnmanagedType.BStr)]
		public string mName;
		[MarshalAs(UnmanagedType.BStr)]
		public string mLabel;
		public int mWidth;
		public int mType;

		[ComVisible(false)]
		internal NmbDetailConfigsColumnStruct Init(ITableConfigColumn column)
		{
			mName = column.Name;
			mLabel = column.Label;
			mWidth = column.Width;
			mType = (int)column.Type;
			return this;
		}
	}
}
