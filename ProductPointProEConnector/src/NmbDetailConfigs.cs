/*
 * Exposes a named, labelled set of table columns to COM clients. Internal code fills the columns,
 * either from an ITableConfig or through AddColumn. COM callers read the columns back as an array
 * plus a count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ExternalInterface;

namespace ProductPointProEConnector {
    [ComVisible(true)]
    [ProgId("NimbusComClient.NmbDetailConfigs")]
    [Guid("80278140-2896-4dc4-AA24-EF06C45A241D")]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class NmbDetailConfigs : INmbTableConfigs {
        private string mName;
        private string mLabel;
        /// <summary>
        /// Initialised inline, so every constructor starts with an empty list. Columns keep the
        /// order they were added in.
        /// </summary>
        private List<NmbDetailConfigsColumnStruct> mColumns = new List<NmbDetailConfigsColumnStruct>();

        internal NmbDetailConfigs(string name, string label) {
            mName = name;
            mLabel = label;
        }

        /// <summary>
        /// Chains to the name/label constructor first, then converts each source column in
        /// enumeration order.
        /// </summary>
        internal NmbDetailConfigs(ITableConfig configs) : this(configs.Name, configs.Label) {
            foreach (ITableConfigColumn i in configs.Columns) {
                NmbDetailConfigsColumnStruct column = new NmbDetailConfigsColumnStruct();
                // The value returned by Init is what gets added, not the local variable.
                mColumns.Add(column.Init(i));
            }
        }

        /// <summary>
        /// Public parameterless constructor for COM creation. Name and label become empty strings
        /// rather than null, and there are no columns.
        /// </summary>
        public NmbDetailConfigs() {
            mName = mLabel = String.Empty;
        }

        public string GetName() {
            return mName;
        }

        public string GetLabel() {
            return mLabel;
        }

        public void GetColumns(out NmbDetailConfigsColumnStruct[] columns, out int nCount) {
            // ToArray returns a new array, so callers cannot change the list through it. With no
            // columns, this gives an empty array and a count of 0.
            columns = mColumns.ToArray();
            nCount = mColumns.Count;
        }

        [ComVisible(false)]
        internal void AddColumn(string name, string label, int width, int type) {
            NmbDetailConfigsColumnStruct tmp = new NmbDetailConfigsColumnStruct();
            tmp.mName = name;
            tmp.mLabel = label;
            tmp.mWidth = width;
            tmp.mType = type;
            mColumns.Add(tmp);
        }
    }
}
