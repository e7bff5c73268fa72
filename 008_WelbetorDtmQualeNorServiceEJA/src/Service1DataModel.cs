/*
 * Builds the fixed set of read requests for one service screen and hands them to the view model.
 * The constructor first fills a 52-entry table of memory addresses and labels. It then registers
 * typed parameters in the shared ParameterInfoList for the device-info fields and for every table
 * entry. Next it appends to the view model's request list four capture reads, followed by one
 * memory read per table entry, and finally builds a label table. Each step reads state left by the
 * one before, so the call order in the constructor must be kept.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor.Service.EJA
{
    public class Service1DataModel
    {
        #region Field
        /// <summary>
        /// Number of device-info capture reads that CreateParametersList issues; SetParameterData
        /// has a case for each index from 0 to 3.
        /// </summary>
        private const int NUM_OF_EJA_DEVINFO_PARAMETERS = 4;
        /// <summary>
        /// Number of memory reads CreatePairList issues, one per entry of htParIDLookup. It must
        /// not exceed NUM_OF_PAIR_STRUCTS, or SetVariablePair indexes past the end of the table.
        /// </summary>
        private const int NUM_OF_EJA_PARAMETERS = 52;
        /// <summary>
        /// Size of the address/label table. InitParList also loops to this bound, so every table
        /// entry gets a registered parameter.
        /// </summary>
        private const int NUM_OF_PAIR_STRUCTS = 52;

        /// <summary>
        /// Request list obtained from the view model. This class only appends to it, in order: the
        /// capture reads first, then the memory reads.
        /// </summary>
        private List<ICommunicationData> commDataList;
        private ParameterInfoList paramInfoList;
        /// <summary>
        /// Templates for the address, length and data fields of a memory read. SetVariablePair
        /// builds a new ParameterInfo from each template per request instead of using the template
        /// itself.
        /// </summary>
        private ParameterInfo pInfoAddr;
        private ParameterInfo pInfoLen;
        private ParameterInfo pInfoData;
        /// <summary>
        /// Address/label table filled by CreateValiablePair. Each label is also the parameter ID
        /// used to find the matching entry in paramInfoList.
        /// </summary>
        private AddressVariablePair[] htParIDLookup;
        /// <summary>
        /// Parameter-ID to text table, handed to the view model at the end of construction.
        /// </summary>
        private LabelInfo[] parLabelLookup;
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

        private AddressVariablePair[] HtParIDLookup {
            get { return htParIDLookup; }
            set { htParIDLookup = value; }
        }

        private LabelInfo[] ParLabelLookup {
            get { return parLabelLookup; }
            set { parLabelLookup = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The steps below depend on each other. InitParList reads htParIDLookup, so
        /// CreateValiablePair must run first. CreateParametersList and CreatePairList look up
        /// parameters and templates that InitParList creates. The progress maximum is 52 + 4 = 56,
        /// the total number of loop iterations in CreatePairList and CreateParametersList.
        /// </summary>
        public Service1DataModel(Service1ViewModel viewModel)
        {
            this.commDataList = viewModel.CommDataList;
            this.paramInfoList = viewModel.ParamInfoList;

            // init the mem maximum
            viewModel.BarMaximum = NUM_OF_EJA_PARAMETERS + NUM_OF_EJA_DEVINFO_PARAMETERS;

            // create variable pair
            CreateValiablePair();

            // init the parameters list
            InitParList();

            // create the parameters list.
            CreateParametersList();

            // create the varible pair list.
            CreatePairList();

            // create the label info.
            CreateLabelInfo();
            // Only the label table is passed back here; the request and parameter lists were
            // filled in place through the objects taken from the view model.
            viewModel.ParLabelLookup = this.parLabelLookup;
        }
        #endregion

        #region Method
        /// <summary>
        /// create variable pair.
        /// </summary>
        private void CreateValiablePair()
        {
            // Entries are indexed 0 to 51. Index order is the order in which InitParList registers
            // parameters and CreatePairList issues reads.
            AddressVariablePair[] pair;
            pair = new AddressVariablePair[NUM_OF_PAIR_STRUCTS];

            pair[0] = new AddressVariablePair(2097760, "Runtime");
            pair[1] = new AddressVariablePair(2097764, "Runtime Count");
            pair[2] = new AddressVariablePair(2097766, "ErrRec Point");
            pair[3] = new AddressVariablePair(2097767, "ErrRec Count");
            pair[4] = new AddressVariablePair(2097769, "ErrRec User Point");
            pair[5] = new AddressVariablePair(2097770, "MaxMin Count");
            pair[6] = new AddressVariablePair(2097772, "Runtime@Error(latest)");
            pair[7] = new AddressVariablePair(2097776, "ErrRec 1A");
            pair[8] = new AddressVariablePair(2097780, "ErrRec 1B");
            pair[9] = new AddressVariablePair(2097784, "ErrRec 2A");
            pair[10] = new AddressVariablePair(2097788, "ErrRec 2B");
            pair[11] = new AddressVariablePair(2097792, "ErrRec 3A");
            pair[12] = new AddressVariablePair(2097796, "ErrRec 3B");
            pair[13] = new AddressVariablePair(2097800, "ErrRec 4A");
            pair[14] = new AddressVariablePair(2097804, "ErrRec 4B");
            pair[15] = new AddressVariablePair(2097808, "ErrRec 5A");
            pair[16] = new AddressVariablePair(2097812, "ErrRec 5B");
            pair[17] = new AddressVariablePair(2097816, "ErrRec 6A");
            pair[18] = new AddressVariablePair(2097820, "ErrRec 6B");
            pair[19] = new AddressVariablePair(2097824, "ErrRec 7A");
            pair[20] = new AddressVariablePair(2097828, "ErrRec 7B");
            pair[21] = new AddressVariablePair(2097832, "ErrRec 8A");
            pair[22] = new AddressVariablePair(2097836, "ErrRec 8B");
            pair[23] = new AddressVariablePair(2097840, "Interval 1");
            pair[24] = new AddressVariablePair(2097842, "Interval 2");
            pair[25] = new AddressVariablePair(2097844, "Interval 3");
            pair[26] = new AddressVariablePair(2097846, "Interval 4");
            pair[27] = new AddressVariablePair(2097848, "Interval 5");
            pair[28] = new AddressVariablePair(2097850, "Interval 6");
            pair[29] = new AddressVariablePair(2097852, "Interval 7");
            pair[30] = new AddressVariablePair(2097854, "Interval 8");
            pair[31] = new AddressVariablePair(2097856, "DPcomp Max");
            pair[32] = new AddressVariablePair(2097860, "DPcomp Min");
            pair[33] = new AddressVariablePair(2097864, "SPcomp Max");
            pair[34] = new AddressVariablePair(2097868, "SPcomp Min");
            pair[35] = new AddressVariablePair(2097872, "CapTemp Max");
            pair[36] = new AddressVariablePair(2097876, "CapTemp Min");
            pair[37] = new AddressVariablePair(2097880, "AmpTemp Max");
            pair[38] = new AddressVariablePair(2097884, "AmpTemp Min");
            pair[39] = new AddressVariablePair(2097888, "Fc@Error");
            pair[40] = new AddressVariablePair(2097892, "Fr@Error");
            pair[41] = new AddressVariablePair(2097896, "Fts@Error");
            pair[42] = new AddressVariablePair(2097900, "Fta@Error");
            // These four entries use small addresses; InitParList's 1068 to 1074 range test picks
            // them out as 2-byte values.
            pair[43] = new AddressVariablePair(1068, "Fc Unosc Count");
            pair[44] = new AddressVariablePair(1070, "Fr Unosc Count");
            pair[45] = new AddressVariablePair(1072, "Fc Outside Count");
            pair[46] = new AddressVariablePair(1074, "Fr Outside Count");
            pair[47] = new AddressVariablePair(2097746, "AL01(Sensor) Recover Cnt");
            pair[48] = new AddressVariablePair(2097747, "BackCal Out Count");
            pair[49] = new AddressVariablePair(2097750, "AL01(Unosc) Recover Cnt");
            pair[50] = new AddressVariablePair(1052868, "DP Max Range");
            pair[51] = new AddressVariablePair(1052884, "SP Max Range");

            htParIDLookup = pair;
        }

        /// <summary>
        /// init the parameters list
        /// </summary>
        private void InitParList()
        {
            // Registers the device-info parameters used by SetParameterData, then one parameter
            // per table entry, with type and byte length chosen from its address. Finally it
            // creates the memory-read templates, which are not added to paramInfoList.
            ParameterInfo pInfo;
            TStatusType type = TStatusType.PS_READABLE;

            // Each byte length set here counts toward the byte span of the capture request that
            // includes the field.
            pInfo = new ParameterInfo("tag", type, ":s", TValueType.VALTYPE_PACKEDASCII);
            pInfo.ByteLength = 6;
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("asc_serial_no", type, ":s", TValueType.VALTYPE_PACKEDASCII);
            pInfo.ByteLength = 12;
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("mftr_date", type, ":d", TValueType.VALTYPE_DATE);
            pInfo.ByteLength = 3;
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("software_revision_2", type, ":F", TValueType.VALTYPE_SINGLE);
            pInfo.ByteLength = 4;
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("alarm_1", type, ":x8", TValueType.VALTYPE_UINT32);
            pInfo.ByteLength = 4;
            paramInfoList.AddParameter(pInfo);

            pInfo = new ParameterInfo("alarm_2", type, ":x8", TValueType.VALTYPE_UINT32);
            pInfo.ByteLength = 4;
            paramInfoList.AddParameter(pInfo);

            type = TStatusType.PS_READABLE;
            // The branches are tested in order and the first match wins; because && binds tighter
            // than ||, each range test forms one term. For example, 2097760 and 2097776 take the
            // first branch (4-byte UINT32), 2097767 and 1070 the second (2-byte UINT16), 2097846
            // the third and 2097888 the fourth. 2097766, 2097769 and 2097746 fall through to the
            // single-byte case.
            for (int i = 0; i < NUM_OF_PAIR_STRUCTS; i++)
            {
                AddressVariablePair aPair = this.htParIDLookup[i];
                if (aPair.Addr == 2097760 || aPair.Addr == 1052868 ||
                    aPair.Addr == 1052884 || aPair.Addr >= 2097772
                    && aPair.Addr <= 2097836)
                {
                    pInfo = new ParameterInfo(aPair.Label, type, ":x8", TValueType.VALTYPE_UINT32);
                    pInfo.ByteLength = 4;
                }
                else if (aPair.Addr == 2097764 || aPair.Addr == 2097770 ||
                    aPair.Addr == 2097767 || aPair.Addr >= 1068 &&
                    aPair.Addr <= 1074)
                {
                    pInfo = new ParameterInfo(aPair.Label, type, ":x4", TValueType.VALTYPE_UINT16);
                    pInfo.ByteLength = 2;
                }
                else if (aPair.Addr >= 2097840 && aPair.Addr <= 2097854)
                {
                    // Interval 1 to 8 sit 2 apart, from 2097840 to 2097854, matching their 2-byte
                    // length.
                    pInfo = new ParameterInfo(aPair.Label, type, ":x4", TValueType.VALTYPE_UINT16);
                    pInfo.ByteLength = 2;
                }
                else if (aPair.Addr >= 2097856 && aPair.Addr <= 2097900)
                {
                    // Addresses 2097856 to 2097900 step by 4, so all twelve entries from DPcomp
                    // Max to Fta@Error land here with 4 bytes.
                    pInfo = new ParameterInfo(aPair.Label, type, ":F", TValueType.VALTYPE_UINT32);
                    pInfo.ByteLength = 4;
                }
                else
                {
                    pInfo = new ParameterInfo(aPair.Label, type, ":x2", TValueType.VALTYPE_BYTE);
                    pInfo.ByteLength = 1;
                }

                // Both ID and label come from the pair's label, which is the key SetVariablePair
                // later looks up.
                pInfo.Label = aPair.Label;
                paramInfoList.AddParameter(pInfo);
            }

            // The three template lengths add up to 3 + 1 + 4 = 8, the length of the byte array
            // SetVariablePair passes with each memory read.
            pInfoAddr = new ParameterInfo("read_memory_addr", TStatusType.PS_READWRITEABLE, TVariableType.VARIABLETYPE_DEFAULT, TValueType.VALTYPE_INT32);
            pInfoAddr.ByteLength = 3;
            pInfoLen = new ParameterInfo("read_memory_len", TStatusType.PS_READWRITEABLE, TVariableType.VARIABLETYPE_DEFAULT, TValueType.VALTYPE_BYTE);
            pInfoLen.ByteLength = 1;
            pInfoData = new ParameterInfo("read_memory_data", TStatusType.PS_READABLE, TVariableType.VARIABLETYPE_DEFAULT, TValueType.VALTYPE_UINT32);
            pInfoData.ByteLength = 4;
        }

        /// <summary>
        /// create label info.
        /// </summary>
        private void CreateLabelInfo()
        {
            // Holds 57 entries: device-info IDs first, then the two range entries, then the table
            // labels. This is not the htParIDLookup index order; DP Max Range is index 4 here but
            // 50 in the table. The first string is the parameter ID and the second the text paired
            // with it.
            LabelInfo[] items = new LabelInfo[57];

            items[0] = new LabelInfo("tag", "Tag");
            items[1] = new LabelInfo("asc_serial_no", "Serial No");
            items[2] = new LabelInfo("mftr_date", "Mftr Date");
            items[3] = new LabelInfo("software_revision_2", "Software Rev");
            items[4] = new LabelInfo("DP Max Range", "DP Max Range");
            items[5] = new LabelInfo("SP Max Range", "SP Max Range");
            items[6] = new LabelInfo("alarm_1", "Current Error");
            items[7] = new LabelInfo("Runtime", "RunTime");
            items[8] = new LabelInfo("Runtime Count", "RunTime Count");
            items[9] = new LabelInfo("ErrRec Point", "ErrRec Point");
            items[10] = new LabelInfo("ErrRec Count", "ErrRec Count");
            items[11] = new LabelInfo("ErrRec User Point", "ErrRec User Point");
            items[12] = new LabelInfo("MaxMin Count", "MaxMin Count");
            items[13] = new LabelInfo("Runtime@Error(latest)", "Runtime@Err (latest)");
            items[14] = new LabelInfo("ErrRec 1A", "ErrRec 1A");
            items[15] = new LabelInfo("ErrRec 1B", "ErrRec 1B");
            items[16] = new LabelInfo("ErrRec 2A", "ErrRec 2A");
            items[17] = new LabelInfo("ErrRec 2B", "ErrRec 2B");
            items[18] = new LabelInfo("ErrRec 3A", "ErrRec 3A");
            items[19] = new LabelInfo("ErrRec 3B", "ErrRec 3B");
            items[20] = new LabelInfo("ErrRec 4A", "ErrRec 4A");
            items[21] = new LabelInfo("ErrRec 4B", "ErrRec 4B");
            items[22] = new LabelInfo("ErrRec 5A", "ErrRec 5A");
            items[23] = new LabelInfo("ErrRec 5B", "ErrRec 5B");
            items[24] = new LabelInfo("ErrRec 6A", "ErrRec 6A");
            items[25] = new LabelInfo("ErrRec 6B", "ErrRec 6B");
            items[26] = new LabelInfo("ErrRec 7A", "ErrRec 7A");
            items[27] = new LabelInfo("ErrRec 7B", "ErrRec 7B");
            items[28] = new LabelInfo("ErrRec 8A", "ErrRec 8A");
            items[29] = new LabelInfo("ErrRec 8B", "ErrRec 8B");
            items[30] = new LabelInfo("Interval 1", "Interval 1");
            items[31] = new LabelInfo("Interval 2", "Interval 2");
            items[32] = new LabelInfo("Interval 3", "Interval 3");
            items[33] = new LabelInfo("Interval 4", "Interval 4");
            items[34] = new LabelInfo("Interval 5", "Interval 5");
            items[35] = new LabelInfo("Interval 6", "Interval 6");
            items[36] = new LabelInfo("Interval 7", "Interval 7");
            items[37] = new LabelInfo("Interval 8", "Interval 8");
            items[38] = new LabelInfo("DPcomp Max", "DPcomp Max");
            items[39] = new LabelInfo("DPcomp Min", "DPcomp Min");
            items[40] = new LabelInfo("SPcomp Max", "SPcomp Max");
            items[41] = new LabelInfo("SPcomp Min", "SPcomp Min");
            items[42] = new LabelInfo("CapTemp Max", "CapTemp Max");
            items[43] = new LabelInfo("CapTemp Min", "CapTemp Min");
            items[44] = new LabelInfo("AmpTemp Max", "AmpTemp Max");
            items[45] = new LabelInfo("AmpTemp Min", "AmpTemp Min");
            items[46] = new LabelInfo("Fc@Error", "Fc @ Error");
            items[47] = new LabelInfo("Fr@Error", "Fr @ Error");
            items[48] = new LabelInfo("Fts@Error", "Fts @ Error");
            items[49] = new LabelInfo("Fta@Error", "Fta @ Error");
            items[50] = new LabelInfo("Fc Unosc Count", "Fc Unosc Count (RAM)");
            items[51] = new LabelInfo("Fr Unosc Count", "Fr Unosc Count (RAM)");
            items[52] = new LabelInfo("Fc Outside Count", "Fc Outside Count (RAM)");
            items[53] = new LabelInfo("Fr Outside Count", "Fr Outside Count (RAM)");
            items[54] = new LabelInfo("AL01(Sensor) Recover Cnt", "AL01(Sensor) Recover Cnt");
            items[55] = new LabelInfo("BackCal Out Count", "Back cal out count");
            items[56] = new LabelInfo("AL01(Unosc) Recover Cnt", "AL01(Unosc) Recover Cnt");

            parLabelLookup = items;
        }

        /// <summary>
        /// create all parameter list.
        /// </summary>
        private void CreateParametersList()
        {
            // Relies on SVC1_READ_POINTER_0 to SVC1_READ_POINTER_3 having the values 0 to 3; an
            // index that matches no case adds no request.
            for (int i = 0; i < NUM_OF_EJA_DEVINFO_PARAMETERS; i++)
            {
                SetParameterData(i);
            }
        }

        /// <summary>
        /// set parameter datalist.
        /// </summary>
        /// <param name="readPointer"></param>
        private void SetParameterData(int readPointer)
        {
            // Each case builds one capture request whose read list mixes registered parameters
            // with unregistered dummy entries. Only the dummies' byte lengths are set, and the
            // list order is the field order. The request has an empty byte array and a null write
            // list.
            ParameterInfo pInfo, temp;
            ArrayList memPar = new ArrayList();
            
            switch ((ReadSubCommand)readPointer)
            {
                case ReadSubCommand.SVC1_READ_POINTER_0:
                    pInfo = this.paramInfoList.GetItemByID("tag");
                    memPar.Add(pInfo);
                    // Pointer 0 spans 6 bytes of tag plus 15 dummy bytes, 21 in all; pointer 1
                    // spans 12 + 12 = 24.
                    temp = new ParameterInfo("dummy", (TStatusType)0, ":s", TValueType.VALTYPE_OBJECT);
                    temp.ByteLength = 15;
                    memPar.Add(temp);
                    this.commDataList.Add(new CommunicationData((short)CommandFlag.SVC1ReadCap1, new byte[] { }, null, memPar, false));
                    break;
                case ReadSubCommand.SVC1_READ_POINTER_1:
                    pInfo = this.paramInfoList.GetItemByID("asc_serial_no");
                    memPar.Add(pInfo);
                    temp = new ParameterInfo("dummy", (TStatusType)0, ":s", TValueType.VALTYPE_OBJECT);
                    temp.ByteLength = 12;
                    memPar.Add(temp);
                    this.commDataList.Add(new CommunicationData((short)CommandFlag.SVC1ReadCap2, new byte[] { }, null, memPar, false));
                    break;
                case ReadSubCommand.SVC1_READ_POINTER_2:
                    pInfo = this.paramInfoList.GetItemByID("software_revision_2");
                    memPar.Add(pInfo);
                    temp = new ParameterInfo("dummy", (TStatusType)0, ":s", TValueType.VALTYPE_OBJECT);
                    temp.ByteLength = 14;
                    memPar.Add(temp);
                    // Pointer 2 spans 4 + 14 + 3 + 4 = 25 bytes, with mftr_date after the software
                    // revision and a dummy on each side of it.
                    pInfo = this.paramInfoList.GetItemByID("mftr_date");
                    memPar.Add(pInfo);
                    temp = new ParameterInfo("dummy", (TStatusType)0, ":s", TValueType.VALTYPE_OBJECT);
                    temp.ByteLength = 4;
                    memPar.Add(temp);
                    this.commDataList.Add(new CommunicationData((short)CommandFlag.SVC1ReadCap3, new byte[] { }, null, memPar, false));
                    break;
                case ReadSubCommand.SVC1_READ_POINTER_3:
                    // Pointer 3 spans 4 + 4 + 6 = 14 bytes: both alarm words, then a dummy.
                    pInfo = this.paramInfoList.GetItemByID("alarm_1");
                    memPar.Add(pInfo);
                    pInfo = this.paramInfoList.GetItemByID("alarm_2");
                    memPar.Add(pInfo);
                    temp = new ParameterInfo("dummy", (TStatusType)0, ":s", TValueType.VALTYPE_OBJECT);
                    temp.ByteLength = 6;
                    memPar.Add(temp);
                    this.commDataList.Add(new CommunicationData((short)CommandFlag.SVC1ReadCap4, new byte[] { }, null, memPar, false));
                    break;
            }
        }

        /// <summary>
        /// create varible pair list.
        /// </summary>
        private void CreatePairList()
        {
            // Must run after CreateParametersList for the capture reads to come first in
            // commDataList, since both append to the same list.
            for (int i = 0; i < NUM_OF_EJA_PARAMETERS; i++)
            {
                SetVariablePair(i);
            }
        }

        /// <summary>
        /// set the variable pair list.
        /// </summary>
        /// <param name="readPointer"></param>
        private void SetVariablePair(int readPointer)
        {
            ParameterInfo pInfo;
            // New objects are made from the templates for every pair, so the address and length
            // set below belong to this request only and the templates keep their own values.
            ParameterInfo iAddr = new ParameterInfo(this.pInfoAddr);
            ParameterInfo iLen = new ParameterInfo(this.pInfoLen);
            ParameterInfo iData = new ParameterInfo(this.pInfoData);
            ArrayList memRead = new ArrayList();
            ArrayList memWrite = new ArrayList();

            // The table label is the ID under which InitParList registered the entry, so the two
            // tables must keep the same labels.
            pInfo = this.paramInfoList.GetItemByID(htParIDLookup[readPointer].Label);
            
            iAddr.EditValue = htParIDLookup[readPointer].Addr;
            // The read length comes from the type chosen in InitParList; for example, Runtime at
            // 2097760 asks for 4 bytes and ErrRec Point at 2097766 for 1.
            iLen.EditValue = pInfo.ByteLength;
            iData.EditValue = 0;
            // The write list carries address, length and a zeroed data field. The read list reuses
            // the same address and length objects followed by the registered parameter, so the
            // value read goes to paramInfoList's entry.
            memWrite.Add(iAddr);
            memWrite.Add(iLen);
            memWrite.Add(iData);

            // The registered parameter's value is reset to 0 before the request is queued.
            pInfo.Value = 0;
            memRead.Add(iAddr);
            memRead.Add(iLen);
            memRead.Add(pInfo);
            // With four capture reads queued first, this request sits at index 4 + readPointer.
            this.commDataList.Add(new CommunicationData((short)CommandFlag.SVC1ReadArray, new byte[8], memWrite, memRead, true));
        }
        #endregion
    }
}
