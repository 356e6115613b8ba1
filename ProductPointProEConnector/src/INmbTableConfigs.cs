/*
 * Declares a COM-visible table configuration interface that returns its name and label as BSTRs
 * and its columns as a counted array of column structures.
 */
using System.Runtime.InteropServices;

namespace ProductPointProEConnector
{
	[Guid("A2DFB741-5140-4030-A310-4887E1E3E478")]
	[ComVisible(true)]
	public interface INmbTableConfigs
	{
		[ComVisible(true)]
		[return: MarshalAs(UnmanagedType.BStr)]
        string GetName();

		[ComVisible(true)]
		[return: MarshalAs(UnmanagedType.BStr)]
        string GetLabel();

	    [ComVisible(true)]
        void GetColumns([MarshalAs(UnmanagedType.LPArray)] out NmbDetailConfigsColumnStruct[] columns, out int nCount);
	}
}
