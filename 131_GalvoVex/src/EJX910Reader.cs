/*
 * Reads a device's identity values and a fixed set of internal memory values over HART. It also
 * registers and unregisters the assembly for COM during install and uninstall. InitParList builds
 * the parameter list from six fixed header values plus one entry per address table row, typed by
 * the row's address range. ReadRequest sets a step counter to -4 and hands off to the base reader.
 * Each ReadVarNext call then sends one command for the current step and advances it: commands 13,
 * 177, 178 and 230 for steps -4 to -1, then command 238 once per table row.
 */
using System;
using System.Collections;
using System.Reflection;

using BelneDor;
using GalvoVex;

namespace GalvoVex
{
    /// <summary>
    /// This class extends the functionality of baseDeviceReader.ReadXmtr.
    /// </summary>
    public class EJX910Reader : baseDeviceReader
    {
        #region Private members

        /// <summary>
        /// Number of address table rows that are registered and read. InitParList loops this many
        /// times and ReadVarNext uses it as the end of the read sequence. It is used instead of
        /// htParIDLookup.Length, so the table must hold at least this many rows (it holds exactly
        /// 57) or indexing throws, and any rows beyond it are neither registered nor read.
        /// </summary>
        protected const int NUM_OF_PAIR_STRUCTS = 57;

        /// <summary>
        /// Current read step: -4 to -1 select the four fixed commands, 0 to 56 index htParIDLookup,
        /// and 57 is a last step that sends nothing and makes ReadVarNext return true.
        /// </summary>
        protected int m_readPointer;

        // Address
        protected ParInfo pInfoAddr;
        // Length
        protected ParInfo pInfoLen;
        // Data
        protected ParInfo pInfoData;

        // ID lookup table
        public AddrVarPair[] htParIDLookup =
{
            new AddrVarPair     (0x200260,    "Runtime"),
            new AddrVarPair     (0x200264,    "Runtime Count"),
            new AddrVarPair     (0x200266,    "ErrRec Point"),
            new AddrVarPair     (0x200267,    "ErrRec Count"),
            new AddrVarPair     (0x200269,    "ErrRec User Point"),
            new AddrVarPair     (0x20026a,    "MaxMin Count"),
            new AddrVarPair     (0x20026c,    "Runtime@Error(latest)"),
            new AddrVarPair     (0x200270,    "ErrRec 1A"),
            new AddrVarPair     (0x200274,    "ErrRec 1B"),
            new AddrVarPair     (0x200278,    "ErrRec 2A"),
            new AddrVarPair     (0x20027c,    "ErrRec 2B"),
            new AddrVarPair     (0x200280,    "ErrRec 3A"),
            new AddrVarPair     (0x200284,    "ErrRec 3B"),
            new AddrVarPair     (0x200288,    "ErrRec 4A"),
            new AddrVarPair     (0x20028c,    "ErrRec 4B"),
            new AddrVarPair     (0x200290,    "ErrRec 5A"),
            new AddrVarPair     (0x200294,    "ErrRec 5B"),
            new AddrVarPair     (0x200298,    "ErrRec 6A"),
            new AddrVarPair     (0x20029c,    "ErrRec 6B"),
            new AddrVarPair     (0x2002a0,    "ErrRec 7A"),
            new AddrVarPair     (0x2002a4,    "ErrRec 7B"),
            new AddrVarPair     (0x2002a8,    "ErrRec 8A"),
            new AddrVarPair     (0x2002ac,    "ErrRec 8B"),
            new AddrVarPair     (0x2002b0,    "Interval 1"),
            new AddrVarPair     (0x2002b2,    "Interval 2"),
            new AddrVarPair     (0x2002b4,    "Interval 3"),
            new AddrVarPair     (0x2002b6,    "Interval 4"),
            new AddrVarPair     (0x2002b8,    "Interval 5"),
            new AddrVarPair     (0x2002ba,    "Interval 6"),
            new AddrVarPair     (0x2002bc,    "Interval 7"),
            new AddrVarPair     (0x2002be,    "Interval 8"),
            new AddrVarPair     (0x2002c0,    "DPcomp Max"),
            new AddrVarPair     (0x2002c4,    "DPcomp Min"),
            new AddrVarPair     (0x2002c8,    "SPcomp Max"),
            new AddrVarPair     (0x2002cc,    "SPcomp Min"),
            new AddrVarPair     (0x2002d0,    "CapTemp Max"),
            new AddrVarPair     (0x2002d4,    "CapTemp Min"),
            new AddrVarPair     (0x2002d8,    "AmpTemp Max"),
            new AddrVarPair     (0x2002dc,    "AmpTemp Min"),
            new AddrVarPair     (0x200257,    "FlowRate Max"),
            new AddrVarPair     (0x20025b,    "FlowRate Min"),
            new AddrVarPair     (0x2002f0,    "ExtTemp Max"),
            new AddrVarPair     (0x2002f4,    "ExtTemp Min"),
            new AddrVarPair     (0x2002f8,    "ExtTemp Reg Max"),
            new AddrVarPair     (0x2002fc,    "ExtTemp Reg Min"),
            new AddrVarPair     (0x2002e0,    "Fc@Error"),
            new AddrVarPair     (0x2002e4,    "Fr@Error"),
            new AddrVarPair     (0x2002e8,    "Fts@Error"),
            new AddrVarPair     (0x2002ec,    "Fta@Error"),
            new AddrVarPair     (0x42c,       "Fc Unosc Count"),
            new AddrVarPair     (0x42e,       "Fr Unosc Count"),
            new AddrVarPair     (0x430,       "Fc Outside Count"),
            new AddrVarPair     (0x432,       "Fr Outside Count"),
            new AddrVarPair     (0x200252,    "AL01(Sensor) Recover Cnt"),
            new AddrVarPair     (0x200256,    "AL01(Unosc) Recover Cnt"),
            new AddrVarPair     (0x1010c4,    "DP Max Range"),
            new AddrVarPair     (0x1010d4,    "SP Max Range"),
        };
        #endregion

        //##################################################################
        #region Constructor

        /// <summary>
        /// Constructor of this class.
        /// </summary>
        public EJX910Reader()
            : base()
        {
        }
        #endregion

        //##################################################################
        #region baseDeviceReader interface

        /// <summary>
        /// Implementing this method according to EJX910 specific parameter configuration.
        /// </summary>
        protected override void InitParList()
        {
            ParInfo tInfo;
            //Cmd13.
            TStatusType localStatus = TStatusType.ReadOnly | TStatusType.Initial;

            // Header parameters are read-only and are filled by the fixed commands of steps -4 to
            // -1. Their ID strings must match the GetItemByID calls in ReadVarNext and in
            // OutputFormater.
            tInfo = new ParInfo("tag", localStatus, ":s", TValueType.BSTRING);
            tInfo.ByteLength = (int)eBytesLength.PACKED_ASC_6;
            m_parList.AddParameter(tInfo);

            //Cmd177.
            tInfo = new ParInfo("asc_serial_no", localStatus, ":s", TValueType.BSTRING);
            tInfo.ByteLength = (int)eBytesLength.ASCII_12;
            m_parList.AddParameter(tInfo);

            //Cmd178.
            tInfo = new ParInfo("mftr_date", localStatus, ":d", TValueType.DATE);
            // OutputFormater.UpdateDATEDataString casts this Value to uint and passes it to
            // DTMDataConverter.DateDisplayValue for display.
            tInfo.ByteLength = (int)eBytesLength.DATE_3;
            m_parList.AddParameter(tInfo);

            // Read by command 178 together with mftr_date; both OutputFormater formatters print it
            // with two decimals.
            tInfo = new ParInfo("software_revision_2", localStatus, ":F", TValueType.FLOAT);
            tInfo.ByteLength = (int)eBytesLength.FLOAT_4;
            m_parList.AddParameter(tInfo);

            //cmd230.
            tInfo = new ParInfo("alarm_1", localStatus, ":x8", TValueType.LONG);
            tInfo.ByteLength = (int)eBytesLength.LONG_4;
            m_parList.AddParameter(tInfo);

            // alarm_1 and alarm_2 are both filled by command 230.
            // OutputFormater.UpdateHEXorFLOATUploadString prints them on one line, alarm_1 then
            // alarm_2, with eight hex digits each.
            tInfo = new ParInfo("alarm_2", localStatus, ":x8", TValueType.LONG);
            tInfo.ByteLength = (int)eBytesLength.LONG_4;
            m_parList.AddParameter(tInfo);

            //Private data.
            localStatus = TStatusType.ReadWrite | TStatusType.Initial;


            // Registers one read-write parameter per table row, choosing type and size from the
            // row's address. Traced over the 57 rows: 20 become 4-byte LONG values, 15 become
            // 2-byte WORD values, 18 become 4-byte float slots and 4 fall to the one-byte default.
            for (int i = 0; i < NUM_OF_PAIR_STRUCTS; i++)
            {
                AddrVarPair aTemp = htParIDLookup[i];

                // 0x20026c to 0x2002ac covers Runtime@Error and the sixteen ErrRec xA/xB rows,
                // which sit 4 bytes apart. Together with Runtime and the two Max Range rows, they
                // are read as 4-byte values shown as eight hex digits.
                if (aTemp.Addr == 0x200260 ||
                    aTemp.Addr == 0x1010c4 ||
                    aTemp.Addr == 0x1010d4 ||
                    (aTemp.Addr >= 0x20026c && aTemp.Addr <= 0x2002ac))
                {
                    tInfo = new ParInfo(aTemp.Label, localStatus, ":x8", TValueType.LONG);
                    tInfo.ByteLength = (int)eBytesLength.LONG_4;

                }
                else if (aTemp.Addr == 0x200264 ||
                    aTemp.Addr == 0x20026a ||
                    aTemp.Addr == 0x200267 ||
                    (aTemp.Addr >= 0x42c && aTemp.Addr <= 0x432))
                {
                    // Two-byte counters: Runtime Count, ErrRec Count, MaxMin Count and the four
                    // rows from 0x42c to 0x432. ErrRec Count at 0x200267 is listed by address,
                    // while its neighbour ErrRec Point at 0x200266 matches no branch and stays one
                    // byte.
                    tInfo = new ParInfo(aTemp.Label, localStatus, ":x4", TValueType.WORD);
                    tInfo.ByteLength = (int)eBytesLength.WORD_2;

                }
                else if (aTemp.Addr == 0x200257 ||
                          aTemp.Addr == 0x20025b ||
                          (aTemp.Addr >= 0x2002f0 && aTemp.Addr <= 0x2002fc))
                {
                    // Float values are stored as TValueType.LONG with a 4-byte slot, so Value
                    // holds the raw 32-bit pattern. OutputFormater.UpdateHEXorFLOATDecodeString
                    // reinterprets it with BitConverter, so a Value of 0x3F800000 becomes 1.0f
                    // before formatting.
                    tInfo = new ParInfo(aTemp.Label, localStatus, ":F", TValueType.LONG);
                    tInfo.ByteLength = (int)eBytesLength.FLOAT_4;

                }
                else if (aTemp.Addr >= 0x2002b0 && aTemp.Addr <= 0x2002be)
                {
                    // Interval 1 to 8 sit 2 bytes apart from 0x2002b0 to 0x2002be and get the same
                    // WORD shape as the counter branch above.
                    tInfo = new ParInfo(aTemp.Label, localStatus, ":x4", TValueType.WORD);
                    tInfo.ByteLength = (int)eBytesLength.WORD_2;
                }
                else if (aTemp.Addr >= 0x2002c0 && aTemp.Addr <= 0x2002ec)
                {
                    // Covers the DPcomp, SPcomp, CapTemp and AmpTemp max/min rows (0x2002c0 to
                    // 0x2002dc) and the four @Error rows (0x2002e0 to 0x2002ec). The FlowRate and
                    // ExtTemp floats are caught by the previous branch.
                    tInfo = new ParInfo(aTemp.Label, localStatus, ":F", TValueType.LONG);
                    tInfo.ByteLength = (int)eBytesLength.FLOAT_4;
                }
                else
                {
                    // Only ErrRec Point, ErrRec User Point and the two AL01 recover counts reach
                    // this default. Any new table row whose address matches no branch will also be
                    // read as a single byte.
                    tInfo = new ParInfo(aTemp.Label, localStatus, ":x2", TValueType.BYTE);
                    tInfo.ByteLength = (int)eBytesLength.BYTE_1;
                }

                // ReadVarNext finds each row's parameter with GetItemByID(Label), so the ID given
                // to the constructor must equal the table label.
                tInfo.Label = aTemp.Label;
                m_parList.AddParameter(tInfo);

            }

            // The three command 238 request fields are kept out of m_parList and reused on every
            // memory read step, with ReadVarNext rewriting their EditValue each time. By the enum
            // names their sizes add up to 3 + 1 + 4 = 8, the 8 passed to HARTCommand(238, 8, 8).
            pInfoAddr = new ParInfo("read_memory_addr", TStatusType.ReadWrite, TVariableType.PRIMARY, TValueType.INTEGER);
            pInfoAddr.ByteLength = (int)eBytesLength.INTEGER_3;

            pInfoLen = new ParInfo("read_memory_len", TStatusType.ReadWrite, TVariableType.PRIMARY, TValueType.BYTE);
            pInfoLen.ByteLength = (int)eBytesLength.BYTE_1;

            // The data field is always sent as 0; in the reply layout the table row's own
            // parameter takes its place.
            pInfoData = new ParInfo("read_memory_data", TStatusType.ReadWrite | TStatusType.VolatileData, TVariableType.PRIMARY, TValueType.LONG);
            pInfoData.ByteLength = (int)eBytesLength.LONG_4;

        }//Init ParList.

        //##################################################################
        //##################################################################
        #region Overridden reader methods

        /// <summary>
        /// Implementing On turnKey standard here.
        /// </summary>
        public override void ReadRequest()
        {
            // Restarting at -4 makes every read begin with the four fixed commands. Without it, a
            // second ReadRequest would continue from the old pointer, which is past the end of the
            // table.
            m_readPointer = -4;
            base.ReadParamFromDevice();
        }

        /// <summary>
        /// Implementing the RHT3 S540 specific turnKey here.
        /// </summary>
        /// <returns></returns>
        protected override bool ReadVarNext()
        {
            String statString;

            // Status counts steps from 1: step -4 shows 1/62, and the last table row, step 56,
            // shows 61/62. Step 57 posts no status.
            if (m_readPointer >= -4 && m_readPointer < NUM_OF_PAIR_STRUCTS)
            {
                statString = "Now uploading... " + (m_readPointer + 5) + "/62";
                // Send status update event
                UpdateStatusEvent(this, new ReaderEventArgs(statString));
            }

            ArrayList aList = new ArrayList();

            // A fresh reply layout is built for each call, so entries from the previous command
            // never remain in it.
            m_replyPacket = new ArrayList();

            // Byte order is reset on every step and reversed only in the memory read branch. This
            // keeps a preceding table read from leaving reversed order for the fixed commands.
            m_comModule.ReverseByteOrder = false;

            ParInfo pInfoTemp;

            switch (m_readPointer)
            {
                case -4:
                    // Command 13 sends no request data. Its reply layout is the tag followed by a
                    // 15-byte dummy; by the enum names 6 + 15 = 21, the third HARTCommand
                    // argument.
                    aList = null;
                    pInfoTemp = m_parList.GetItemByID("tag");
                    ParInfo dummy = new ParInfo("dummy", TStatusType.NotReady, ":s", TValueType.PACKED_ASCII);
                    dummy.ByteLength = (int)eBytesLength.ASCII_15;
                    m_replyPacket.Add(pInfoTemp);
                    m_replyPacket.Add(dummy);

                    // m_currentCmd is inherited from the base reader and records the command being
                    // sent. A separate HARTCommand with the same arguments goes to the com module.
                    m_currentCmd = new HARTCommand(13, 0, 21);
                    m_comModule.DHrtPrmCmd(new HARTCommand(13, 0, 21), aList, m_replyPacket);
                    break;

                case -3:
                    // Command 177 reply: a 12-byte serial number, then a 12-byte dummy, 24 bytes
                    // in all, matching HARTCommand(177, 0, 24).
                    aList = null;
                    pInfoTemp = m_parList.GetItemByID("asc_serial_no");
                    ParInfo dummy1 = new ParInfo("dummy", TStatusType.NotReady, ":s", TValueType.PACKED_ASCII);
                    dummy1.ByteLength = (int)eBytesLength.ASCII_12;
                    m_replyPacket.Add(pInfoTemp);
                    m_replyPacket.Add(dummy1);

                    m_currentCmd = new HARTCommand(177, 0, 24);
                    m_comModule.DHrtPrmCmd(new HARTCommand(177, 0, 24), aList, m_replyPacket);
                    break;

                case -2:
                    // Command 178 reply entries in reply order: 4-byte revision, 14 dummy bytes,
                    // 3-byte date, 4 dummy bytes. That gives 4 + 14 + 3 + 4 = 25, as passed to the
                    // command.
                    aList = null;
                    pInfoTemp = m_parList.GetItemByID("software_revision_2");
                    m_replyPacket.Add(pInfoTemp);
                    ParInfo dummy2 = new ParInfo("dummy", TStatusType.NotReady, ":s", TValueType.PACKED_ASCII);
                    dummy2.ByteLength = (int)eBytesLength.ASCII_14;
                    m_replyPacket.Add(dummy2);
                    pInfoTemp = m_parList.GetItemByID("mftr_date");
                    m_replyPacket.Add(pInfoTemp);
                    ParInfo dummy3 = new ParInfo("dummy", TStatusType.NotReady, ":s", TValueType.PACKED_ASCII);
                    dummy3.ByteLength = (int)eBytesLength.ASCII_4;
                    m_replyPacket.Add(dummy3);

                    m_currentCmd = new HARTCommand(178, 0, 25);
                    m_comModule.DHrtPrmCmd(new HARTCommand(178, 0, 25), aList, m_replyPacket);
                    break;

                case -1:
                    // Command 230 reply: alarm_1 and alarm_2 at 4 bytes each, then 6 dummy bytes,
                    // giving 4 + 4 + 6 = 14.
                    aList = null;
                    pInfoTemp = m_parList.GetItemByID("alarm_1");
                    m_replyPacket.Add(pInfoTemp);
                    pInfoTemp = m_parList.GetItemByID("alarm_2");
                    m_replyPacket.Add(pInfoTemp);
                    ParInfo dummy4 = new ParInfo("dummy", TStatusType.NotReady, ":s", TValueType.PACKED_ASCII);
                    dummy4.ByteLength = (int)eBytesLength.ASCII_6;
                    m_replyPacket.Add(dummy4);

                    m_currentCmd = new HARTCommand(230, 0, 14);
                    m_comModule.DHrtPrmCmd(new HARTCommand(230, 0, 14), aList, m_replyPacket);

                    break;
                default:
                    // Guards the table index. At step 57 nothing is sent and control falls through
                    // to the increment.
                    if (m_readPointer >= 0 && m_readPointer < NUM_OF_PAIR_STRUCTS)
                    {
                        pInfoTemp = m_parList.GetItemByID(htParIDLookup[m_readPointer].Label);

                        // The request names the row's address and as many bytes as its parameter
                        // occupies. For example, Runtime Count at 0x200264 asks for 2 bytes and
                        // ErrRec Point at 0x200266 asks for 1.
                        pInfoAddr.EditValue = htParIDLookup[m_readPointer].Addr;
                        pInfoLen.EditValue = pInfoTemp.ByteLength;
                        pInfoData.EditValue = 0;

                        aList.Add(pInfoAddr);
                        aList.Add(pInfoLen);
                        aList.Add(pInfoData);

                        // Cleared before the read so the parameter does not carry a value from an
                        // earlier upload.
                        pInfoTemp.Value = 0;

                        // The reply layout reuses the address and length fields, then ends with
                        // the row's parameter.
                        m_replyPacket.Add(pInfoAddr);
                        m_replyPacket.Add(pInfoLen);
                        m_replyPacket.Add(pInfoTemp);

                        m_currentCmd = new HARTCommand(238, 8, 8);
                        // Only memory reads use reversed byte order. It is set just before the
                        // call, and the next ReadVarNext call resets it.
                        m_comModule.ReverseByteOrder = true;
                        m_comModule.DHrtPrmCmd(new HARTCommand(238, 8, 8), aList, m_replyPacket);
                    }
                    break;
            }//switch-case.

            // Advanced after every call, including the step where the guard sent nothing.
            m_readPointer++;

            // Returns true only on the call made with pointer 57; every earlier step returns
            // false.
            if (m_readPointer > NUM_OF_PAIR_STRUCTS)
                return true;

            return false;
        }//ReadVarNext

        #endregion
        #endregion
    }

    //##################################################################
    //##################################################################
    #region Localization class for version BSA.
    /// <summary>
    /// Class connecting all local switches for localization output-strings.
    /// </summary>
    public class LocalDefinitions
    {
        /// <summary>
        /// D424A839-0B74-4b1b-9500-966DF667EDE8, ClassID of this Service Module.
        /// </summary>
        public const string DTM_CLASSID = "D424A839-0B74-4b1b-9500-966DF667EDE8";

        /// <summary>
        /// GalvoVex.modEJXService1, ProgID of this Service Module.
        /// </summary>
        public const string DTM_PROGID = "GalvoVex.modEJXService1";
    }
    #endregion
    //##################################################################
    //##################################################################
    #region InstallHelper class

    /// <summary>
    /// Class for COM registration and unregistration.
    /// </summary>
    [System.ComponentModel.RunInstallerAttribute(true),
    System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class InstallHelper : System.Configuration.Install.Installer
    {
        /// <summary>
        /// Constructor of class.
        /// </summary>
        public InstallHelper()
        {
        }


        /// <summary>
        /// Override of parent-method.
        /// </summary>
        /// <param name="stateSaver"></param>
        public override void Install(System.Collections.IDictionary stateSaver)
        {
            // The base installer runs first, and COM registration follows only if it does not
            // throw.
            base.Install(stateSaver);

            // register the assembly for COM
            System.Runtime.InteropServices.RegistrationServices regService = new System.Runtime.InteropServices.RegistrationServices();

            // SetCodeBase records the assembly's file location in the registration.
            // RegisterAssembly also invokes modEJXService1.ComRegister to add the extra keys.
            bool regSuccess = regService.RegisterAssembly(this.GetType().Assembly,
                                    System.Runtime.InteropServices.AssemblyRegistrationFlags.SetCodeBase);

            // RegisterAssembly returns false when it registers no types. Throwing InstallException
            // then aborts the install.
            if (!regSuccess)
            {
                throw new System.Configuration.Install.InstallException("Failed To Register for COM");
            }
        }

        /// <summary>
        /// Override of parent-method.
        /// </summary>
        /// <param name="savedState"></param>
        public override void Uninstall(System.Collections.IDictionary savedState)
        {
            // The base uninstall runs first, then COM unregistration, which also invokes
            // ComUnregister to delete the CLSID key tree.
            base.Uninstall(savedState);

            // unregister the assembly for COM
            System.Runtime.InteropServices.RegistrationServices regService = new System.Runtime.InteropServices.RegistrationServices();

            bool regSuccess = regService.UnregisterAssembly(this.GetType().Assembly);

            // A false result becomes an InstallException, so the uninstall is reported as failed.
            if (!regSuccess)
            {
                throw new System.Configuration.Install.InstallException("Failed To Unregister for COM");
            }
        }

    }
    #endregion
}
