/*
 * Defines the EJX device's 34-row VariableDefine table and turns it into parameters and read
 * requests. InitParList makes one ParameterInfo per row in the inherited ParamInfoList.
 * SetParameterData then builds a CommDeviceInfo request for a given row index. A pattern 0x01 row
 * with sub-index 0 is joined by the rows right after it that have a positive sub-index and the
 * same m_nSendItem2. Together they form one request whose reply buffer is the sum of their sizes.
 * SetParameterData looks up ParamInfoList entries by label, so the list has to be filled before it
 * is called.
 */
using System.Collections;
using ServiceCommonUtils;


namespace RalnoRix
{
    public class EjxReader : BaseDeviceReader
    {
        /// <summary>
        /// Must equal the number of rows in htParIDLookup, because InitParList reads exactly this
        /// many rows and the grouping loop in SetParameterData is bounded by it.
        /// </summary>
        protected const int NUM_OF_PAIR_STRUCTS = 34;        //communication data count
        protected ParameterInfo pInfoAddr;      //Container for storing addresses on memory search information screen
        protected ParameterInfo pInfoLen;       //Container for storing length in memory search information window
        protected ParameterInfo pInfoData;      //Container to store the result value in the memory search information window

        /// <summary>
        /// Rows are addressed by position elsewhere: ServicePanel treats rows 17 to 31 ("Fc(Hz)" to
        /// "SP rate") as internal data, row 32 as the recover count and row 33 as the memory read,
        /// so inserting or reordering rows shifts those groups.
        /// </summary>
        public VariableDefine[] htParIDLookup = new VariableDefine[] {
            new VariableDefine(0x02, "STB", "TEST_4", -1, -1, 4198692, -1, "", -1, -1, true, 6, 4, ":0.00", "Style No."), //"TEST_4"

            new VariableDefine(0x00, "STB", "SENSOR_SN", -1, -1, 0, -1, "", -1, -1, false, 10, 32, ":s", "Serial No."),
            new VariableDefine(0x00, "STB", "MANUFAC_DATE", -1, -1, 0, -1, "", -1, -1, false, 13, 7, ":d", "Mftr. Date"),
            new VariableDefine(0x00, "STB", "SPECIAL_ORDER_ID", -1, -1, 0, -1, "", -1, -1, false, 10, 32, ":s", "Extra No."),
            new VariableDefine(0x01, "STB", "TEST_KEY1", -1, 0, 5249, 150, "TEST_KEY3", -1, 0, false, 10, 16, ":s", "Cap sn"),
            new VariableDefine(0x01, "STB", "TEST_KEY1", -1, 0, 5249, 150, "TEST_KEY3", -1, 1, false, 9, 4, ":d", "Cap date"),
            new VariableDefine(0x01, "STB", "TEST_KEY1", -1, 0, 5249, 150, "TEST_KEY3", -1, 3, false, 7, 4, ":0.00", "Cap rev"),
            new VariableDefine(0x01, "STB", "TEST_KEY1", -1, 0, 5249, 150, "TEST_KEY3", -1, 4, false, 10, 8, ":s", "Cap info"),
            new VariableDefine(0x00, "RS", "SOFT_DESC", -1, -1, 0, -1, "", -1, -1, false, 10, 32, ":s", "Soft Description"),
            new VariableDefine(0x01, "STB", "TEST_KEY1", -1, 0, 5249, 151, "TEST_KEY3", -1, 0, false, 10, 16, ":s", "Sens sn"),
            new VariableDefine(0x01, "STB", "TEST_KEY1", -1, 0, 5249, 151, "TEST_KEY3", -1, 1, false, 9, 4, ":d", "Sens date"),     
            new VariableDefine(0x01, "STB", "TEST_KEY1", -1, 0, 5249, 152, "TEST_KEY3", -1, 0, false, 10, 16, ":s", "Driver sn"),    
            new VariableDefine(0x01, "STB", "TEST_KEY1", -1, 0, 5249, 152, "TEST_KEY3", -1, 1, false, 9, 4, ":d", "Driver date"),  
            new VariableDefine(0x01, "STB", "TEST_KEY1", -1, 0, 5249, 153, "TEST_KEY3", -1, 0, false, 10, 16, ":s", "Amp sn"),
            new VariableDefine(0x01, "STB", "TEST_KEY1", -1, 0, 5249, 153, "TEST_KEY3", -1, 1, false, 9, 4, ":d", "Amp date"), 
            new VariableDefine(0x01, "STB", "TEST_KEY1", -1, 0, 5249, 153, "TEST_KEY3", -1, 2, false, 7, 4, ":0.00" , "Amp rev"), 
            new VariableDefine(0x01, "STB", "TEST_KEY1", -1, 0, 5249, 153, "TEST_KEY3", -1, 3, false, 10, 8, ":s", "Amp info"),   
            new VariableDefine(0x01, "STB", "TEST_KEY1", -1, 0, 5249, 100, "TEST_KEY2", -1, 0, false, 7, 4, ":G", "Fc(Hz)"),
            new VariableDefine(0x01, "STB", "TEST_KEY1", -1, 0, 5249, 100, "TEST_KEY2", -1, 1, false, 7, 4, ":G", "Fr(Hz)"),
            new VariableDefine(0x01, "STB", "TEST_KEY1", -1, 0, 5249, 100, "TEST_KEY2", -1, 2, false, 7, 4, ":G", "Fts(Hz)"),
            new VariableDefine(0x01, "STB", "TEST_KEY1", -1, 0, 5249, 100, "TEST_KEY2", -1, 3, false, 7, 4, ":G", "Fta(Hz)"),
            new VariableDefine(0x01, "STB", "TEST_KEY1", -1, 0, 5249, 100, "TEST_KEY2", -1, 4, false, 7, 4, ":G", "X"),
            new VariableDefine(0x01, "STB", "TEST_KEY1", -1, 0, 5249, 100, "TEST_KEY2", -1, 5, false, 7, 4, ":G", "Y"),
            new VariableDefine(0x01, "STB", "TEST_KEY1", -1, 0, 5249, 100, "TEST_KEY2", -1, 6, false, 7, 4, ":G", "Yh"),
            new VariableDefine(0x01, "STB", "TEST_KEY1", -1, 0, 5249, 100, "TEST_KEY2", -1, 7, false, 7, 4, ":G", "DP comp"),
            new VariableDefine(0x01, "STB", "TEST_KEY1", -1, 0, 5249, 100, "TEST_KEY2", -1, 8, false, 7, 4, ":G", "SP comp"),
            new VariableDefine(0x01, "STB", "TEST_KEY1", -1, 0, 5249, 100, "TEST_KEY2", -1, 9, false, 7, 4, ":G", "DP adj"),
            new VariableDefine(0x01, "STB", "TEST_KEY1", -1, 0, 5249, 100, "TEST_KEY2", -1, 10, false, 7, 4, ":G", "DP A rate"),
            new VariableDefine(0x01, "STB", "TEST_KEY1", -1, 0, 5249, 100, "TEST_KEY2", -1, 11, false, 7, 4, ":G", "DP B rate"),
            new VariableDefine(0x01, "STB", "TEST_KEY1", -1, 0, 5249, 100, "TEST_KEY2", -1, 12, false, 7, 4, ":G", "DP C rate"),
            new VariableDefine(0x01, "STB", "TEST_KEY1", -1, 0, 5249, 100, "TEST_KEY2", -1, 13, false, 7, 4, ":G", "SP adj"),
            new VariableDefine(0x01, "STB", "TEST_KEY1", -1, 0, 5249, 100, "TEST_KEY2", -1, 14, false, 7, 4, ":G", "SP rate"),
            new VariableDefine(0x01, "STB", "TEST_KEY1", -1, 0, 0, 7, "TEST_KEY3", -1, 0, true, 1, 1, ":x2", "Recover Count"),
            new VariableDefine(0x02, "STB", "TEST_4", -1, -1, 0, -1, "", -1, -1, true, 6, 4, "0:0000", "read_memory_data")  //"read_memory_data" ReadMemoryData
        };

        public EjxReader()
        {
        }

        /// <summary>
        /// Adds one ParameterInfo per table row in table order, so list position i matches row i;
        /// ServicePanel's text export relies on this when it places section headings at positions
        /// 0, 17 and 32.
        /// </summary>
        protected override void InitParList()
        {
            ParameterInfo pInfo;
            TStatusType iSta = TStatusType.STS_EDITING | TStatusType.STS_VIEWED;

            for (int i = 0; i < NUM_OF_PAIR_STRUCTS; i++)
            {
                VariableDefine variableDefine = htParIDLookup[i];
                // m_nParamType is cast straight to TValueType, so its numeric values have to match
                // that enum.
                pInfo = new ParameterInfo(variableDefine.m_strLabel, iSta, variableDefine.m_strDispFormat, (TValueType)variableDefine.m_nParamType);
                pInfo.ByteLength = variableDefine.m_nParamSize;
                pInfo.Label = variableDefine.m_strLabel;
                ParamInfoList.AddParameter(pInfo);
            }
        }

        /// <summary>
        /// Allow commInfo Container to send data.
        /// </summary>
        /// <param name="commInfo"></param>
        /// <param name="readPointer"></param>
        public override void SetParameterData(ref CommDeviceInfo commInfo, int readPointer)
        {
            // commInfo gets a new instance on every call, so containers stored by the caller from
            // earlier calls are not overwritten.
            commInfo = new CommDeviceInfo();
            commInfo.replyPaket = new ArrayList();

            var variableDefine = htParIDLookup[readPointer];
            commInfo.variableData = variableDefine;
            ParameterInfo pInfo;

            // A pattern 0x01 row with a sub-index other than 0 gets only variableData and an empty
            // replyPaket here, no replyData; its value travels in the request built for the group
            // row before it.
            if (htParIDLookup[readPointer].m_nPattern == 0x01)
            {
                if (htParIDLookup[readPointer].m_nRecSubIndex == 0)
                {
                    //First parameter length
                    int nPreviousLength = 0;

                    pInfo = ParamInfoList.GetItemByID(htParIDLookup[readPointer].m_strLabel);
                    nPreviousLength += htParIDLookup[readPointer].m_nParamSize;
                    commInfo.replyPaket.Add(pInfo);

                    //Last object index, no following entries.
                    if (readPointer == 33)
                    {
                        commInfo.replyData = new byte[nPreviousLength];
                        return;
                    }

                    // Scans forward from the next row, appending each row whose sub-index is
                    // positive and whose m_nSendItem2 matches the leading row's; the first row
                    // breaking either test ends the group and sizes replyData. For grouped sizes
                    // 16, 4, 4 and 8 the buffer is 32 bytes and replyPaket holds four
                    // ParameterInfo objects in row order.
                    for (int i = 1; i < NUM_OF_PAIR_STRUCTS; i++)
                    {
                        if (htParIDLookup[readPointer + i].m_nRecSubIndex <= 0 || htParIDLookup[readPointer].m_nSendItem2 != htParIDLookup[readPointer + i].m_nSendItem2)
                        {
                            commInfo.replyData = new byte[nPreviousLength];
                            return;
                        }

                        pInfo = ParamInfoList.GetItemByID(htParIDLookup[readPointer + i].m_strLabel);
                        nPreviousLength += htParIDLookup[readPointer + i].m_nParamSize;
                        commInfo.replyPaket.Add(pInfo);
                    }
                }
            }
            else
            {
                // Any other pattern reads one row alone, with a reply buffer of exactly that row's
                // m_nParamSize bytes.
                commInfo.replyData = new byte[htParIDLookup[readPointer].m_nParamSize];
                pInfo = ParamInfoList.GetItemByID(htParIDLookup[readPointer].m_strLabel);
                commInfo.replyPaket.Add(pInfo);
            }
        }
    }
}
