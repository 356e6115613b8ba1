/*
 * Value types that NimbusClient fills and returns through INimbusClient. Strings marshal as BSTRs,
 * string arrays as SAFEARRAYs of BSTR, and untyped values as VARIANTs. Each struct carries a fixed
 * Guid so COM can describe it as a record type. The converters in NimbusClient turn agent items
 * into these structs and back, so renaming or reordering fields affects both sides.
 */
using System.Runtime.InteropServices;

namespace ProductPointProEConnector
{
	// The structs that INimbusClient hands to the host. Pack = 1 and field order must match the
	// native structs.

	[Guid("3F4333F1-65D4-4368-A1E4-CC7CEE4AEC2D")]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[ComVisible(true)]
	public struct ProductItemStruct
	{
		[MarshalAs(UnmanagedType.BStr)]
		public string mName;
		[MarshalAs(UnmanagedType.BStr)]
		public string mPath;
		/// <summary>
		/// The ItemInfoStatus flags as an int. Item(ProductItemStruct) casts it back, and GetAccess
		/// tests it for isReadOnly.
		/// </summary>
		public int mStatus;
	}

	[Guid("D52CA998-362A-406C-8AD7-E198C7C36893")]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[ComVisible(true)]
	public struct DetailsInfoStruct
	{
		[MarshalAs(UnmanagedType.BStr)]
		public string mName;
		public int mStatus;
		/// <summary>
		/// The row of details the browser read returned for this entry; null when the agent gave no
		/// rows.
		/// </summary>
		[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
		public string[] mDetails;
	}

	[Guid("D1851C6A-07CA-4038-B7B9-F0AF85E17236")]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[ComVisible(true)]
	public struct DetailsInfoStructEx
	{
		[MarshalAs(UnmanagedType.BStr)]
		public string mName;
		public int mStatus;
		[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
		public string[] mDetails;
		[MarshalAs(UnmanagedType.BStr)]
		public string mPath;
	}

	[Guid("64272630-1B3C-451A-8B05-1D052756E45C")]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[ComVisible(true)]
	public struct DetailsInfoStructEx2
	{
		[MarshalAs(UnmanagedType.BStr)]
		public string mName;
		public int mStatus;
		[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
		public string[] mDetails;
		[MarshalAs(UnmanagedType.BStr)]
		public string mPath;
		/// <summary>
		/// The typed values that GetBrowserItems2 returned for this row, each marshalled as a
		/// VARIANT.
		/// </summary>
		[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)]
		public object[] mValues;
	}

	[Guid("669ECBC7-AC8E-4289-9595-F8CFFE7BCDC3")]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[ComVisible(true)]
	public struct TransactionMessageStruct
	{
		[MarshalAs(UnmanagedType.BStr)]
		public string mMessage;
		[MarshalAs(UnmanagedType.BStr)]
		public string mObject;
		/// <summary>
		/// The message's Type enum value as an int.
		/// </summary>
		public int mType;
	}

	[Guid("9A96446F-8CD1-4B08-BC47-0A0A6017D82C")]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[ComVisible(true)]
	public struct RenameInfoStruct
	{
		[MarshalAs(UnmanagedType.BStr)]
		public string mOldName;
		[MarshalAs(UnmanagedType.BStr)]
		public string mNewName;
	}

	[Guid("FEA4C4E7-8FA8-46E1-BF4F-A1C088A3CDC2")]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[ComVisible(true)]
	public struct ModelStampVersStruct
	{
		[MarshalAs(UnmanagedType.BStr)]
		public string mName;
		/// <summary>
		/// Copied into the TimeStamp attribute when NimbusClient builds a request item from this
		/// struct.
		/// </summary>
		public int mTimeStamp;
		[MarshalAs(UnmanagedType.BStr)]
		public string mVersion;
	}

	[Guid("E6663DE9-50FC-4EBC-97CF-80E80D268125")]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[ComVisible(true)]
	public struct NmbParameterDefStructL03
	{
		[MarshalAs(UnmanagedType.BStr)]
		public string mName;
		[MarshalAs(UnmanagedType.BStr)]
		public string mLabel;
		[MarshalAs(UnmanagedType.BStr)]
		public string mDescription;
		/// <summary>
		/// The definition's _type and _pClass enum values, each stored as an int.
		/// </summary>
		public int mType;
		public int mClass;
	}

	[Guid("7CFB839B-CC13-44F7-85A7-F26E53036118")]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[ComVisible(true)]
	public struct NmbValueL03Name
	{
		[MarshalAs(UnmanagedType.BStr)]
		public string mName;
		/// <summary>
		/// UnmanagedType.Struct marshals the object as a VARIANT, so the value keeps its own type;
		/// mType carries that type's enum value separately.
		/// </summary>
		[MarshalAs(UnmanagedType.Struct)]
		public object mValue;
		public int mType;
	}

	// Named only by the members that have no agent operation.

	[Guid("02AB1E39-6D08-4931-81F9-F000AEE5C84A")]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[ComVisible(true)]
	public struct ModifyStatusInfoStruct
	{
	}

	[Guid("89EAD08D-1BF1-434D-91D7-D029A9BA5901")]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[ComVisible(true)]
	public struct ModifyStatusActionStruct
	{
	}

	[Guid("2AF1D883-AB5C-4E62-8B64-9D76EB3491C7")]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[ComVisible(true)]
	public struct ModelStampStatusStruct
	{
	}
}
