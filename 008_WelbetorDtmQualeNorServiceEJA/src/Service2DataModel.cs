/*
 * Builds the parameter set and ten read requests for a second service screen, and sorts the
 * requests into the view model's groups. The constructor takes the request list and four group
 * lists from the view model. It then registers every named field, plus three memory-read fields
 * for address, length and data, in the shared ParameterInfoList. Finally it appends one request
 * per read pointer and copies each into its groups. InitParList must run before
 * CreateParametersList, because every request looks up parameters by ID and the memory-read
 * request uses the fields InitParList creates.
 */
using System.Collections;
using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor.Service.EJA
{
    public class Service2DataModel
    {
        #region Field
        /// <summary>
        /// Request list from the view model. CreateParametersList expects it to be empty on entry,
        /// because it reads back entry i right after adding request i.
        /// </summary>
        private List<ICommunicationData> commDataList;
        private ParameterInfoList paramInfoList;

        /// <summary>
        /// Memory-read fields. The pointer-9 request uses these three objects directly in both of
        /// its lists rather than building new ones.
        /// </summary>
        private ParameterInfo pInfoAddr;
        private ParameterInfo pInfoLen;
        private ParameterInfo pInfoData;
        /// <summary>
        /// Group lists from the view model: allParamData gets pointers 0 to 8, internalParamData
        /// pointers 5 to 7, recoverParamData pointer 8 and memReadParamData pointer 9.
        /// </summary>
        private ArrayList allParamData;
        private ArrayList internalParamData;
        private ArrayList recoverParamData;
        private ArrayList memReadParamData;
        #endregion

        #region Constructor
        public Service2DataModel(Service2ViewModel viewModel)
        {
            commDataList = viewModel.CommDataList;
            paramInfoList = viewModel.ParamInfoList;
            allParamData = viewModel.AllParamData;
            internalParamData = viewModel.InternalParamData;
            recoverParamData = viewModel.RecoverParamData;
            memReadParamData = viewModel.MemReadParamData;

            // init the parameters list
            InitParList();

            // create the parameters list.
            CreateParametersList();
        }
        #endregion

        #region Property
        private List<ICommunicationData> CommDataList {
            get { return commDataList; }
            set { commDataList = value; }
        }

        private ParameterInfoList ParamInfoList {
            get { return paramInfoList; }
            set { paramInfoList = value; }
        }

        private ParameterInfo PInfoAddr {
            get { return pInfoAddr; }
            set { pInfoAddr = value; }
        }

        private ParameterInfo PInfoLen {
            get { return pInfoLen; }
            set { pInfoLen = value; }
        }

        private ParameterInfo PInfoData {
            get { return pInfoData; }
            set { pInfoData = value; }
        }

        private ArrayList AllParamData {
            get { return allParamData; }
            set { allParamData = value; }
        }

        private ArrayList InternalParamData {
            get { return internalParamData; }
            set { internalParamData = value; }
        }

        private ArrayList RecoverParamData {
            get { return recoverParamData; }
            set { recoverParamData = value; }
        }

        private ArrayList MemReadParamData {
            get { return memReadParamData; }
            set { memReadParamData = value; }
        }
        #endregion

        #region Method
        /// <summary>
        /// init the parameters list
        /// </summary>
        public void InitParList()
        {
            // Registers each named field through the six-argument constructor, with its type,
            // format, label and byte length. Then it creates the three memory-read fields, gives
            // them starting display text and registers them too, so they can be looked up like the
            // others.
            ParameterInfo pInfo;
            TStatusType type = TStatusType.PS_READABLE;

            // The byte lengths set here fix the byte span of the capture request that
            // SetParameterData places each field in.
            pInfo = new ParameterInfo("style_no", type, ":0.00", TValueType.VALTYPE_SINGLE, "Style No.", 4);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("serial_no", type, ":s", TValueType.VALTYPE_PACKEDASCII, "Serial No.", 12);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("mftr_date", type, ":d", TValueType.VALTYPE_DATE, "Mftr. Date", 3);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("extra_no", type, ":s", TValueType.VALTYPE_PACKEDASCII, "Extra No.", 12);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("cap_sn", type, ":s", TValueType.VALTYPE_PACKEDASCII, "Cap sn", 12);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("cap_date", type, ":d", TValueType.VALTYPE_DATE, "Cap date", 3);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("cap_rev", type, ":0.00", TValueType.VALTYPE_SINGLE, "Cap rev", 4);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("cap_info", type, ":s", TValueType.VALTYPE_PACKEDASCII, "Cap info.", 6);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("soft_rev", type, ":0.00", TValueType.VALTYPE_SINGLE, "Soft rev", 4);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("sens_sn", type, ":s", TValueType.VALTYPE_PACKEDASCII, "Sens sn", 12);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("sens_date", type, ":d", TValueType.VALTYPE_DATE, "Sens date", 3);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("driver_sn", type, ":s", TValueType.VALTYPE_PACKEDASCII, "Driver sn", 6);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("driver_date", type, ":d", TValueType.VALTYPE_DATE, "Driver date", 3);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("amp_sn", type, ":s", TValueType.VALTYPE_PACKEDASCII, "Amp sn", 6);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("amp_date", type, ":d", TValueType.VALTYPE_DATE, "Amp date", 3);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("amp_rev", type, ":0.00", TValueType.VALTYPE_SINGLE, "Amp rev", 4);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("amp_info", type, ":s", TValueType.VALTYPE_PACKEDASCII, "Amp info.", 6);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("fc", type, "", TValueType.VALTYPE_SINGLE, "Fc (Hz)", 4);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("fr", type, "", TValueType.VALTYPE_SINGLE, "Fr (Hz)", 4);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("fts", type, "", TValueType.VALTYPE_SINGLE, "Fts (Hz)", 4);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("fta", type, "", TValueType.VALTYPE_SINGLE, "Fta (Hz)", 4);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("dp_comp", type, "", TValueType.VALTYPE_SINGLE, "DP comp", 4);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("sp_comp", type, "", TValueType.VALTYPE_SINGLE, "SP comp", 4);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("x", type, "", TValueType.VALTYPE_SINGLE, "X", 4);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("y", type, "", TValueType.VALTYPE_SINGLE, "Y", 4);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("dp_adj", type, "", TValueType.VALTYPE_SINGLE, "DP adj", 4);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("sp_adj", type, "", TValueType.VALTYPE_SINGLE, "SP adj", 4);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("dp_a_rate", type, "", TValueType.VALTYPE_SINGLE, "DP A rate", 4);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("dp_b_rate", type, "", TValueType.VALTYPE_SINGLE, "DP B rate", 4);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("dp_c_rate", type, "", TValueType.VALTYPE_SINGLE, "DP C rate", 4);
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("sp_rate", type, "", TValueType.VALTYPE_SINGLE, "SP rate", 4);
            paramInfoList.AddParameter(pInfo);

            // recover_count is the only one-byte field, and pointer 8 reads it alone.
            pInfo = new ParameterInfo("recover_count", type, "", TValueType.VALTYPE_BYTE, "Recover Count", 1);
            paramInfoList.AddParameter(pInfo);

            // Address is 3 bytes, length 1 and data 4, matching the 6 and 8 hex digits of the
            // starting display values below.
            pInfoAddr = new ParameterInfo("read_memory_addr", TStatusType.PS_READWRITEABLE, "", TValueType.VALTYPE_INT32, "Address (Hex)", 3);
            pInfoLen = new ParameterInfo("read_memory_len", TStatusType.PS_READWRITEABLE, "", TValueType.VALTYPE_BYTE, "Length (1-4)", 1);
            pInfoData = new ParameterInfo("read_memory_data", TStatusType.PS_READABLE, "", TValueType.VALTYPE_UINT32, "Data (Hex)", 4);

            pInfoAddr.DisplayValue = "000000";
            pInfoLen.DisplayValue = "4";
            pInfoData.DisplayValue = "00000000";

            // Registered last, after all named fields.
            paramInfoList.AddParameter(pInfoAddr);
            paramInfoList.AddParameter(pInfoLen);
            paramInfoList.AddParameter(pInfoData);
        }

        /// <summary>
        /// create all parameter list.
        /// </summary>
        public void CreateParametersList()
        {
            // Loops over pointers 0 to 9. Calling this again would append ten more requests, but
            // commDataList[i] still reads indexes 0 to 9, so the groups would get the first ten
            // entries again.
            for (int i = 0; i < 10; i++)
            {
                SetParameterData(i);
                if (commDataList == null)
                {
                    return;
                }

                // Pointers 0 to 8 all go into allParamData; of these, 5, 6 and 7 also go into
                // internalParamData and 8 into recoverParamData. For example, i = 6 lands in two
                // groups, while i = 9 lands only in memReadParamData.
                if (i >= 0 && i < 9)
                {
                    allParamData.Add(commDataList[i]);
                    if (i > 4 && i < 8)
                    {
                        internalParamData.Add(commDataList[i]);
                    }
                    else if (i == 8)
                    {
                        recoverParamData.Add(commDataList[i]);
                    }
                }
                else
                {
                    memReadParamData.Add(commDataList[i]);
                }
            }
        }

        /// <summary>
        /// set parameter data.
        /// </summary>
        /// <param name="readPointer"></param>
        private void SetParameterData(int readPointer)
        {
            // Each case appends exactly one request whose read list is in field order. The cases
            // rely on the SVC2_READ_POINTER values being 0 to 9; any other value adds nothing.
            ParameterInfo pInfo;
            ArrayList memPar = new ArrayList();
            ArrayList localPar;
            ParameterInfo temp;

            switch (readPointer)
            {
                case (int)ReadSubCommand.SVC2_READ_POINTER_0:
                    // Pointer 0 reads serial_no and extra_no, 12 + 12 = 24 bytes, with no dummy
                    // entries.
                    pInfo = this.paramInfoList.GetItemByID("serial_no");
                    memPar.Add(pInfo);
                    pInfo = this.paramInfoList.GetItemByID("extra_no");
                    memPar.Add(pInfo);
                    this.commDataList.Add(new CommunicationData((short)CommandFlag.SVC2ReadCap1, new byte[] { }, null, memPar, false));
                    break;
                case (int)ReadSubCommand.SVC2_READ_POINTER_1:
                    pInfo = this.paramInfoList.GetItemByID("soft_rev");
                    memPar.Add(pInfo);
                    // Pointer 1 spans 4 + 14 + 3 + 4 = 25 bytes, with the 14-byte dummy between
                    // soft_rev and mftr_date.
                    temp = new ParameterInfo("dummy", (TStatusType)0, ":s", TValueType.VALTYPE_OBJECT);
                    temp.ByteLength = 14;
                    memPar.Add(temp);
                    pInfo = this.paramInfoList.GetItemByID("mftr_date");
                    memPar.Add(pInfo);
                    pInfo = this.paramInfoList.GetItemByID("style_no");
                    memPar.Add(pInfo);
                    this.commDataList.Add(new CommunicationData((short)CommandFlag.SVC2ReadCap2, new byte[] { }, null, memPar, false));
                    break;
                case (int)ReadSubCommand.SVC2_READ_POINTER_2:
                    // Pointers 2, 3 and 4 each read four registered fields: 12 + 3 + 4 + 6 = 25
                    // bytes for cap, 6 + 3 + 4 + 6 = 19 for amp, and 12 + 3 + 6 + 3 = 24 for sens
                    // and driver.
                    pInfo = this.paramInfoList.GetItemByID("cap_sn");
                    memPar.Add(pInfo);
                    pInfo = this.paramInfoList.GetItemByID("cap_date");
                    memPar.Add(pInfo);
                    pInfo = this.paramInfoList.GetItemByID("cap_rev");
                    memPar.Add(pInfo);
                    pInfo = this.paramInfoList.GetItemByID("cap_info");
                    memPar.Add(pInfo);
                    this.commDataList.Add(new CommunicationData((short)CommandFlag.SVC2ReadCap3, new byte[] { }, null, memPar, false));
                    break;
                case (int)ReadSubCommand.SVC2_READ_POINTER_3:
                    pInfo = this.paramInfoList.GetItemByID("amp_sn");
                    memPar.Add(pInfo);
                    pInfo = this.paramInfoList.GetItemByID("amp_date");
                    memPar.Add(pInfo);
                    pInfo = this.paramInfoList.GetItemByID("amp_rev");
                    memPar.Add(pInfo);
                    pInfo = this.paramInfoList.GetItemByID("amp_info");
                    memPar.Add(pInfo);
                    this.commDataList.Add(new CommunicationData((short)CommandFlag.SVC2ReadCap4, new byte[] { }, null, memPar, false));
                    break;
                case (int)ReadSubCommand.SVC2_READ_POINTER_4:
                    pInfo = this.paramInfoList.GetItemByID("sens_sn");
                    memPar.Add(pInfo);
                    pInfo = this.paramInfoList.GetItemByID("sens_date");
                    memPar.Add(pInfo);
                    pInfo = this.paramInfoList.GetItemByID("driver_sn");
                    memPar.Add(pInfo);
                    pInfo = this.paramInfoList.GetItemByID("driver_date");
                    memPar.Add(pInfo);
                    this.commDataList.Add(new CommunicationData((short)CommandFlag.SVC2ReadCap5, new byte[] { }, null, memPar, false));
                    break;
                case (int)ReadSubCommand.SVC2_READ_POINTER_5:
                    // Pointers 5 and 6 each read six 4-byte floats, 24 bytes. The request carries
                    // list order, not registration order, so fta comes before fts here.
                    pInfo = this.paramInfoList.GetItemByID("fc");
                    memPar.Add(pInfo);
                    pInfo = this.paramInfoList.GetItemByID("fr");
                    memPar.Add(pInfo);
                    pInfo = this.paramInfoList.GetItemByID("fta");
                    memPar.Add(pInfo);
                    pInfo = this.paramInfoList.GetItemByID("fts");
                    memPar.Add(pInfo);
                    pInfo = this.paramInfoList.GetItemByID("dp_comp");
                    memPar.Add(pInfo);
                    pInfo = this.paramInfoList.GetItemByID("sp_comp");
                    memPar.Add(pInfo);
                    this.commDataList.Add(new CommunicationData((short)CommandFlag.SVC2ReadCap6, new byte[] { }, null, memPar, false));
                    break;
                case (int)ReadSubCommand.SVC2_READ_POINTER_6:
                    pInfo = this.paramInfoList.GetItemByID("x");
                    memPar.Add(pInfo);
                    pInfo = this.paramInfoList.GetItemByID("y");
                    memPar.Add(pInfo);
                    pInfo = this.paramInfoList.GetItemByID("dp_adj");
                    memPar.Add(pInfo);
                    pInfo = this.paramInfoList.GetItemByID("sp_adj");
                    memPar.Add(pInfo);
                    pInfo = this.paramInfoList.GetItemByID("dp_a_rate");
                    memPar.Add(pInfo);
                    pInfo = this.paramInfoList.GetItemByID("dp_b_rate");
                    memPar.Add(pInfo);
                    this.commDataList.Add(new CommunicationData((short)CommandFlag.SVC2ReadCap7, new byte[] { }, null, memPar, false));
                    break;
                case (int)ReadSubCommand.SVC2_READ_POINTER_7:
                    // Pointer 7 begins with a 9-byte dummy, then dp_c_rate and sp_rate, for 9 + 4
                    // + 4 = 17 bytes.
                    temp = new ParameterInfo("dummy", (TStatusType)0, ":s", TValueType.VALTYPE_OBJECT);
                    temp.ByteLength = 9;
                    memPar.Add(temp);
                    pInfo = this.paramInfoList.GetItemByID("dp_c_rate");
                    memPar.Add(pInfo);
                    pInfo = this.paramInfoList.GetItemByID("sp_rate");
                    memPar.Add(pInfo);
                    this.commDataList.Add(new CommunicationData((short)CommandFlag.SVC2ReadCap8, new byte[] { }, null, memPar, false));
                    break;
                case (int)ReadSubCommand.SVC2_READ_POINTER_8:
                    // Pointer 8 uses CfgReadDisplayRefresh instead of an SVC2 capture flag and
                    // reads only recover_count.
                    pInfo = this.paramInfoList.GetItemByID("recover_count");
                    memPar.Add(pInfo);
                    this.commDataList.Add(new CommunicationData((short)CommandFlag.CfgReadDisplayRefresh, new byte[] { }, null, memPar, false));
                    break;
                case (int)ReadSubCommand.SVC2_READ_POINTER_9:
                    // Pointer 9 passes address, length and data as both the write list and the
                    // read list. It uses the registered objects themselves, so the request carries
                    // whatever address and length they hold, and the value read goes into the
                    // registered read_memory_data entry.
                    localPar = new ArrayList();
                    localPar.Add(this.pInfoAddr);
                    localPar.Add(this.pInfoLen);
                    localPar.Add(this.pInfoData);
                    memPar.Add(this.pInfoAddr);
                    memPar.Add(this.pInfoLen);
                    memPar.Add(this.pInfoData);
                    // Unlike pointers 0 to 8, which pass an empty array and a null write list,
                    // this request passes an 8-byte array and a write list.
                    this.commDataList.Add(new CommunicationData((short)CommandFlag.SVC2ReadMemory, new byte[8], localPar, memPar, false));
                    break;
            }
        }
        #endregion
    }
}
