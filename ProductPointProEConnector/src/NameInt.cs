/*
 * Declares COM-visible types with fixed GUIDs. ComNimbusError is a set of numeric status codes
 * with zero for success, and DependencyAsStoredStruct holds five strings laid out in order with
 * one-byte packing, each marshaled as a BSTR.
 */
using System;
using System.Runtime.InteropServices;

namespace ProductPointProEConnector
{
	[Guid("8DEA78BA-7FDA-44b1-8906-49ECC6649F0F")]
	[ComVisible(true)]
	public enum ComNimbusError
	{
		NE_SUCCESS		= 0,
		NE_INTERNAL		= 1,
		NE_THE_SAME		= 2,
		NE_ROOT_FOLDER	= 3,
		NE_EMPTY		= 4,
		NE_OUTRANGE		= 5,
		NE_NOT_A_DIR	= 6,
		NE_NOT_MY_PATH	= 7,
		NE_OFFLINE		= 8
	};

	// This no really accompanies any interfase. It just holds the data of dependencies.
	[Guid("6126EF40-B647-484f-80E2-E491DAAA9EBB")]
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	[ComVisible(true)]
	public struct DependencyAsStoredStruct
	{
		/// <summary>
		/// Field order is the unmanaged layout, so reordering or inserting fields changes what COM
		/// callers read.
		/// </summary>
		[MarshalAs(UnmanagedType.BStr)]
		public string		mName;
		[MarshalAs(UnmanagedType.BStr)]
		public string		mType;
		[MarshalAs(UnmanagedType.BStr)]
		public string		mLibName;
		[MarshalAs(UnmanagedType.BStr)]
		public string		mAsStoredName;
		[MarshalAs(UnmanagedType.BStr)]
		public string		mAsStoredLibName;
	};
}
