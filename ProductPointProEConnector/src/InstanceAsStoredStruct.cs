/*
 * Declares a one-byte-packed structure that pairs two BSTR strings, a name and its as-stored name,
 * for instance arrays passed across COM.
 */
using System.Runtime.InteropServices;

namespace ProductPointProEConnector
{
    [Guid("A4F93F5A-AA0E-4d9c-9159-AC15EC122191")]
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct InstanceAsStoredStruct
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string mName;

        [MarshalAs(UnmanagedType.BStr)]
        public string mAsStoredName;
    }
}
