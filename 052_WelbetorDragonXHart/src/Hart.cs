/*
 * Builds and parses command packets for device variables, and presents serialized command data
 * through the ICommand interface. Command exposes an XmlCommand read-only and resolves a
 * conditional label, help or validity against the owner set through SetOwner. PacketSupporter
 * turns a request list of PacketElement entries into PacketData bytes and writes reply bytes back
 * into each variable's data source. It hands runs of masked elements to CombineMask and
 * ExtractMask, which pack several bit fields into one word. EndianConverter and PackedAscii do the
 * byte-order and 6-bit text conversions these steps need, and BytesConverter turns bytes to and
 * from hex strings and numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welbetor.Dds.Hart;
using ValueType = Welbetor.Dds.Hart.ValueType;

namespace Welbetor.DragonX.Hart
{
    public class Command : ICommand
    {
        /// <summary>
        /// Null until SetOwner is called. Conditional properties pass it to ConditionalResolver, so
        /// SetOwner must come first whenever a condition is present.
        /// </summary>
        HartDragonXManager hdxManager;
        XmlCommand xmlCommand;

        public Command(XmlCommand xmlCommand)
        {
            this.xmlCommand = xmlCommand;
        }

        public void SetOwner(HartDragonXManager hdxManager)
        {
            this.hdxManager = hdxManager;
        }

        public HartDragonXManager GetOwner()
        {
            return this.hdxManager;
        }

        #region ICommand メンバ

        public uint id
        {
            get { return xmlCommand.id; }
            // The setter discards the value, so id, like every ICommand property here, stays as
            // the XmlCommand gives it.
            set {}
        }

        public string sym_name
        {
            get { return xmlCommand.sym_name; }
            set {}
        }

        public string label
        {
            get {
                // A non-null condition is evaluated through ConditionalResolver against the owner
                // on every read; otherwise the fixed value is returned.
                if (xmlCommand.label.condition != null)
                {

                    ConditionalResolver r = new ConditionalResolver(hdxManager, xmlCommand.label.condition, false);
                    return r.GetString("");
                }
                return (string)xmlCommand.label.value;
            }
            set {}
        }

        public string help
        {
            get
            {
                if (xmlCommand.help.condition != null)
                {

                    ConditionalResolver r = new ConditionalResolver(hdxManager, xmlCommand.help.condition, false);
                    return r.GetString("");
                }
                return (string)xmlCommand.help.value;
            }
            set {}
        }

        public uint validity
        {
            get {
                // The resolver's integer result is cast to uint, so a negative result wraps to a
                // large value.
                if (xmlCommand.validity.condition != null)
                {

                    ConditionalResolver r = new ConditionalResolver(hdxManager, xmlCommand.validity.condition, false);
                    return (uint)r.GetInt(0);
                }
                return (uint)xmlCommand.validity.value;
            }
            set {}
        }

        public ItemType type
        {
            get { return ItemType.COMMAND;  }
        }

        #endregion

        #region ICommand メンバ


        public CommandType c_type
        {
            get { return xmlCommand.c_type; }
            set { }
        }

        public uint command
        {
            get { return xmlCommand.command; }
            set { }
        }

        public TRANSACTION[] transactions
        {
            get { return xmlCommand.transactions; }
            set { }
        }

        #endregion
    }

    /// <summary>
    /// Carries one command number together with its built packet bytes and the request and reply
    /// layouts that describe those bytes.
    /// </summary>
    public class CommunicationData
    {
        public UInt32 CommandNo { get; set; }
        public byte[] PacketData  { get; set; }
        public PacketElement[] RequestList { get; set; }
        public PacketElement[] ReplyList { get; set; }
    }

    /// <summary>
    /// Describes one slot of a packet. A Reference copies the variable's bytes, a Const writes
    /// Const, and a non-zero Mask marks a bit field that shares a word with the neighbouring masked
    /// slots.
    /// </summary>
    public class PacketElement
    {
        public CommandDataType Type { get; set; }
        public UInt32 Const { get; set; }
        public IItemBaseInformation Variable { get; set; }
        public UInt32 Mask { get; set; }
    }

    public class PacketSupporter : CommunicationData
    {
        public PacketSupporter() { }
        /// <summary>
        /// Copies the four members by assignment, so the arrays are shared with SetData rather than
        /// duplicated.
        /// </summary>
        public PacketSupporter(CommunicationData SetData)
        {
            CommandNo = SetData.CommandNo;
            PacketData = SetData.PacketData;
            RequestList = SetData.RequestList;
            ReplyList = SetData.ReplyList;
        }

        /// <summary>
        /// パケットを組み立てる
        /// </summary>
        /// <param name="RequestList"></param>
        /// <param name="ReplyList"></param>
        public void CombinePacket(PacketElement[] RequestList, PacketElement[] ReplyList)
        {
            // Bytes are built in a fixed 255-byte scratch buffer and trimmed to PacketIndex at the
            // end; a request longer than 255 bytes makes BlockCopy throw.
            byte[] Packet = new byte[255];
            uint PacketIndex = 0;
            for (int i = 0; i < RequestList.Length; ++i)
            {
                var packet = RequestList[i];
                // A masked element starts a run of consecutive masked elements, which CombineMask
                // packs together, and the j-- on the first unmasked element leaves j at the run's
                // last member. Example: masks 0, 0xF0, 0x0F, 0 give a run of the middle two, i
                // then advances by 1, and the loop's ++i lands on the final unmasked element.
                if (packet.Mask != 0)
                {
                    List<PacketElement> MaskList = new List<PacketElement>();
                    int j = i;
                    for (; j < RequestList.Length; ++j)
                    {
                        var mask = RequestList[j];
                        if (mask.Mask == 0)
                        {
                            j--;
                            break;
                        }
                        MaskList.Add(mask);
                    }
                    PacketIndex = this.CombineMask(MaskList.ToArray(), Packet, PacketIndex);
                    // A run that reaches the end of the list leaves j equal to Length, so nothing
                    // remains to write.
                    if (j >= RequestList.Length)
                    {
                        break;
                    }
                    i += MaskList.Count() - 1;
                    continue;
                }
                IValueAccessable value = packet.Variable as IValueAccessable;
                IVariable variable = packet.Variable as IVariable;

                switch (packet.Type)
                {
                    case CommandDataType.Reference:
                        //変数
                        byte[] data;
                        // Reference elements need a variable that implements both interfaces.
                        // Packed ASCII is packed before copying and left in order by
                        // EndianConverter, while numeric types have their bytes reversed on a
                        // little-endian host.
                        if (variable.type_size.type == (uint)ValueType.PACKED_ASCII)
                        {
                            data = PackedAscii.Pack(value.GetDataSource().dataSource);
                        }
                        else
                        {
                            data = value.GetDataSource().dataSource;
                        }
                        Buffer.BlockCopy(EndianConverter.Convert(data, variable.type_size.type), 0, Packet, (int)PacketIndex, data.Count());
                        PacketIndex += (uint)data.Count();
                        break;
                    case CommandDataType.Const:
                        //変数 or 定数
                        if (null == value || null == variable)
                        {
                            byte[] SubPacket = BitConverter.GetBytes(packet.Const);
                            Buffer.BlockCopy(SubPacket, 0, Packet, (int)PacketIndex, 1);
                            PacketIndex += 1;
                        }
                        else
                        {
                            // With a variable, the first size bytes of Const are taken and then
                            // reordered by type, and size must not exceed 4, the byte length of a
                            // UInt32. Example: Const 0x1234 with size 2 gives 34 12, which a
                            // numeric type reverses to 12 34 on a little-endian host.
                            byte[] src = BitConverter.GetBytes(packet.Const);
                            byte[] dst = new byte[variable.type_size.size];
                            Buffer.BlockCopy(src, 0, dst, 0, (int)variable.type_size.size);
                            Buffer.BlockCopy(EndianConverter.Convert(dst, variable.type_size.type), 0, Packet, (int)PacketIndex, dst.Count());
                            PacketIndex += (uint)dst.Count();
                        }

                        break;
                    // Other element types add no bytes.
                    default:
                        break;
                }
            }
            // CombineMask also writes PacketData, but this final copy replaces it with the whole
            // packet.
            PacketData = new byte[PacketIndex];
            Buffer.BlockCopy(Packet, 0, PacketData, 0, (int)PacketIndex);
            this.RequestList = RequestList;
            this.ReplyList = ReplyList;
        }

        /// <summary>
        /// Packetを設定下さい
        /// </summary>
        /// <param name="PacketElementList"></param>
        /// <param name="Packet"></param>
        public void ExtractSetPacket(PacketElement[] PacketElementList, byte[] Packet)
        {
            // Walks the reply in the same order CombinePacket writes a request and advances index
            // by the width of each element, so the element list must match the reply's layout.
            uint index = 0;     //Packetの参照位置
            for (int j = 0; j < PacketElementList.Length; ++j)
            {
                PacketElement packet = PacketElementList[j];

                IValueAccessable value = packet.Variable as IValueAccessable;
                IVariable variable = packet.Variable as IVariable;
                // An element without a variable counts as one byte, matching the single byte
                // CombinePacket writes for such a Const.
                if (null == value || null == variable)
                {
                    index++;
                    continue;
                }

                // This check comes before the mask check, so a Const element with a variable is
                // skipped by its size even when it carries a mask.
                if (packet.Type == CommandDataType.Const)
                {
                    index += variable.type_size.size;
                    continue;
                }
                // Consecutive masked elements are gathered as in CombinePacket, and ExtractMask
                // returns how many reply bytes the run used.
                if (packet.Mask != 0)
                {
                    List<PacketElement> MaskList = new List<PacketElement>();
                    int i = j;
                    for (; i < PacketElementList.Length; ++i)
                    {
                        var mask = PacketElementList[i];
                        if (mask.Mask == 0)
                        {
                            i--;
                            break;
                        }
                        MaskList.Add(mask);
                    }
                    index += this.ExtractMask(MaskList.ToArray(), Packet, index);
                    if (i >= PacketElementList.Length)
                    {
                        break;
                    }
                    j += MaskList.Count() - 1;
                    continue;
                }
                var src = value.GetDataSource();

                // Packed ASCII takes three wire bytes for every four characters. Example: size 8
                // reads 6 bytes, unpacks them to 8 characters and copies those into the data
                // source.
                if (variable.type_size.type == (uint)ValueType.PACKED_ASCII)
                {
                    int subLen = (int)(variable.type_size.size / 4) * 3;
                    byte[] SubArray = new byte[subLen];
                    Buffer.BlockCopy(Packet, (int)index, SubArray, 0, subLen);
                    SubArray = PackedAscii.UnPack(SubArray);
                    Buffer.BlockCopy(SubArray, 0, src.dataSource, 0, (int)variable.type_size.size);
                    index += (uint)subLen;
                }
                else
                {
                    // The data source must already hold at least size bytes; the wire bytes
                    // overwrite its front.
                    Buffer.BlockCopy(Packet, (int)index, src.dataSource, 0, (int)variable.type_size.size);
                    index += variable.type_size.size;
                }
                // Byte order is converted after the copy, the data source is replaced by the
                // result, and it is then marked Set.
                src.dataSource = EndianConverter.Convert(src.dataSource, variable.type_size.type);

                src.dataStatus = DataStatus.Set;

            }
        }

        /// <summary>
        /// 展開形式からパック形式へ変更する
        /// </summary>
        /// <param name="PacketElementList"></param>
        /// <param name="Packet"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private uint CombineMask(PacketElement[] PacketElementList, byte[] Packet, uint index)
        {
            //PackedElementList：MASK毎にまとめられた展開番号List
            //Packet：組み合わされたMASK
            ulong MASK = 0;
            // Length is the byte width of the whole word, taken by maskLength from the first mask
            // of each group. SubShiftMaskData collects each field after it has been moved into its
            // bit position.
            uint Length = 0;
            List<ulong> SubShiftMaskData = new List<ulong>();

            foreach (var packet in PacketElementList)
            {
                MASK |= packet.Mask;
                for (uint WordLength = 1; WordLength <= 8 /*bytes*/; ++WordLength)
                {
                    MASK &= ulong.MaxValue << (((int)WordLength) * 8);
                    if (MASK == 0)
                        break;
                }
                IValueAccessable value = packet.Variable as IValueAccessable;
                IVariable variable = packet.Variable as IVariable;
                var src = value.GetDataSource();
                if(Length == 0)
                    Length = (uint)this.maskLength((Int32)packet.Mask);
                byte[] SubMaskToByteData = new byte[8];
                // Each field's value is read from its first size bytes as a UInt64 in machine byte
                // order, shifted up to the mask's lowest set bit and clipped to the mask. Example:
                // value 3 under mask 0xF0 becomes 0x30.
                Buffer.BlockCopy(src.dataSource, 0, SubMaskToByteData, 0, (int)(variable.type_size.size));

                ulong SubMaskData = BitConverter.ToUInt64(SubMaskToByteData, 0);
                SubMaskData <<= this.Count0Bit(packet.Mask);
                SubMaskData &= packet.Mask;

                ulong SubPartsData = 0;
                SubPartsData |= (SubMaskData);
                SubShiftMaskData.Add(SubPartsData);
                if (Length != 0)   //１以上のデータ
                {
                    // A mask with bit 0 set closes the group. The fields are summed, which equals
                    // OR-ing them when the masks do not overlap, and the first size bytes of the
                    // sum, using this last element's size, are converted and written at index.
                    // Example: masks 0xF0 and 0x0F with values 3 and 5 give 0x35 in one byte.
                    // Fields after the last such mask are never written.
                    if ((packet.Mask & 0x1) == 1)    //終わり
                    {
                        ulong SubIndexData = 0;
                        for (int i = 0; i < SubShiftMaskData.Count(); i++)
                        {
                            SubIndexData += SubShiftMaskData[i];
                        }
                        byte[] SubIndex = BitConverter.GetBytes(SubIndexData);
                        byte[] SubIndexPacket = new byte[variable.type_size.size];
                        Buffer.BlockCopy(SubIndex, 0, SubIndexPacket, 0, (int)(variable.type_size.size));
                        SubIndexPacket.Reverse<byte>().ToArray();
                        Buffer.BlockCopy(EndianConverter.Convert(SubIndexPacket, variable.type_size.type), 0, Packet, (int)index, SubIndexPacket.Count());
                        // index advances by the group's Length, not by the number of bytes just
                        // copied.
                        index += Length;

                        //次へ
                        Length = 0;
                        // Clearing Length and the list lets the next masked element start a new
                        // word.
                        SubShiftMaskData.Clear();
                    }
                }
            }
            PacketData = new byte[index];
            Buffer.BlockCopy(Packet, 0, PacketData, 0, (int)index);
            return index;
        }


        /// <summary>
        /// パック形式⇒展開形式変更
        /// </summary>
        /// <param name="PacketElementList"></param>
        /// <param name="Packet"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private uint ExtractMask(PacketElement[] PacketElementList, byte[] Packet, uint index)
        {
            //パック形式⇒展開形式
            ulong MASK = 0;
            uint Length = 0;
            // LeftPacket counts the unread reply bytes and tmpIndex is the read cursor; once no
            // bytes remain, the loop stops and later elements are left unchanged.
            uint LeftPacket = (uint)Packet.Count() - index;
            uint tmpIndex = index;
            foreach (var packet in PacketElementList)
            {
                if (LeftPacket == 0)
                    break;
                MASK |= packet.Mask;
                uint WordLength;
                for (WordLength = 1; WordLength <= 8 /*bytes*/; ++WordLength)
                {
                    MASK &= ulong.MaxValue << (((int)WordLength) * 8);
                    if (MASK == 0)
                        break;
                }
                byte[] SubData = new byte[8];
                Buffer.BlockCopy(Packet, (int)tmpIndex, SubData, 0, (int)WordLength);
                IValueAccessable value = packet.Variable as IValueAccessable;
                IVariable variable = packet.Variable as IVariable;
                var src = value.GetDataSource();

                // As in CombineMask, a group's width comes from its first mask.
                if (Length == 0)
                    Length = (uint)this.maskLength((Int32)packet.Mask);
                // The wire word is big-endian over the Length bytes of the group.
                MASK = 0;
                for (uint k = 0; k < Length; ++k)
                    MASK = (MASK << 8) | Packet[tmpIndex + k];
                // The field is cut out by its mask and shifted down by its count of trailing
                // zeros. Example: word 0x35 gives 3 with mask 0xF0 and 5 with mask 0x0F.
                ulong SubMaskData = MASK & packet.Mask;
                SubMaskData >>= this.Count0Bit(packet.Mask);
                if (Length != 0)   //１以上のデータ
                {
                    // Only the element whose mask has bit 0 set moves the cursor past the word, so
                    // every field of a group reads the same bytes.
                    if ((packet.Mask & 0x1) == 1)    //終わり
                    {
                        LeftPacket -= Length;
                        tmpIndex += Length;
                        Length = 0;
                    }
                }

                byte[] SubByteData = new byte[8];
                // The field is taken in BitConverter's machine order and cut to the variable's
                // size, then reordered by type and marked Set.
                SubByteData = BitConverter.GetBytes(SubMaskData);
                Buffer.BlockCopy(SubByteData, 0, src.dataSource, 0, (int)variable.type_size.size);
                src.dataSource = EndianConverter.Convert(src.dataSource, variable.type_size.type);

                src.dataStatus = DataStatus.Set;
            }
            // Returns the number of bytes consumed, which ExtractSetPacket adds to its own index.
            return tmpIndex - index;
        }

        /// <summary>
        /// Returns the byte count up to the highest non-zero byte of a 32-bit mask, from 4 down to
        /// 1, or 0 for a zero mask. Example: 0x0000F000 fails at shifts 24 and 16 and matches at 8,
        /// giving 2.
        /// </summary>
        private Int32 maskLength(Int32 mask)
        {
            Int32 shift = 0x18;
            Int32 length = 4;
            while (shift >= 0)
            {
                Int32 tmpMask = 0xFF << shift;
                if ((mask & tmpMask) != 0)
                {
                    return length;
                }
                shift -= 8;
                length -= 1;
            }
            return 0;
        }
        /// <summary>
        /// Counts trailing zero bits, which gives the shift to the mask's lowest set bit; a zero
        /// mask returns 32. Example: 0x30 gives 4.
        /// </summary>
        private Int32 Count0Bit(UInt32 mask)
        {
            Int32 i;
            for (i = 0; i < 0x20; ++i)
            {
                if (((mask >> i) & 0x1) == 1)
                {
                    break;
                }
            }
            return i;
        }
    }
    public class EndianConverter
    {
        public static byte[] Convert(byte[] ByteArray, UInt32 Type)
        {
            return Convert(ByteArray, (ValueType)Type);
        }
        /// <summary>
        /// The listed string, bit-enumeration, date and time types are returned as given. Every
        /// other type, including any value not listed, goes through the reversal for the host
        /// order.
        /// </summary>
        public static byte[] Convert(byte[] ByteArray, ValueType Type)
        {
            bool needsByteOrderChange = true;
            switch (Type)
            {
                case ValueType.BIT_ENUMERATED:
                case ValueType.ASCII:
                case ValueType.PACKED_ASCII:
                case ValueType.PASSWORD:
                case ValueType.BITSTRING:
                case ValueType.DATE:
                case ValueType.TIME:
                case ValueType.DATE_AND_TIME:
                case ValueType.DURATION:
                case ValueType.EUC:
                case ValueType.OCTETSTRING:
                case ValueType.VISIBLESTRING:
                case ValueType.TIME_VALUE:
                    needsByteOrderChange = false;
                    break;
            }
            if (needsByteOrderChange)
            {
                return Convert(ByteArray);
            }
            else
            {
                return ByteArray;
            }
        }

        /// <summary>
        /// On a little-endian host a new reversed array is returned, while a big-endian host gets
        /// back the same array, so callers cannot rely on receiving a copy.
        /// </summary>
        public static byte[] Convert(byte[] ByteArray)
        {
            if (BitConverter.IsLittleEndian)
            {
                return (ByteArray.Reverse<byte>().ToArray());
            }
            else
            {
                return ByteArray;
            }
        }
    }

    public class PackedAscii
    {
        /// <summary>
        /// Works in place on source: characters before the first NUL are upper-cased, and that NUL
        /// and everything after it become spaces. Each group of four characters then keeps its low
        /// six bits and fills three bytes, and any characters beyond a multiple of 4 are dropped.
        /// Example: "AB  " packs to 04 28 20.
        /// </summary>
        public static byte[] Pack(byte[] source)
        {
            int i = 0;
            for (; i < source.Count(); i++)
            {
                if (source[i] == '\0')
                {
                    break;
                }
                source[i] = (byte)Char.ToUpper((char)source[i]);
            }
            while (i < source.Count())
            {
                source[i] = 0x20;
                i++;
            }


            uint PackedAsciiLength = (uint)(source.Count() / 4 * 3);
            byte[] packedArray = new byte[PackedAsciiLength];

            System.Collections.IEnumerator sE = source.GetEnumerator();
            sE.Reset();
            for (uint index = 0; index < PackedAsciiLength; index += 3)
            {
                sE.MoveNext();
                byte value = (byte)sE.Current;
                //値の設定
                packedArray[index + 0] = (byte)((value & 0x3F) << 0x02);

                sE.MoveNext();
                value = (byte)sE.Current;
                packedArray[index + 0] |= (byte)((value & 0x30) >> 0x04);
                packedArray[index + 1] = (byte)((value & 0x0F) << 0x04);

                sE.MoveNext();
                value = (byte)sE.Current;
                packedArray[index + 1] |= (byte)((value & 0x3C) >> 0x02);
                packedArray[index + 2] = (byte)((value & 0x03) << 0x06);

                sE.MoveNext();
                value = (byte)sE.Current;
                packedArray[index + 2] |= (byte)(value & 0x3F);
            }
            return packedArray;
        }

        public static byte[] UnPack(byte[] source)
        {
            // Reverses Pack: each three bytes give four 6-bit codes, each restored by complement,
            // and bytes beyond a multiple of 3 are ignored. Example: 04 28 20 unpacks to "AB  ".
            uint PackedAsciiLength = (uint)(source.Count() / 3 * 4);
            byte[] unpackedArray = new byte[PackedAsciiLength];

            System.Collections.IEnumerator sE = source.GetEnumerator();
            sE.Reset();
            for (uint index = 0; index < PackedAsciiLength; index += 4)
            {
                sE.MoveNext();
                byte value = (byte)sE.Current;
                byte tmp = (byte)((value & 0xFC) >> 0x02);
                tmp = complement(tmp);
                unpackedArray[index + 0] = tmp;
                tmp = (byte)((value & 0x03) << 0x04);

                sE.MoveNext();
                value = (byte)sE.Current;
                tmp |= (byte)((value & 0xF0) >> 0x04);
                tmp = complement(tmp);
                unpackedArray[index + 1] = tmp;
                tmp = (byte)((value & 0x0F) << 0x02);

                sE.MoveNext();
                value = (byte)sE.Current;
                tmp |= (byte)((value & 0xC0) >> 0x06);
                tmp = complement(tmp);
                unpackedArray[index + 2] = tmp;
                tmp = (byte)(value & 0x3F);

                tmp = complement(tmp);
                unpackedArray[index + 3] = tmp;
            }
            return unpackedArray;
        }

        /// <summary>
        /// Sets bit 6 when bit 5 of a 6-bit code is clear, so codes 0x00 to 0x1F become 0x40 to
        /// 0x5F and codes 0x20 to 0x3F stay as they are. Example: 0x01 becomes 0x41, and 0x20 stays
        /// a space.
        /// </summary>
        private static byte complement(byte value)
        {
            return ((byte)(value | (((value + 0x20) & 0x20) << 1)));
        }


    }

    public class BytesConverter
    {
        /// <summary>
        /// Writes two lower-case hex digits per byte, padding values below 0x10 with a zero.
        /// Example: {0x0A, 0xFF} gives "0aff".
        /// </summary>
        public static string ToHexString(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
            {
                if (b < 0x10)
                {
                    sb.Append('0');
                }
                sb.Append(Convert.ToString(b, 16));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads two characters per byte. An odd final character is ignored, and a non-hex pair
        /// makes Convert.ToByte throw a FormatException.
        /// </summary>
        public static byte[] FromHexString(string str)
        {
            int length = str.Length / 2;
            byte[] bytes = new byte[length];
            int position = 0;
            for (int i = 0; i < length; i++)
            {
                bytes[i] = Convert.ToByte(str.Substring(position, 2), 16);
                position += 2;
            }
            return bytes;
        }

        /// <summary>
        /// Takes at most the first 4 bytes, zero-fills the rest and reads the result in machine
        /// byte order. Example: {0x01, 0x02} on a little-endian host gives 0x0201.
        /// </summary>
        public static UInt32 FromByteArray(byte[] source)
        {
            byte[] dst = new byte[4];
            byte[] src = source;
            Buffer.BlockCopy(src, 0, dst, 0, src.Length < 5 ? src.Length : 4);
            int padLength = dst.Length - src.Length;
            if (padLength > 0)
            {
                Buffer.BlockCopy(new byte[padLength], 0, dst, src.Length, padLength);
            }
            return BitConverter.ToUInt32(dst, 0);
        }

        /// <summary>
        /// Only lengths 4 and 8 are decoded, as a float and as a double in machine byte order; any
        /// other length returns 0.
        /// </summary>
        public static double FromByteArrayToDouble(byte[] source)
        {
            double value = 0;
            if (source.Length == 4)
            {
                value = BitConverter.ToSingle(source, 0);
            }
            else if (source.Length == 8)
            {
                value = BitConverter.ToDouble(source, 0);
            }
            return value;
        }
    }
}
