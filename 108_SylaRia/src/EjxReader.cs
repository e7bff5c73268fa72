/*
 * Describes a fixed set of device values as a table of VariableDefine entries, and turns that
 * table into parameter objects and per-read reply buffers for the base reader. InitParList walks
 * the first NUM_OF_PAIR_STRUCTS entries and registers one ParameterInfo per entry in
 * ParamInfoList, labelled with the entry's m_strLabel. SetParameterData takes a table index and
 * builds a new CommDeviceInfo holding the parameters expected back, plus a byte buffer sized to
 * their combined length. Record-based entries are grouped: a base entry with sub index 0 pulls in
 * the consecutive entries after it, so table order is part of the contract. InitParList has to run
 * before SetParameterData, because the latter looks up parameters that only the former adds.
 */
using System;
using System.Windows;
using ServiceCommonUtils;

namespace SylaRia
{
    public class EjxReader : BaseDeviceReader
    {
        /// <summary>
        /// InitParList indexes htParIDLookup from 0 up to this count, so it must not exceed the
        /// table length, or the loop throws IndexOutOfRangeException. The table holds exactly 51
        /// entries, so every entry is registered.
        /// </summary>
        protected const int NUM_OF_PAIR_STRUCTS = 51;

        protected ParameterInfo pInfoAddr, pInfoLen, pInfoData;

        /// <summary>
        /// The readPointer passed to SetParameterData is an index into this array. Record-based
        /// entries whose m_nRecSubIndex is positive must sit directly after their base entry,
        /// because grouping is done purely by position. Reordering or inserting rows changes both
        /// the indexes and the grouping.
        /// </summary>
        public VariableDefine[] htParIDLookup = {
             new VariableDefine((int)ParameterTypes.SINGLE, "MIB", "PD_TAG", -1, -1, 0, -1, "", -1, -1, false, (byte)PTypes.STRING, 32, ":s", "PD Tag")
             , new VariableDefine((int)ParameterTypes.SINGLE, "STB", "SENSOR_SN", -1, -1, 0, -1, "", -1, -1, false, (byte)PTypes.STRING, 32, ":s", "Sensor Serial Number")
             , new VariableDefine((int)ParameterTypes.SINGLE, "STB", "MANUFAC_DATE", -1, -1, 0, -1, "", -1, -1, false, (byte)PTypes.DATE, 7, ":d", "Manufacture Date")
             , new VariableDefine((int)ParameterTypes.SINGLE, "RS", "SOFT_REV", -1, -1, 0, -1, "", -1, -1, false, (byte)PTypes.STRING, 32, ":s", "Soft rev")
             , new VariableDefine((int)ParameterTypes.SUBVARIABLE, "STB", "TEST_4", -1, -1, 0x20010C4, -1, "TEST_4", -1, -1, true, (byte)PTypes.FLOAT, 4, ":F",  "DP Max Range")
             , new VariableDefine((int)ParameterTypes.SUBVARIABLE, "STB", "TEST_4", -1, -1, 0x20010C4 + 16, -1, "TEST_4", -1, -1, true, (byte)PTypes.FLOAT, 4, ":F",  "SP Max Range")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 20, "TEST_KEY3",  -1, 0, true, (byte)PTypes.UDINT, 4, ":x8",  "Runtime")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 30, "TEST_KEY3",  -1, 0, true, (byte)PTypes.UINT, 2, ":x4",  "Runtime Count")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 31, "TEST_KEY3",  -1, 0, true, (byte)PTypes.UINT, 2, ":x4",  "ErrRec Count")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 32, "TEST_KEY3",  -1, 0, true, (byte)PTypes.UINT, 2, ":x4",  "MaxMin Count")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 21, "TEST_KEY3",  -1, 0, true, (byte)PTypes.UDINT, 4, ":x8",  "Runtime@Error(latest)")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 1, "TEST_KEY3",  -1, 0, true, (byte)PTypes.UDINT, 4, ":x8", "ErrRec 1A")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 1, "TEST_KEY3",  -1, 1, true, (byte)PTypes.UDINT, 4, ":x8", "ErrRec 1B")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 2, "TEST_KEY3",  -1, 0, true, (byte)PTypes.UDINT, 4, ":x8", "ErrRec 2A")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 2, "TEST_KEY3",  -1, 1, true, (byte)PTypes.UDINT, 4, ":x8", "ErrRec 2B")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 3, "TEST_KEY3",  -1, 0, true, (byte)PTypes.UDINT, 4, ":x8", "ErrRec 3A")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 3, "TEST_KEY3",  -1, 1, true, (byte)PTypes.UDINT, 4, ":x8", "ErrRec 3B")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 4, "TEST_KEY3",  -1, 0, true, (byte)PTypes.UDINT, 4, ":x8", "ErrRec 4A")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 4, "TEST_KEY3",  -1, 1, true, (byte)PTypes.UDINT, 4, ":x8", "ErrRec 4B")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 5, "TEST_KEY3",  -1, 0, true, (byte)PTypes.UDINT, 4, ":x8", "ErrRec 5A")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 5, "TEST_KEY3",  -1, 1, true, (byte)PTypes.UDINT, 4, ":x8", "ErrRec 5B")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 6, "TEST_KEY3",  -1, 0, true, (byte)PTypes.UDINT, 4, ":x8", "ErrRec 6A")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 6, "TEST_KEY3",  -1, 1, true, (byte)PTypes.UDINT, 4, ":x8", "ErrRec 6B")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 7, "TEST_KEY3",  -1, 0, true, (byte)PTypes.UDINT, 4, ":x8", "ErrRec 7A")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 7, "TEST_KEY3",  -1, 1, true, (byte)PTypes.UDINT, 4, ":x8", "ErrRec 7B")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 8, "TEST_KEY3",  -1, 0, true, (byte)PTypes.UDINT, 4, ":x8", "ErrRec 8A")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 8, "TEST_KEY3",  -1, 1, true, (byte)PTypes.UDINT, 4, ":x8", "ErrRec 8B")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 11, "TEST_KEY3", -1, 0, true, (byte)PTypes.UINT, 2, ":x4", "Interval 1")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 12, "TEST_KEY3",  -1, 0, true, (byte)PTypes.UINT, 2, ":x4", "Interval 2")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 13, "TEST_KEY3",  -1, 0, true, (byte)PTypes.UINT, 2, ":x4", "Interval 3")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 14, "TEST_KEY3",  -1, 0, true, (byte)PTypes.UINT, 2, ":x4", "Interval 4")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 15, "TEST_KEY3",  -1, 0, true, (byte)PTypes.UINT, 2, ":x4", "Interval 5")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 16, "TEST_KEY3",  -1, 0, true, (byte)PTypes.UINT, 2, ":x4", "Interval 6")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 17, "TEST_KEY3",  -1, 0, true, (byte)PTypes.UINT, 2, ":x4", "Interval 7")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 18, "TEST_KEY3",  -1, 0, true, (byte)PTypes.UINT, 2, ":x4", "Interval 8")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 110, "TEST_KEY2",  -1, 0, false, (byte)PTypes.REAL, 4, ":G", "DPcomp Max")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 110, "TEST_KEY2",  -1, 1, false, (byte)PTypes.REAL, 4, ":G", "DPcomp Min")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 110, "TEST_KEY2",  -1, 2, false, (byte)PTypes.REAL, 4, ":G", "SPcomp Max")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 110, "TEST_KEY2",  -1, 3, false, (byte)PTypes.REAL, 4, ":G", "SPcomp Min")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 110, "TEST_KEY2",  -1, 4, false, (byte)PTypes.REAL, 4, ":G", "CapTemp Max")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 110, "TEST_KEY2",  -1, 5, false, (byte)PTypes.REAL, 4, ":G", "CapTemp Min")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 110, "TEST_KEY2",  -1, 6, false, (byte)PTypes.REAL, 4, ":G", "AmpTemp Max")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 110, "TEST_KEY2",  -1, 7, false, (byte)PTypes.REAL, 4, ":G", "AmpTemp Min")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 110, "TEST_KEY2",  -1, 8, false, (byte)PTypes.REAL, 4, ":G", "Fc@Error")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 110, "TEST_KEY2",  -1, 9, false, (byte)PTypes.REAL, 4, ":G", "Fr@Error")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 110, "TEST_KEY2",  -1, 10, false, (byte)PTypes.REAL, 4, ":G", "Fts@Error")
             , new VariableDefine((int)ParameterTypes.RECORDBASE, "STB", "TEST_KEY1", -1,    0, 0x1481, 110, "TEST_KEY2",  -1, 11, false, (byte)PTypes.REAL, 4, ":G", "Fta@Error")
             , new VariableDefine((int)ParameterTypes.SUBVARIABLE, "STB", "TEST_4", -1, -1, 0x40012C, -1, "TEST_4", -1, -1, true, (byte)PTypes.UINT, 2, ":x4", "Fc Unosc Count")
             , new VariableDefine((int)ParameterTypes.SUBVARIABLE, "STB", "TEST_4", -1, -1, 0x40012E, -1, "TEST_4", -1, -1, true, (byte)PTypes.UINT, 2, ":x4", "Fr Unosc Count")
             , new VariableDefine((int)ParameterTypes.SUBVARIABLE, "STB", "TEST_4", -1, -1, 0x400130, -1, "TEST_4", -1, -1, true, (byte)PTypes.UINT, 2, ":x4", "Fc Outside Count")
             , new VariableDefine((int)ParameterTypes.SUBVARIABLE, "STB", "TEST_4", -1, -1, 0x400132, -1, "TEST_4", -1, -1, true, (byte)PTypes.UINT, 2, ":x4", "Fr Outside Count")
        };

        /// <summary>
        /// Nothing to set up here: the table comes from its field initializer, and parameter
        /// registration happens in InitParList.
        /// </summary>
        public EjxReader()
        {

        }

        /// <summary>
        /// Builds one ParameterInfo per table entry, in table order, so ParamInfoList ends up with
        /// NUM_OF_PAIR_STRUCTS parameters named after the entries' labels.
        /// </summary>
        protected override void InitParList()
        {
            ParameterInfo p;

            // Both flags are combined bitwise and applied unchanged to every parameter this method
            // creates.
            TStatusType TStatRWate = TStatusType.DisplayString | TStatusType.RawDataAvail;

            for (int i = 0; i < NUM_OF_PAIR_STRUCTS; i++)
            {
                // The entry supplies the label, display format, value type and byte size used
                // below.
                VariableDefine vd = htParIDLookup[i];

                // The byte cast keeps the numeric code unchanged, so the entry's type code is read
                // as a TValueType with the same number.
                p = new ParameterInfo(vd.m_strLabel, TStatRWate, vd.m_strDispFormat, (TValueType)(byte)vd.m_nParamType);
                // SetParameterData sums the same m_nParamSize values to size its reply buffer, so
                // a parameter's ByteLength and its share of that buffer agree.
                p.ByteLength = vd.m_nParamSize;

                // This is the name SetParameterData later passes to GetItemByID, so it must stay
                // equal to the entry's m_strLabel.
                p.Label = vd.m_strLabel;

                ParamInfoList.AddParameter(p);
            }
        }

        /// <summary>
        /// Replaces the caller's array through the ref parameter with a new one. Each pair uses the
        /// same text for both values, matching the labels given in htParIDLookup. Any earlier
        /// contents of the caller's array are discarded.
        /// </summary>
        public override void CreateLabelInfo(ref LabelInfo[] ParLabelLookup)
        {
            ParLabelLookup = new LabelInfo[] {
					 new LabelInfo("PD Tag", "PD Tag")
					,new LabelInfo("Sensor Serial Number", "Sensor Serial Number")
					 ,new LabelInfo("Manufacture Date", "Manufacture Date")
					 ,new LabelInfo("Soft rev", "Soft rev")
					,new LabelInfo("DP Max Range", "DP Max Range")
					,new LabelInfo("SP Max Range", "SP Max Range")
					
					,new LabelInfo("Runtime", "Runtime")
					,new LabelInfo("Runtime Count", "Runtime Count")
					,new LabelInfo("ErrRec Count", "ErrRec Count")
					,new LabelInfo("MaxMin Count", "MaxMin Count")
						,new LabelInfo("Runtime@Error(latest)", "Runtime@Error(latest)")
					,new LabelInfo("ErrRec 1A", "ErrRec 1A")
						,new LabelInfo("ErrRec 1B", "ErrRec 1B")
						,new LabelInfo("ErrRec 2A", "ErrRec 2A")
						,new LabelInfo("ErrRec 2B", "ErrRec 2B")
						,new LabelInfo("ErrRec 3A", "ErrRec 3A")
						,new LabelInfo("ErrRec 3B", "ErrRec 3B")
						,new LabelInfo("ErrRec 4A", "ErrRec 4A")
						,new LabelInfo("ErrRec 4B", "ErrRec 4B")
						,new LabelInfo("ErrRec 5A", "ErrRec 5A")
						,new LabelInfo("ErrRec 5B", "ErrRec 5B")
						,new LabelInfo("ErrRec 6A", "ErrRec 6A")
						,new LabelInfo("ErrRec 6B", "ErrRec 6B")
						,new LabelInfo("ErrRec 7A", "ErrRec 7A")
						,new LabelInfo("ErrRec 7B", "ErrRec 7B")
						,new LabelInfo("ErrRec 8A", "ErrRec 8A")
						,new LabelInfo("ErrRec 8B", "ErrRec 8B")
						,new LabelInfo("Interval 1", "Interval 1")
						,new LabelInfo("Interval 2", "Interval 2")
						,new LabelInfo("Interval 3", "Interval 3")
						,new LabelInfo("Interval 4", "Interval 4")
						,new LabelInfo("Interval 5", "Interval 5")
						,new LabelInfo("Interval 6", "Interval 6")
						,new LabelInfo("Interval 7", "Interval 7")
						,new LabelInfo("Interval 8", "Interval 8")
						
					,new LabelInfo("Fc Unosc Count", "Fc Unosc Count")
					,new LabelInfo("Fr Unosc Count", "Fr Unosc Count")
					,new LabelInfo("Fc Outside Count", "Fc Outside Count")
					,new LabelInfo("Fr Outside Count", "Fr Outside Count")

			};
        }

        /// <summary>
        /// Prepares a single read for the table entry at readPointer and returns it through
        /// commInfo. A plain entry yields one parameter and a buffer of its size. A record base
        /// yields itself plus its following sub-entries and one buffer covering them all.
        /// </summary>
        public override void SetParameterData(ref CommDeviceInfo commInfo, int readPointer)
        {

            // A fresh object replaces whatever the caller passed in, so nothing from a previous
            // read's packet list or buffer carries over.
            commInfo = new CommDeviceInfo();
            commInfo.replyPaket = new System.Collections.ArrayList();
                                        

            ParameterInfo p;
            VariableDefine vd = htParIDLookup[readPointer];
            // The chosen entry is attached so later handling of the reply can see how this read
            // was defined.
            commInfo.variableData = vd;

            // Only record-based entries are grouped; every other pattern takes the single-entry
            // path in the else branch.
            if (htParIDLookup[readPointer].m_nPattern == (int)ParameterTypes.RECORDBASE)
            {
                // Only a base entry with sub index 0 builds a request. An entry with a nonzero sub
                // index skips this block, leaving replyPaket empty and replyData not assigned by
                // this method.
                if (htParIDLookup[readPointer].m_nRecSubIndex == 0)
                {
                    // Running byte count of the base entry and all its sub-entries; it becomes the
                    // reply buffer length.
                    int totalData = 0;
                    // The parameter is found by the label InitParList gave it, so InitParList must
                    // already have run.
                    p = (ParameterInfo)ParamInfoList.GetItemByID(htParIDLookup[readPointer].m_strLabel);
                    totalData += htParIDLookup[readPointer].m_nParamSize;
                    commInfo.replyPaket.Add(p);

                    int subInd = 1;
                    // Keeps taking following entries while their m_nRecSubIndex is above zero, and
                    // stops at the first entry whose index is zero or less. Example: base size 4,
                    // next entry sub index 1 size 4, the one after sub index 0. That gives two
                    // parameters and totalData 8. If a run of positive sub indexes reached the end
                    // of the table, indexing past it would throw IndexOutOfRangeException.
                    while (htParIDLookup[readPointer + subInd].m_nRecSubIndex > 0)
                    {
                        p = (ParameterInfo)ParamInfoList.GetItemByID(htParIDLookup[readPointer + subInd].m_strLabel);
                        totalData += htParIDLookup[readPointer + subInd].m_nParamSize;
                        commInfo.replyPaket.Add(p);
                        subInd++;
                    }

                    // One buffer holds the whole group, with the parameters' bytes laid out in the
                    // same order as replyPaket.
                    commInfo.replyData = new byte[totalData];
                }
            }
            else
            {
                // For a non-record entry the buffer holds exactly that entry's m_nParamSize bytes,
                // and the packet list holds its one parameter.
                commInfo.replyData = new byte[htParIDLookup[readPointer].m_nParamSize];
                p = (ParameterInfo)ParamInfoList.GetItemByID(htParIDLookup[readPointer].m_strLabel);
                commInfo.replyPaket.Add(p);
            }



        }

        /// <summary>
        /// Left empty, so calling it changes neither commInfo nor any reader state.
        /// </summary>
        public override void SetVariablePair(ref CommDeviceInfo commInfo, int readPointer)
        {

        }

    }
}
