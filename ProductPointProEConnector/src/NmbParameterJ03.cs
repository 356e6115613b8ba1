/*
 * Represents one parameter for COM callers: a value, optional minimum and maximum bounds, an
 * optional list of allowed values, and a definition struct. Internal constructors fill it from a
 * name, a definition or an NmbProeParam. The public setters change the bounds and allowed values
 * afterwards. IsRestricted reports which kind of restriction applies, and GetParameAccessTbl
 * returns a fixed two-row access table.
 */
using System;
using System.Runtime.InteropServices;
using ExternalInterface;

namespace ProductPointProEConnector {
    [ComVisible(true)]
    [ProgId("NimbusComClient.NmbParameterJ03")]
    [Guid("693287E0-B2B5-437b-BC2E-DB12842CAEDA")]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class NmbParameterJ03 : INmbParameterJ03 {

        /// <summary>
        /// Typed as object so it can hold any COM variant value.
        /// </summary>
        private object mValue;
        private object mMaxValue;
        private object mMinValue;
        private object[] mEnums;
        private NmbParameterDefStruct mDefinition;

        internal NmbParameterJ03(string DBName, object Value) {
            mValue = Value;
            // The DB name and the ProE name both take DBName. The other definition fields stay at
            // their defaults.
            mDefinition.mProEName = mDefinition.mDBName = DBName;
        }

        internal NmbParameterJ03(NmbParameterDefStruct definition, object Value) {
            mValue = Value;
            mDefinition = definition;
        }

        internal NmbParameterJ03(NmbProeParam sysParam) {
            mValue = sysParam.Value;
            mMaxValue = sysParam.MaxValue;
            mMinValue = sysParam.MinValue;
            mEnums = sysParam.Enum;
            // Init is called on the field itself, so the struct stored in mDefinition is filled in
            // place.
            mDefinition.Init(sysParam);
        }

        /// <summary>
        /// Public parameterless constructor for COM creation. The value, bounds and allowed-value
        /// list are null, and the definition holds default values.
        /// </summary>
        public NmbParameterJ03() { }

        public object GetValue() {
            return mValue;
        }

        /// <summary>
        /// The result is always a one-element array holding a copy of the definition, and the
        /// method returns 0.
        /// </summary>
        public int GetDefinition(out NmbParameterDefStruct[] definition) {
            definition = new NmbParameterDefStruct[1];
            definition[0] = mDefinition;
            return 0;
        }

        /// <summary>
        /// The allowed-value list is checked first. With enums set, the result is 1 even if bounds
        /// exist. With only a minimum set, it is -1. With nothing set, it is 0.
        /// </summary>
        public int IsRestricted() {
            int result = 0;
            if (mEnums != null) {
                result++;
            } else if (mMinValue != null || mMaxValue != null) {
                result--;
            }
            return result;
        }

        /// <summary>
        /// No check is made. Passing null clears the bound, which can turn IsRestricted's result
        /// from -1 to 0.
        /// </summary>
        public int SetMinrange(object v) {
            mMinValue = v;
            return 0;
        }

        public object GetMinrange() {
            return mMinValue;
        }

        public int SetMaxrange(object v) {
            mMaxValue = v;
            return 0;
        }

        public object GetMaxrange() {
            return mMaxValue;
        }

        public int SetEnums(object[] v) {
            mEnums = v;
            return 0;
        }

        public int GetEnums(out object[] enums, out int nCount) {
            // This hands out the stored array itself, not a copy. When no enums are set, nCount is
            // 0 and enums is null.
            enums = mEnums;
            nCount = 0;
            if (mEnums != null) {
                nCount = mEnums.Length;
            }
            return 0;
        }

        /// <summary>
        /// The table is the same two rows whatever the parameter's state: ProE read-only and Nimbus
        /// full access. mApplication holds each enum's integer value as a decimal string, and
        /// nCount is 2.
        /// </summary>
        public int GetParameAccessTbl(out NmbParameAccessTblStruct[] tbl, out int nCount) {
            tbl = new NmbParameAccessTblStruct[2];
            tbl[0].mApplication = ((int)NmbApplicationTypes.ND_ApplProE).ToString();
            tbl[0].mAccessValue = (int)NmbAccessTblValues.ND_ReadOnly;
            tbl[1].mApplication = ((int)NmbApplicationTypes.ND_ApplNimbus).ToString();
            tbl[1].mAccessValue = (int)NmbAccessTblValues.ND_FullParamAccess;
            nCount = tbl.Length;
            return 0;
        }
    }
}
