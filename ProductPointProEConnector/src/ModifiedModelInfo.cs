/*
 * Holds one modified model's details as a flat record for COM callers, with fields kept in
 * declared order and byte-packed. Strings are marshalled as BSTRs. The change type, modifiedOn
 * value and content size are private ints that only Init sets.
 */
using System;
using System.Runtime.InteropServices;
using ExternalInterface;

namespace ProductPointProEConnector {
    [ComVisible(true)]
    [Guid("7BB1E202-8421-45c8-BF8A-B312BCAD8A87")]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ModifiedModelInfo {
        [MarshalAs(UnmanagedType.BStr)]
        public string m_modelName;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_message;
        /// <summary>
        /// Private fields still take their place in the sequential layout, so removing or
        /// reordering them changes what COM callers read.
        /// </summary>
        private int m_changeType;
        private int m_modifiedOn;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_modifierName;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_modifierMail;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_revString;
        private int m_contentSize;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_modelDBStatus;

        /// <summary>
        /// Hidden from COM. Because this is a struct, Init must be called on the variable itself;
        /// calling it on a copy leaves the original unset.
        /// </summary>
        [ComVisible(false)]
        internal void Init(string modelName, string message, RTAMdlChangeType changeType, int modifiedOn, 
            string modifierName, string modifierMail, string revString, int contentSize, string dbStatuses) {
            m_modelName = modelName;
            m_message = message;
            // The enum is stored as its integer value so the field keeps a fixed int layout.
            m_changeType = (int)changeType;
            m_modifiedOn = modifiedOn;
            m_modifierName = modifierName;
            m_modifierMail = modifierMail;
            m_revString = revString;
            m_contentSize = contentSize;
            m_modelDBStatus = dbStatuses;
        }
    }
}
