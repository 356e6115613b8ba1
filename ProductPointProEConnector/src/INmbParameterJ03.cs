/*
 * Declares a COM-visible parameter interface together with the access-table row it returns. A
 * parameter exposes its value, min and max ranges, enumerated values and an access table, passed
 * as VARIANTs or C-style arrays. Members without PreserveSig return their value directly and
 * report failure as an exception.
 */
using System;
using System.Runtime.InteropServices;

namespace ProductPointProEConnector
{
	[Guid("1BBAB22C-880A-4548-9539-4918BD0806B6")]
	[ComVisible(true)]
	public interface INmbParameterJ03
	{
		[ComVisible(true)]
		[return: MarshalAs(UnmanagedType.Struct)]
        object GetValue();

	    [PreserveSig]
        int GetDefinition([MarshalAs(UnmanagedType.LPArray)]out NmbParameterDefStruct[] definition);

		[PreserveSig]
		[ComVisible(true)]
        int SetMinrange([MarshalAs(UnmanagedType.Struct)] object v);
        
		[ComVisible(true)]
		[return: MarshalAs(UnmanagedType.Struct)]
        object GetMinrange();

		[PreserveSig]
		[ComVisible(true)]
        int SetMaxrange([MarshalAs(UnmanagedType.Struct)] object v);

		[ComVisible(true)]
		[return: MarshalAs(UnmanagedType.Struct)]
        object GetMaxrange();

        [PreserveSig]
        [ComVisible(true)]
        int SetEnums([MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.Struct)] object[]   v);

        [PreserveSig]
        [ComVisible(true)]
	    int IsRestricted();

	    /// <summary>
	    /// enums arrives as an array of VARIANTs, so each element is a boxed object, with nCount
	    /// giving how many there are.
	    /// </summary>
	    [PreserveSig]
        [ComVisible(true)]
        int GetEnums([MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.Struct)]out object[] enums,
                     out int nCount);

	    [PreserveSig]
        [ComVisible(true)]
        int GetParameAccessTbl([MarshalAs(UnmanagedType.LPArray)] out NmbParameAccessTblStruct[]  tbl, out int nCount);
	}


    /// <summary>
    /// Pack = 1 removes padding, so a row is the BSTR pointer followed directly by the 4-byte int:
    /// 12 bytes in a 64-bit process and 8 in a 32-bit one.
    /// </summary>
    [Guid("7B9E2299-5DA6-4293-BF48-8C374576D15B")]
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NmbParameAccessTblStruct 
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string mApplication;

        public int mAccessValue;
    }
}
