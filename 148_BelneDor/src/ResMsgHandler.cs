/*
 * Maps a HART command number and response code to a message name, then to localized text.
 * LookupErrMsgName first normalizes the pair: a busy code returns at once, and codes whose meaning
 * does not depend on the command have the command replaced by 0. It then scans the static table
 * for an exact (command, code) row. GetErrorMsg(int, int) passes a found name to DTMResource,
 * while GetErrorMsg(string) resolves a name directly and turns a null result into an empty string.
 */
namespace BelneDor
{
    /// <summary>
    /// 命令错误信息（Response Code）
    /// cmdNumber为指令码，respCode为错误代码
    /// </summary>
    public struct ErrMsgTuple
    {
        /// <summary>
        /// Command number the row applies to; 0 marks a response code that means the same for every
        /// command.
        /// </summary>
        public int cmdNumber;
        public int respCode;
        /// <summary>
        /// Resource key looked up through DTMResource, not display text.
        /// </summary>
        public string msgID;

        public ErrMsgTuple(int cmd, int respC, string msg)
        {
            this.cmdNumber = cmd;
            this.respCode = respC;
            this.msgID = msg;
        }
    }

    /// <summary>
    /// HART应答信息处理类。根据命令码和Response Code查询错误信息表，
    /// 并通过相应函数返回错误信息。
    /// </summary>
    public class HartRespMsg
    {
        public HartRespMsg()
        {
        }
        /// <summary>
        /// 根据byCmdNumber和byRespCode查找错误信息名。
        /// </summary>
        /// <param name="byCmdNumber">命令码</param>
        /// <param name="byRespCode">命令应答码</param>
        /// <returns>根据byCmdNumber和byRespCode查找到的错误信息</returns>
        public static string LookupErrMsgName(int byCmdNumber, int byRespCode)
        {
            string id = "IDM_NO_SPECIFIC_ERROR"; // 默认错误信息
            // 设备忙
            if (byRespCode == 0x20)
            {
                // Response code 0x20 (32) returns the busy name for any command, before
                // normalization and without scanning the table.
                id = "IDM_DEVICE_BUSY";
                return id;
            }
            // 字段错误
            switch (byRespCode)
            {
                // These codes (0 to 6, 0x10 = 16, 0x40 = 64) are generic, so the command is
                // replaced by 0 to reach the shared rows; e.g. command 35 with code 3 becomes (0,
                // 3) and yields IDM_PASSED_PARAM_TOO_HIGH.
                case 0x00:
                case 0x01:
                case 0x02:
                case 0x03:
                case 0x04:
                case 0x05:
                case 0x06:
                case 0x10:
                case 0x40:
                    byCmdNumber = 0;
                    break;
                // Code 7 maps to the generic write-protect row for every command except 251
                // (0xFB); for 251 the pair stays (251, 7), which has no row, so the lookup returns
                // null.
                case 0x07:
                    // 设备处于写入保护状态
                    // 指令251除外
                    if (byCmdNumber != 0xFB)
                        byCmdNumber = 0;
                    break;
                // Other codes, such as 8 to 14, keep their command number, so their meaning
                // depends on it: (35, 9) gives IDM_LRV_TOO_HIGH while (36, 9) gives
                // IDM_APPLIED_PROCESS_TOO_HIGH.
                default:
                    break;
            }
            int nCmdNumber = byCmdNumber;
            int nRespCodeclassid = byRespCode;
            // look up the error code in the config table
            // return null if we cannot find the specified error code
            for (int nIndex = 0; nIndex < g_MsgLookupTable.Length; ++nIndex)
            {
                ErrMsgTuple item = g_MsgLookupTable[nIndex];
                // The first row matching both fields wins, so a pair added to the table twice
                // would only ever return its first row.
                if (item.cmdNumber == nCmdNumber && item.respCode == nRespCodeclassid)
                {
                    return item.msgID;
                }
            }
            // No row exists for the normalized pair, e.g. command 99 with code 9; callers must
            // handle null.
            return null;
        }
        /// <summary>
        /// 根据byCmdNumber和byRespCode查找错误信息。
        /// </summary>
        /// <param name="nCmdNumber">命令码</param>
        /// <param name="nRespCode">命令应答码</param>
        /// <returns>根据byCmdNumber和byRespCode查找到的错误信息</returns>
        public static string GetErrorMsg(int nCmdNumber, int nRespCode)
        {
            // A null name passes straight through as null, so callers can tell an unknown pair
            // from a found one.
            string errorInfo = LookupErrMsgName(nCmdNumber, nRespCode);
            if (errorInfo != null)
            {
                // The found name is a key such as IDM_LRV_TOO_HIGH, resolved to text by
                // DTMResource.
                return DTMResource.GetString(errorInfo);
            }
            return null;
        }
        /// <summary>
        /// 根据Msg Name查找错误信息。
        /// </summary>
        /// <param name="msgName">错误信息名</param>
        /// <returns>根据Msg Name查找到的错误信息</returns>
        public static string GetErrorMsg(string msgName)
        {
            // 在资源文件里查找错误信息。
            string msgContext = DTMResource.GetString(msgName);

            // Unlike the two-argument overload, this one never returns null: a null from
            // DTMResource becomes an empty string, so callers can display the result directly.
            if (msgContext == null)
            {
                msgContext = "";
            }
            return msgContext;
        }
        /// <summary>
        /// 应答信息表（命令码，应答码，错误信息名）
        /// </summary>
        private static ErrMsgTuple[] g_MsgLookupTable =
            new ErrMsgTuple[]{
                                 new ErrMsgTuple(0, 0, "IDM_NO_SPECIFIC_ERROR"),
                                 new ErrMsgTuple(0, 1, "IDM_TYPE_CODE_MISMATCH"),
                                 new ErrMsgTuple(0, 2, "IDM_INVALID_SELECTION"),
                                 new ErrMsgTuple(0, 3, "IDM_PASSED_PARAM_TOO_HIGH"),
                                 new ErrMsgTuple(0, 4, "IDM_PASSED_PARAM_TOO_LOW"),
                                 new ErrMsgTuple(0, 5, "IDM_INCORRECT_BYTE_COUNT"),
                                 new ErrMsgTuple(0, 6, "IDM_XMTR_SPEC_CMD_ERROR"),
                                 new ErrMsgTuple(0, 7, "IDM_IN_WRITE_PROTECT"),
                                 new ErrMsgTuple(0, 16, "IDM_ACCESS_RESTRICTED"),
                                 new ErrMsgTuple(0, 32, "IDM_DEVICE_BUSY"),
                                 new ErrMsgTuple(0, 64, "IDM_UNKNOWN_ERROR"),
                                 new ErrMsgTuple(1, 8, "IDM_UPDATE_FAILURE"),
                                 new ErrMsgTuple(2, 8, "IDM_UPDATE_FAILURE"),
                                 new ErrMsgTuple(3, 8, "IDM_UPDATE_FAILURE"),
                                 new ErrMsgTuple(34, 8, "IDM_SET_TO_NEAREST"),
                                 new ErrMsgTuple(35, 9, "IDM_LRV_TOO_HIGH"),
                                 new ErrMsgTuple(36, 9, "IDM_APPLIED_PROCESS_TOO_HIGH"),
                                 new ErrMsgTuple(37, 9, "IDM_APPLIED_PROCESS_TOO_HIGH"),
                                 new ErrMsgTuple(43, 9, "IDM_APPLIED_PROCESS_TOO_HIGH"),
                                 new ErrMsgTuple(45, 9, "IDM_NOT_IN_PROPER_CMODE"),
                                 new ErrMsgTuple(46, 9, "IDM_NOT_IN_PROPER_CMODE"),
                                 new ErrMsgTuple(130, 9, "IDM_APPLIED_PROCESS_TOO_HIGH"),
                                 new ErrMsgTuple(131, 9, "IDM_APPLIED_PROCESS_TOO_HIGH"),
                                 new ErrMsgTuple(132, 9, "IDM_INVALID_MODULE_TYPE_CODE"),
                                 new ErrMsgTuple(133, 9, "IDM_APPLIED_PROCESS_TOO_HIGH"),
                                 new ErrMsgTuple(35, 10, "IDM_LRV_TOO_LOW"),
                                 new ErrMsgTuple(36, 10, "IDM_APPLIED_PROCESS_TOO_LOW"),
                                 new ErrMsgTuple(37, 10, "IDM_APPLIED_PROCESS_TOO_LOW"),
                                 new ErrMsgTuple(43, 10, "IDM_APPLIED_PROCESS_TOO_LOW"),
                                 new ErrMsgTuple(130, 10, "IDM_APPLIED_PROCESS_TOO_LOW"),
                                 new ErrMsgTuple(131, 10, "IDM_APPLIED_PROCESS_TOO_LOW"),
                                 new ErrMsgTuple(132, 10, "IDM_INVALID_RANGE_CODE"),
                                 new ErrMsgTuple(133, 10, "IDM_APPLIED_PROCESS_TOO_LOW"),
                                 new ErrMsgTuple(35, 11, "IDM_URV_TOO_HIGH"),
                                 new ErrMsgTuple(40, 11, "IDM_IN_MULTIDROP_MODE"),
                                 new ErrMsgTuple(45, 11, "IDM_IN_MULTIDROP_MODE"),
                                 new ErrMsgTuple(46, 11, "IDM_IN_MULTIDROP_MODE"),
                                 new ErrMsgTuple(130, 11, "IDM_EXCESS_CORRECTION_ATTEMPTED"),
                                 new ErrMsgTuple(131, 11, "IDM_EXCESS_CORRECTION_ATTEMPTED"),
                                 new ErrMsgTuple(35, 12, "IDM_URV_TOO_LOW"),
                                 new ErrMsgTuple(133, 12, "IDM_INVALID_CHARACTERIZATION"),
                                 new ErrMsgTuple(35, 13, "IDM_RANGE_VALUE_OUT_OF_LIMIT"),
                                 new ErrMsgTuple(133, 13, "IDM_RANGE_SENSOR_TYPE_UNKNOWN"),
                                 new ErrMsgTuple(35, 14, "IDM_SPAN_TOO_SMALL"),
                                 new ErrMsgTuple(36, 14, "IDM_SPAN_TOO_SMALL"),
                                 new ErrMsgTuple(37, 14, "IDM_LRV_CAUSE_URV_ERROR"),
                                 new ErrMsgTuple(133, 14, "IDM_SPAN_TOO_SMALL"), 
                             };
    }
}
