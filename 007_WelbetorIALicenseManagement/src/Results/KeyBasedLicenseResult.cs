namespace Welbetor.IA.License.Management.Results
{
    using Welbetor.IA.License.DataTypes;

    public class KeyBasedLicenseResult : LicenseResult
    {
        /// <summary>
        /// Status codes returned by the native decoder. SUCCEED is 0, and the errors follow as 1, 2
        /// and 3. Reordering or inserting members changes how native codes are read.
        /// </summary>
        public enum ResultCode
        {
            SUCCEED = 0,
            ERR_LENGTH,
            ERR_NOALPHA,
            ERR_CHECKSUM,
        }
        /// <summary>
        /// Managed copy of the decoded serial details. The fields hold their defaults unless the
        /// status is SUCCEED.
        /// </summary>
        public struct KeyCodeInfo
        {
            /// <summary>
            /// Manfacture date
            /// </summary>
            public string Date;
            
            /// <summary>
            /// Customer name
            /// </summary>
            public string CustName;
            
            /// <summary>
            /// Product A code
            /// </summary>
            public string Product1;
            
            /// <summary>
            /// Product B code
            /// </summary>
            public char Product2;
            
            /// <summary>
            /// System number
            /// </summary>
            public char Add;
            
            /// <summary>
            /// Language ID
            /// </summary>
            public long LangID;
            
            /// <summary>
            /// Tral flag
            /// </summary>
            public long TrialFlag;
            
            /// <summary>
            /// Major version
            /// </summary>
            public long Ver;
            
            /// <summary>
            /// Revision
            /// </summary>
            public long Rev;
            
            /// <summary>
            /// Special code
            /// </summary>
            public long Code;
            
            /// <summary>
            /// Production no.
            /// </summary>
            public long Place;
            
            /// <summary>
            /// Total
            /// </summary>
            public long Total;
            
        };

        private ResultCode result;
        public ResultCode Result
        {
            get
            {
                return this.result;            
            }

            private set
            {
                this.result = value;
            }
        }
        private KeyCodeInfo resultInfo;
        public KeyCodeInfo ResultInfo
        {
            get
            {
                return this.resultInfo;
            }

            private set
            {
                this.resultInfo = value;
            }
        }
        /// <summary>
        /// Always check Result before using ResultInfo. On failure, the info holds default values.
        /// </summary>
        public KeyBasedLicenseResult(ResultCode result, KeyCodeInfo resultInfo)
        {
            this.Result = result;
            this.ResultInfo = resultInfo;
        }
    }
}
