/*
 * Loads a serialized DeviceImage from an .xml file or a gzip-compressed .gzd file, then answers
 * item, packet, unit and procedure lookups against it. Open must succeed first: it deserializes
 * the image, puts empty arrays in place of missing lists and gives dataManager a byte buffer for
 * each variable symbol. Lookups wrap matching XmlMenu and XmlVariable records in new Menu and
 * Variable objects owned by this manager, and each Variable is linked to dataManager. GetPackets
 * uses those lookups to build request and reply element lists for each command of the asked-for
 * type. An optional Translater, set up by SetTranslater, maps label text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.IO.Compression;
using Welbetor.Dds.Hart;

namespace Welbetor.DragonX.Hart
{
    public class HartDragonXManager
    {
        /// <summary>
        /// Stays null until Open succeeds. Most lookups read its lists without a null check, so
        /// they need a successful Open first.
        /// </summary>
        DeviceImage deviceImage = null;

        Translater translater = null;

        private string filePath 
        { 
            get; 
            set; 
        }

        public DataManager dataManager
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Takes a command number and request bytes, hands back the response bytes through the out
        /// parameter, and returns whether the exchange worked.
        /// </summary>
        public delegate bool CallBackCommunication( UInt16 CommandNo, Byte[] RequestData, out Byte[] ResponceData );

        public CallBackCommunication callBackCommunication
        {
            get;
            set;
        }

        public HartDragonXManager()
        {

        }

        /// <summary>
        /// Joins path and file name with a backslash. The parameterless constructor leaves filePath
        /// null, and FileInfo throws on a null path, so Open needs this constructor.
        /// </summary>
        public HartDragonXManager(string path, string fileName)
        {
            filePath = path + @"\" + fileName;
        }
        
        /// <summary>
        /// The DataManager is created only when none exists, so one assigned before Open is kept
        /// along with its buffers.
        /// </summary>
        void HartDragonXManagerInitFunction()
        {
            if( dataManager == null )
            {
                dataManager = new DataManager();
            }
        }
        
        public bool Open()
        {
            // Opens the file read-only by default.
            return Open( FileAccess.Read );
        }

        public bool Open( FileAccess fileAccess )
        {
            FileInfo nFI;
            FileStream nFS;

            XmlReader nXR;
            GZipStream nGS;
            
            HartDragonXManagerInitFunction();

            nFI = new FileInfo( filePath );
            if( nFI.Exists == false )
            {
                return false;
            }

            XmlSerializer xS = new XmlSerializer( typeof( DeviceImage ) );

            using( nFS = new FileStream( nFI.FullName, FileMode.Open, fileAccess ) )
            {
                Object nObj = null;
                // The format is chosen by the exact, case-sensitive extension. Any other extension
                // leaves nObj null, so Open returns false.
                if( nFI.Extension == ".xml" )
                {
                    using( nXR = XmlReader.Create( nFS ) )
                    {
                        if( nXR == null )
                        {
                            return false;
                        }

                        // Returns false when the root element does not fit DeviceImage, rather
                        // than letting Deserialize throw. The using blocks still dispose the
                        // reader and the file.
                        if( xS.CanDeserialize( nXR ) == false )
                        {
                            return false;
                        }

                        nObj = xS.Deserialize( nXR );
                    }
                }
                else if( nFI.Extension == ".gzd" )
                {
                    // The .gzd file is decompressed as it is read and then takes the same XML
                    // path.
                    using( nGS = new GZipStream( nFS, CompressionMode.Decompress ) )
                    {
                        using( nXR = XmlReader.Create( nGS ) )
                        {
                            if( nXR == null )
                            {
                                return false;
                            }

                            if( xS.CanDeserialize( nXR ) == false )
                            {
                                return false;
                            }

                            nObj = xS.Deserialize( nXR );
                        }
                    }
                }

                if( nObj == null )
                {
                    return false;
                }

                if( nObj is DeviceImage == false )
                {
                    return false;
                }

                deviceImage = (DeviceImage) nObj;
            }

            // Every failure path above returns before deviceImage is assigned, so a failed Open
            // keeps any image loaded earlier.
            if( deviceImage == null )
            {
                return false;
            }
            
            // Empty arrays here let the later Where queries run without null checks.
            if( deviceImage.MenuList == null ) 
            {
                deviceImage.MenuList = new XmlMenu[ 0 ];
            }

            if( deviceImage.VariableList == null ) 
            {
                deviceImage.VariableList = new XmlVariable[ 0 ];
            }

            if( deviceImage.CommandList == null ) 
            {
                deviceImage.CommandList = new XmlCommand[ 0 ];
            }

            if( deviceImage.UnitList == null )
            {
                deviceImage.UnitList = new XmlUnit[ 0 ];
            }

            // Buffers are added only for symbols that are missing, so a second Open keeps existing
            // values. Each new buffer is zero-filled and sized by type_size.size, e.g. a size of 4
            // gives four zero bytes.
            foreach( XmlVariable nXV in deviceImage.VariableList )
            {
                if( dataManager.ContainsKey( nXV.sym_name ) == false )
                {
                    dataManager[ nXV.sym_name ] = new Byte[ nXV.type_size.size ];
                }
            }

            return true;
        }

        /// <summary>
        /// With DictionaryType.Auto the dictionary is picked from the user's nation: the geo ID
        /// checked here gets SI and every other nation NSI.
        /// </summary>
        public void SetTranslater( string NSiPath, string SiPath, DictionaryType dictionaryType = DictionaryType.Auto )
        {
            this.translater = new Translater(NSiPath, SiPath);

            if( dictionaryType == DictionaryType.Auto )
            {
                // Only an exact match with the geo ID below selects SI; every other ID selects
                // NSI.
                Int64 geoid = DllWrapper.WrapGetUserGeoID( SysGeoClass.GEOCLASS_NATION );

                if( geoid == 122 ) // Japan
                {
                    this.translater.dictionaryType = DictionaryType.SI;
                }
                else
                {
                    this.translater.dictionaryType = DictionaryType.NSI;
                }
            }
            else
            {
                this.translater.dictionaryType = dictionaryType;
            }
        }

        /// <summary>
        /// Does nothing until SetTranslater has created a translater.
        /// </summary>
        public void ChangeDictionaryType( DictionaryType dictionaryType )
        {
            if( this.translater != null )
            {
                this.translater.dictionaryType = dictionaryType;
            }
        }

        /// <summary>
        /// With no translater, the text is returned unchanged.
        /// </summary>
        public String Translate( String Target )
        {
            if( this.translater != null )
            {
                return this.translater.Translate( Target );
            }

            return Target;
        }

        public IItemBaseInformation GetItemBaseInformation(UInt32 item_id)
        {
            Object[] nParam = new Object[] { item_id };
            IItemBaseInformation[] nIIBF_Array;

            // Returns only the first result. Menus are searched before variables, so when a menu
            // and a variable share an id, the menu wins. Null means no match.
            nIIBF_Array = GetItemBaseInformation( nParam, (XmlItemBaseInformation xibi, Object obj) => { return xibi.id == (UInt32)obj; } );

            if ( nIIBF_Array.Length < 1 )
            {
                return null;
            }

            return nIIBF_Array[ 0 ];
        }

        public IItemBaseInformation GetItemBaseInformation(String symbol_name)
        {
            Object[] nParam = new Object[] { symbol_name };
            IItemBaseInformation[] nIIBF_Array;

            nIIBF_Array = GetItemBaseInformation( nParam, (XmlItemBaseInformation xibi, Object obj) => { return xibi.sym_name == (String)obj; } ); 
            if ( nIIBF_Array.Length < 1 )
            {
                return null;
            }

            return nIIBF_Array[ 0 ];
        }

        /// <summary>
        /// The result holds one element per matching record, so its length can differ from idList:
        /// an id that matches nothing adds none, and an id that matches several records adds
        /// several.
        /// </summary>
        public IItemBaseInformation[] GetItemBaseInformation(UInt32[] idList)
        {
            List<Object> nTemp = new List<Object>();
            
            foreach( UInt32 nId in idList )
            {
                nTemp.Add( nId );
            }

            return GetItemBaseInformation( nTemp.ToArray(), (XmlItemBaseInformation xibi, Object obj) => { return xibi.id == (UInt32)obj; } ); 
        }

        public IItemBaseInformation[] GetItemBaseInformation(String[] symList)
        {
            List<Object> nTemp = new List<Object>();
            
            foreach( String nSymbolName in symList )
            {
                nTemp.Add( nSymbolName );
            }

            return GetItemBaseInformation( nTemp.ToArray(), (XmlItemBaseInformation xibi, Object obj) => { return xibi.sym_name == (String)obj; } ); 
        }

        /// <summary>
        /// Searches menus and then variables for each id. Each call builds new wrapper objects.
        /// Every returned Variable is linked to dataManager before it is returned.
        /// </summary>
        public IItemBaseInformation[] GetItemBaseInformation(Object[] idList, Func<XmlItemBaseInformation, Object, Boolean> exp)
        {
            List<IItemBaseInformation> nIIBF_List = new List<IItemBaseInformation>();

            IEnumerable<XmlMenu> nIEnumerableXM;
            Menu nMenu;
            IEnumerable<XmlVariable> nIEnumerableXV;
            Variable nVariable;

            foreach( Object nId in idList )
            {                
                nIEnumerableXM = deviceImage.MenuList.Where( (nOne) => exp(nOne, nId) );
                
                foreach( XmlMenu nXM in nIEnumerableXM )
                {
                    nMenu = new Menu( nXM );
                    nMenu.SetOwner( this );

                    nIIBF_List.Add( nMenu );
                }

                nIEnumerableXV = deviceImage.VariableList.Where( (nOne) => exp(nOne, nId) );

                foreach( XmlVariable nXV in nIEnumerableXV )
                {
                    nVariable = new Variable( nXV );
                    nVariable.SetOwner( this );

                    dataManager.SetLink( nVariable );

                    nIIBF_List.Add( nVariable );
                }
            }

            return nIIBF_List.ToArray();
        }

        public CommunicationData GetPacket(UInt32 item_id, CommandType type)
        {
            IItemBaseInformation nIIBF;
            CommunicationData[] nCD;

            nIIBF = GetItemBaseInformation( item_id );
            nCD = GetPackets(nIIBF, type);

            return nCD[ 0 ];
        }

        public CommunicationData GetPacket(String symbol_name, CommandType type)
        {
            IItemBaseInformation nIIBF;
            CommunicationData[] nCD;

            nIIBF = GetItemBaseInformation(symbol_name);
            nCD = GetPackets(nIIBF, type);

            return nCD[ 0 ];
        }

        /// <summary>
        /// Returns null when the item has no commands or none of them yields a packet.
        /// </summary>
        public CommunicationData GetPacket(IItemBaseInformation item, CommandType type)
        {
            CommunicationData[] nPackets;

            nPackets = this.GetPackets(item, type);

            if( nPackets != null && nPackets.Length > 0 )
            {
                return nPackets[0];
            }

            return null;
        }

        /// <summary>
        /// For each linked command of the given type, each XmlCommand with that number is checked.
        /// The first transaction whose replies refer to the item's id is used, and a command with
        /// no such transaction adds nothing. The transaction's index variables are filled in, and
        /// its request and reply packets become one PacketSupporter.
        /// </summary>
        public CommunicationData[] GetPackets(IItemBaseInformation item, CommandType type)
        {
            ICommandLinkable nICommandLinkable;

            List<PacketSupporter> nPacketList;
            COMMAND[] nCommandArray;
            IEnumerable<XmlCommand> nXmlCommandArray;
            IEnumerable<PacketElement> nRequestPackets, nReplyPackets;
            Func<XmlCommand, Boolean> nFuncIECommand;
            TRANSACTION nSelectedTransaction;
            PACKET[] nPacketArray;
            IItemBaseInformation nIIBF;
            IValueAccessable nIValueAccessable;
            PacketSupporter nPackSupporter;

            nICommandLinkable = item as ICommandLinkable;
            nPacketList = new List<PacketSupporter>();

            if( nICommandLinkable == null || nICommandLinkable.commands == null )
            {
                return null; 
            }

            nCommandArray = nICommandLinkable.commands;

            Func<PACKET, Boolean> nFuncPacket = null;
            Func<PACKET, PacketElement> nFuncRequestElement = null;
            Func<PACKET, PacketElement> nFuncReplyElement = null;

            foreach( COMMAND cmd in nCommandArray )
            {
                if( cmd.type == type )
                {
                    nFuncIECommand = null;

                    // nFuncIECommand is reset to null just above, so the ?? builds a new predicate
                    // for the current cmd instead of reusing one from an earlier command.
                    nXmlCommandArray = deviceImage.CommandList.Where( nFuncIECommand ?? ( nFuncIECommand = ( (XmlCommand one) => one.command == cmd.command ) ) );

                    foreach( XmlCommand nXC in nXmlCommandArray )
                    {
                        nSelectedTransaction = null;

                        foreach( TRANSACTION nTransaction in nXC.transactions )
                        {
                            nPacketArray = nTransaction.replies;

                            // This predicate depends only on item, so building it once and reusing
                            // it for every transaction gives the same test.
                            var tmp = nFuncPacket ?? ( nFuncPacket = ( (PACKET _pa) => { return item.id == _pa.var_id; } ) );

                            if( nPacketArray.Where( tmp ).Count() != 0 )
                            {
                                nSelectedTransaction = nTransaction;
                                break;
                            }
                        }

                        if( nSelectedTransaction != null )
                        {
                            // Writes each index's value, as BitConverter bytes in machine byte
                            // order, into its variable. This happens before the packet elements
                            // below are built.
                            foreach ( INDEX nIndex in nSelectedTransaction.indexes )
                            {
                                nIIBF = GetItemBaseInformation( nIndex.var_id );
                                nIValueAccessable = nIIBF as IValueAccessable;

                                nIValueAccessable.value = BitConverter.GetBytes( nIndex.value );
                            }

                            nPackSupporter = new PacketSupporter();
                            
                            // Select is lazy, so these lambdas run at the ToArray calls below.
                            // Each one looks up var_id through the single-id overload, which gives
                            // null when nothing matches.
                            nRequestPackets = nSelectedTransaction.requests.Select( nFuncRequestElement ?? ( nFuncRequestElement = ( ( PACKET one ) => { return new PacketElement() { Type = one.type, Const = one.iconst, Mask = one.mask_width, Variable = this.GetItemBaseInformation( one.var_id ) }; } ) ) );
                            nReplyPackets = nSelectedTransaction.replies.Select( nFuncReplyElement ?? ( nFuncReplyElement = ( ( PACKET one ) => { return new PacketElement() { Type = one.type, Const = one.iconst, Mask = one.mask_width, Variable = this.GetItemBaseInformation( one.var_id ) }; } ) ) );

                            nPackSupporter.CombinePacket( nRequestPackets.ToArray(), nReplyPackets.ToArray() );

                            // Records which command number this packet pair belongs to.
                            nPackSupporter.CommandNo = nXC.command;

                            nPacketList.Add( nPackSupporter );
                        }
                    }
                }
            }

            return nPacketList.ToArray();
        }

        public void SetPacket(CommunicationData SetData)
        {
            PacketSupporter nPacketSupporter;
            
            // Rebuilds a PacketSupporter from the given data and passes its reply list and raw
            // packet data to ExtractSetPacket.
            nPacketSupporter = new PacketSupporter( SetData );

            nPacketSupporter.ExtractSetPacket(nPacketSupporter.ReplyList, nPacketSupporter.PacketData);
        }

        public IItemBaseInformation GetUnitParent(UInt32 item_id_child)
        {
            IEnumerable<UInt32> nIEnumerableRet;

            // Finds every unit whose var_units list contains the child id and keeps each unit's
            // var. The first one is then looked up as an item, and null is returned when no unit
            // lists the child.
            nIEnumerableRet = deviceImage.UnitList.Where( (one) => one.var_units.Contains( item_id_child ) )
                                                  .Select( ( one ) => one.var );

            if( nIEnumerableRet.Count() == 0 )
            {
                return null;
            }

            return GetItemBaseInformation( nIEnumerableRet.ToArray()[0] );
        }

        public String GetProcedure(String Key)
        {
            String result = "";

            // Key must not be empty, since its last character is read. A colon is added when
            // missing, so "Zero" and "Zero:" find the same entry.
            if (Key[Key.Length - 1] != ':')
            {
                Key += ":";
            }
            // Returns the text after the key from the first procedure line that starts with it,
            // e.g. "Zero:Apply" gives "Apply". It returns "" when no line matches.
            foreach (String ProcedureString in deviceImage.Procedure)
            {
                if (ProcedureString.Length < Key.Length)
                {
                    continue;
                }
                String str = ProcedureString.Substring(0, Key.Length);
                if (str == Key)
                {
                    result = ProcedureString.Substring(Key.Length);
                    break;
                }
            }
            return result;

        }

        public void DisposeDeviceImage()
        {
            // Later lookups that read the image need another successful Open.
            this.deviceImage = null;
        }

        public void DisposeTranslater()
        {
            // After this, Translate returns text unchanged until SetTranslater runs again.
            this.translater = null;
        }
    }
}
