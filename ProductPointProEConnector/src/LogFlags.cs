using System;
using System.Runtime.InteropServices;

namespace ProductPointProEConnector
{
    /// <summary>
    /// Bit flags that are combined with OR. Each value must stay a single distinct bit.
    /// </summary>
    [Flags]
    [ComVisible(false)]
    public enum LogFlags : uint
    {
        NO_LOGGING = 0x0000,
        PRINT_OUT_IN_LOG = 0x0001,
        PRINT_OUT_CHECKOUTS = 0x0002,
        // inside LibrarySearch you assign DWORD or directly signature,
        // signature: 1 in clientCOM, 2 in ClientMDSCA, 3 in GenericLib (NG/sharedCache is not used in CLE anymore)
        // see also outputToLog in TransactionManager.cpp
        PRINT_OUT_LIBSEARCH = 0x0004,
        PRINT_OUT_GETACCESS = 0x0008,
        PRINT_OUT_ROOT_DIR = 0x0010,
        PRINT_OUT_COM = 0x0020,
        PRINT_OUT_CHECKIN = 0x0040,
        PRINT_OUT_NOT_IMPLEMENTED = 0x0080,
        PRINT_OUT_OPENDIR = 0x0100,
        PRINT_OUT_OPENFILE = 0x0200,
        PRINT_OUT_HINT = 0x0400,
        PRINT_OUT_CLAIM = 0x0800,
        PRINT_OUT_FILE_WR = 0x1000,
        PRINT_OUT_LISTS = 0x2000,
        PRINT_OUT_HEAP = 0x4000,
        PRINT_OUT_NEWLOGFILE = 0x8000,
        PRINT_OUT_REOPENLOGFILE = 0x10000,
        PRINT_OUT_FREEDATA = 0x20000,
        PRINT_OUT_TAG_URL = 0x40000,
        PRINT_OUT_MODEL_ND = 0x80000,
        PRINT_OUT_SYSTEM_ND = 0x100000,
        PRINT_OUT_RULES_ND = 0x200000,
        PRINT_OUT_CONFIGS = 0x400000,
        PRINT_OUT_EXCEPTION = 0x800000,
        /// <summary>
        /// Bits 0x1000000 to 0x8000000 are not assigned, so new flags can use them without
        /// clashing.
        /// </summary>
        PRINT_OUT_FILTER = 0x10000000,
        PRINT_OUT_NO_SERVER = 0x80000000,
    }
}
