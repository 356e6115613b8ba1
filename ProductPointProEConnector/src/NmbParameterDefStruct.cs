using System.Runtime.InteropServices;
using ExternalInterface;

namespace ProductPointProEConnector
{
	/// <summary>
	/// The two names of a parameter: as the CAD application knows it and as the agent stores it.
	/// </summary>
	[Guid("4F198218-BEDC-4E6A-88D7-1F6B5D8C9AA1")]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[ComVisible(true)]
	public struct NmbParameterDefStruct
	{
		[MarshalAs(UnmanagedType.BStr)]
		public string mProEName;
		[MarshalAs(UnmanagedType.BStr)]
		public string mDBName;

		[ComVisible(false)]
		internal void Init(NmbProeParam param)
		{
			mProEName = param.ProEName;
			mDBName = param.DBName;
		}
	}
}
