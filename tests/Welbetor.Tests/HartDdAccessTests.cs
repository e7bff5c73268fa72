/*
 * Builds small DDs in memory, registers each under a fresh path in the static YddsH.DdFiles
 * dictionary, and opens it the way a DD file is opened, either through HartManagedManager (Init,
 * then CreateDevice) or through UseHartMangedManager over a HartDragonXManager. The tests then
 * check item information, the engine cache, packed ASCII conversion, dictionary translation and
 * the evaluation of conditionals. NewDd, VariableRecord and Enum turn plain values into engine
 * records with YddsHMemory, and OpenDevice fixes the Init-then-CreateDevice order that cache
 * writes depend on. Reflection reaches two private fields: m_yddsh, to read the engine cache back,
 * and deviceImage, to give the resolver a device image without a DD. Error-path tests expect a
 * null item or a non-zero ReturnCode rather than an exception.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Welbetor.Dds.Hart;
using Welbetor.DragonX.Hart;
using Xunit;
using YDDSHLib;
using DdsVariable = Welbetor.Dds.Hart.IVariable;
using DragonXConditional = Welbetor.DragonX.Hart.Conditional;
using DragonXVariable = Welbetor.DragonX.Hart.Variable;
using ValueType = Welbetor.Dds.Hart.ValueType;

namespace Welbetor.Tests
{
    /// <summary>
    /// Parts 012 (Welbetor.Dds.Hart) and 052 (Welbetor.DragonX.Hart): DD access over the yddsH
    /// engine. The engine is the YDDSHLib stand-in; each test puts a small DD into its in-memory
    /// store (YddsH.DdFiles) under a path of its own and opens that path as the program opens a DD
    /// file. The DD holds a tag (id 1003, the item UseHartMangedManager.Open probes), the PV unit
    /// code (an enumerated variable read by command 1) and a PV (a float with no enumeration).
    /// </summary>
    public class HartDdAccessTests
    {
        /// <summary>
        /// The DragonX source only opens a DD that holds TagId. The other ids only have to differ
        /// from it and from each other. UnitId + 1 is 0x4002, which equals PvId; the conditional
        /// test relies on that.
        /// </summary>
        private const uint TagId = 1003, UnitId = 0x4001, PvId = 0x4002, CollectionId = 0x4100;

        /// <summary>
        /// Holds a tag (8 bytes of packed ASCII), pv_unit (1-byte enumeration 12 = kPa, 7 = bar)
        /// and a collection. The commands-of-variable table maps pv_unit to read command 1 and the
        /// tag to read command 13. withPv adds a 4-byte float PV that is also read by command 1.
        /// The returned path is unique, so tests never share a DD entry in the static dictionary.
        /// </summary>
        private static string NewDd(bool withPv = false)
        {
            var dd = new YddsHDd();
            // The tag is the item whose presence lets UseHartMangedManager.Open succeed; its
            // 8-byte size is what packed readers see.
            dd.AddItem(TagId, "tag", (uint)ItemType.VARIABLE, VariableRecord(TagId, "tag", "Tag", ValueType.PACKED_ASCII, 8, null, null));
            // Enumeration order is kept: the variable test expects the descriptions as kPa, bar
            // and the values as 12, 7.
            dd.AddItem(UnitId, "pv_unit", (uint)ItemType.VARIABLE, VariableRecord(UnitId, "pv_unit", "PV unit", ValueType.ENUMERATED, 1, null,
                new[] { Enum(12, "kPa"), Enum(7, "bar") }));
            // A collection registered with record 0 has no item class behind it, so
            // GetItemBaseInformation returns it as Unknown with its id.
            dd.AddItem(CollectionId, "device_collection", (uint)ItemType.COLLECTION, 0);
            // Command 1 (read primary variable) carries the unit code.
            dd.CommandsOfVariable[UnitId] = YddsHMemory.Struct(new __MIDL___MIDL_itf_yddsH_0001_0064_0055
            {
                id = UnitId,
                commands = YddsHMemory.List(new __MIDL___MIDL_itf_yddsH_0001_0064_0053 { command = 1, type = (uint)CommandType.Read }),
            });
            // Without an entry in this table a variable has no commands; the DragonX variable
            // reads its command list from here.
            dd.CommandsOfVariable[TagId] = YddsHMemory.Struct(new __MIDL___MIDL_itf_yddsH_0001_0064_0055
            {
                id = TagId,
                commands = YddsHMemory.List(new __MIDL___MIDL_itf_yddsH_0001_0064_0053 { command = 13, type = (uint)CommandType.Read }),
            });
            // Only the grid test and the no-enumeration test need the PV, so other DDs stay as
            // small as possible.
            if (withPv)
            {
                // The PV passes null for its enumeration, which is the case where the engine must
                // give an empty list.
                dd.AddItem(PvId, "pv", (uint)ItemType.VARIABLE, VariableRecord(PvId, "pv", "PV", ValueType.FLOAT, 4, "kPa", null));
                dd.CommandsOfVariable[PvId] = YddsHMemory.Struct(new __MIDL___MIDL_itf_yddsH_0001_0064_0055
                {
                    id = PvId,
                    commands = YddsHMemory.List(new __MIDL___MIDL_itf_yddsH_0001_0064_0053 { command = 1, type = (uint)CommandType.Read }),
                });
            }
            // A GUID directory keeps every call's path distinct; the DD must be registered before
            // any Init opens it.
            string path = "/dd/" + Guid.NewGuid().ToString("N") + "/3760.fm8";
            YddsH.DdFiles[path] = dd;
            return path;
        }

        /// <summary>
        /// Both fields go into engine memory; the description becomes an engine string handle.
        /// </summary>
        private static YDDSH_ENUM_VALUE Enum(uint value, string desc)
        {
            return new YDDSH_ENUM_VALUE { value = value, desc = YddsHMemory.String(desc) };
        }

        /// <summary>
        /// Returns the YddsHMemory handle that AddItem stores as the item's record. The help text
        /// is the label followed by " help", and the unit may be null, as for the tag.
        /// </summary>
        private static int VariableRecord(uint id, string sym, string label, ValueType type, uint size, string unit, YDDSH_ENUM_VALUE[] enums)
        {
            return YddsHMemory.Struct(new __MIDL___MIDL_itf_yddsH_0001_0064_0013
            {
                id = id,
                sym_name = YddsHMemory.String(sym),
                label = YddsHMemory.String(label),
                help = YddsHMemory.String(label + " help"),
                type = (uint)type,
                size = size,
                unit = YddsHMemory.String(unit),
                enums = YddsHMemory.List(enums),
            });
        }

        /// <summary>
        /// CreateDevice must follow Init. Until then SetDDSCacheData fails, as the cache-refusal
        /// test shows.
        /// </summary>
        private static HartManagedManager OpenDevice(string ddPath)
        {
            var manager = new HartManagedManager();
            manager.Init(ddPath, HostThredingModel.iamSTA);
            manager.CreateDevice("");
            return manager;
        }

        /// <summary>The engine's own cache read; the managed manager only ever writes to it.</summary>
        private static byte[] EngineCache(HartManagedManager manager, string symbol)
        {
            // Reads the private engine field by name. If that field is renamed, GetField returns
            // null and the call to GetValue throws.
            var engine = (YddsH)typeof(HartManagedManager).GetField("m_yddsh", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager);
            byte[] data;
            // Requires S_OK so that a missing symbol fails here and does not go on with null data.
            Assert.Equal(YddsH.S_OK, engine.GetCacheData(symbol, out data));
            return data;
        }

        // ---- jobs ----

        [Fact]
        public void ManagedManagerGivesTheVariableOfTheDd()
        {
            var manager = OpenDevice(NewDd());
            // A ReturnCode of zero means both Init and CreateDevice succeeded on the registered
            // path.
            Assert.Equal(0u, manager.ReturnCode);

            IItemBaseInformation item;
            manager.GetItemBaseInformation(UnitId, out item);

            // The test accepts any implementation of the DDS variable interface, not one concrete
            // class.
            var variable = Assert.IsAssignableFrom<DdsVariable>(item);
            Assert.Equal(UnitId, variable.id);
            Assert.Equal("pv_unit", variable.sym_name);
            Assert.Equal("PV unit", variable.label);
            Assert.Equal((uint)ValueType.ENUMERATED, variable.type_size.type);
            Assert.Equal(1u, variable.type_size.size);
            Assert.Equal(new[] { "kPa", "bar" }, variable.enums.Select(e => e.desc));
            Assert.Equal(new uint[] { 12, 7 }, variable.enums.Select(e => e.value));
        }

        [Fact]
        public void DragonXSourceOpensTheDdAndGivesADragonXVariableWithAZeroedBuffer()
        {
            // Open looks for the tag item and fails without it; the numeric arguments only need to
            // stay the same across these tests.
            var source = new UseHartMangedManager(new HartDragonXManager(), NewDd(), 0x37, 0x3760, 1, 0);
            Assert.True(source.Open());

            // Symbols are passed as object[], so names and numeric ids can both be given (a later
            // test passes PvId).
            var items = source.GetItemBaseInformation(new object[] { "pv_unit" }, null);

            var variable = Assert.IsType<DragonXVariable>(Assert.Single(items));
            Assert.Equal(UnitId, variable.id);
            Assert.Equal("PV unit", variable.label);
            // The only command comes from the commands-of-variable entry for pv_unit, that is,
            // read command 1.
            Assert.Equal(1u, variable.commands.Single().command);
            // The data buffer is as long as the variable's size (1 byte for pv_unit) and starts as
            // all zeros.
            Assert.Equal(new byte[1], variable.GetDataSource().dataSource);
        }

        [Fact]
        public void CacheDataSetThroughTheManagerIsWhatTheEngineCacheHolds()
        {
            var manager = OpenDevice(NewDd());
            var bytes = new byte[] { 12 };

            manager.SetDDSCacheData("pv_unit", bytes);
            // Changing the caller's array after the call must not reach the cache: the engine is
            // expected to still hold 12.
            bytes[0] = 7;   // the engine keeps its own copy

            Assert.Equal(0u, manager.ReturnCode);
            Assert.Equal(new byte[] { 12 }, EngineCache(manager, "pv_unit"));
        }

        [Fact]
        public void PackedAsciiPacksFourCharactersIntoThreeBytesAndBack()
        {
            // HART packed ASCII keeps the low six bits of each character: "ABCD" is
            // 000001 000010 000011 000100 = 0x04 0x20 0xC4.
            byte[] packed = PackedAscii.Pack(Encoding.ASCII.GetBytes("ABCD"));
            Assert.Equal(new byte[] { 0x04, 0x20, 0xC4 }, packed);
            // Unpacking 3 bytes gives 4 characters back, so the round trip returns exactly the
            // four letters.
            Assert.Equal("ABCD", Encoding.ASCII.GetString(PackedAscii.UnPack(packed)));
        }

        [Fact]
        public void SiDictionaryTranslatesATextStoredWithItsEnglishPrefix()
        {
            // A .dct entry gives each text with its language prefix, one quoted string a line.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            // Both dictionaries hold the same entry key. Translate looks up the entry whose nsi
            // text matches and returns that entry's si text.
            string nsi = Path.Combine(dir, "nsi"), si = Path.Combine(dir, "si");
            Directory.CreateDirectory(nsi);
            Directory.CreateDirectory(si);
            try
            {
                File.WriteAllText(Path.Combine(nsi, "standard.dct"), "[4,32] pressure_unit\n    \"|en|inH2O\"\n");
                File.WriteAllText(Path.Combine(si, "standard.dct"), "[4,32] pressure_unit\n    \"|en|kPa\"\n");
                var manager = new HartDragonXManager();
                // With DictionaryType.SI, texts are translated from the nsi set to the si set.
                manager.SetTranslater(nsi, si, DictionaryType.SI);

                Assert.Equal("kPa", manager.Translate("inH2O"));
            }
            finally
            {
                // Removes both dictionary directories, even when the assertion fails.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void GridCellReferenceKeepsEveryPortionOfItsTrail()
        {
            string path = NewDd(withPv: true);
            // Two trail portions, with ids 1 and 2, have to survive into the managed grid in this
            // order.
            var trail = YddsHMemory.List(new YDDSH_RESOLVE_INFO { type = 15, id = 1 }, new YDDSH_RESOLVE_INFO { type = 14, id = 2 });
            // op_id is the PV id cast to ushort (0x4002 fits), and trail_count and trail_limit
            // both match the two-entry list.
            var cell = new YDDSH_VECTOR_ITEM { vector = new YDDSH_VECTOR_UNION { @ref = YddsHMemory.Struct(new YDDSH_H_OP_REF_TRAIL { op_id = (ushort)PvId, trail_count = 2, trail_limit = 2, trail = trail.list }) } };
            // vectors is a list of lists: one vector holding one cell, which is read back as
            // vectors[0].list[0].
            YddsH.DdFiles[path].AddItem(0x4200, "pv_grid", (uint)ItemType.GRID, YddsHMemory.Struct(new __MIDL___MIDL_itf_yddsH_0001_0066_0032
            {
                id = 0x4200,
                vectors = YddsHMemory.List(YddsHMemory.List(cell)),
            }));

            IItemBaseInformation item;
            OpenDevice(path).GetItemBaseInformation(0x4200, out item);

            // A cast to IGrid that fails throws, so this line also checks that a GRID item comes
            // back as a grid.
            var reference = ((IGrid)item).vectors[0].list[0].vector.@ref;
            Assert.Equal(new ushort[] { 1, 2 }, reference.trail.Select(t => t.id));
        }

        [Fact]
        public void AllPathCheckCollectsTheVariablesOfTheTrueBranchToo()
        {
            // if (pv_unit) { if (pv) 1 else 2 } else 3: the check reads no value, so pv_unit counts
            // as 0, yet the true branch's pv belongs to the variables the expression depends on.
            var inner = If(UnitId + 1, Direct(1), Direct(2));
            // The resolver gets no manager, so no value can be read. The final true argument asks
            // for all paths, and the false branch's constant 3 adds no id.
            var resolver = new ConditionalResolver(null, If(UnitId, inner, Direct(3)), true);

            // The ids appear in expression order: the outer condition (0x4001), then the inner one
            // (0x4002).
            Assert.Equal(new[] { UnitId, UnitId + 1 }, resolver.EvaluationIdList);
        }

        [Fact]
        public void ConditionOnATextVariableOrAMenuCountsItAsZero()
        {
            // if (tag) 1 else 2, and the same on a menu: neither has a number, so the condition is 0.
            var manager = new HartDragonXManager { dataManager = new DataManager() };
            // Puts a device image into the private field, so the resolver can find the tag's type
            // and the menu without any DD.
            typeof(HartDragonXManager).GetField("deviceImage", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(manager, new DeviceImage
            {
                MenuList = new[] { new XmlMenu { id = 0x4300 } },
                VariableList = new[] { new XmlVariable { id = TagId, sym_name = "tag", type_size = new TYPE_SIZE { type = (uint)ValueType.PACKED_ASCII, size = 6 } } },
            });

            // The packed ASCII tag has no numeric value, so the condition counts as 0 and the
            // false branch gives 2.
            Assert.Equal(2, new ConditionalResolver(manager, If(TagId, Direct(1), Direct(2))).GetInt());
            Assert.Equal(2, new ConditionalResolver(manager, If(0x4300, Direct(1), Direct(2))).GetInt());
        }

        /// <summary>
        /// The condition is a single VarId element, so its value is the value of that variable. The
        /// true and false parts are told apart by their part type, not by their position.
        /// </summary>
        private static DragonXConditional If(uint varId, DragonXConditional whenTrue, DragonXConditional whenFalse)
        {
            return new DragonXConditional
            {
                Type = ExpressionType.If,
                Condition = new[] { new ExpressionElement { Type = ExpressionElementType.VarId, Operand = new Operand { Id = varId } } },
                Parts = new[]
                {
                    new ExpressionPart { Type = ExpressionPartType.If_TruePart, Under = whenTrue },
                    new ExpressionPart { Type = ExpressionPartType.If_FalsePart, Under = whenFalse },
                },
            };
        }

        private static DragonXConditional Direct(int value)
        {
            // The constant sits in a Direct part's condition; evaluating it gives the integer it
            // holds.
            var constant = new ExpressionElement { Type = ExpressionElementType.Intcst, Operand = new Operand { Int32Const = value } };
            return new DragonXConditional { Type = ExpressionType.Direct, Parts = new[] { new ExpressionPart { Type = ExpressionPartType.Direct, Condition = new[] { constant } } } };
        }

        // ---- rules and error paths ----

        [Fact]
        public void PackedAsciiRoundTripUpperCasesAndPadsWithSpaces()
        {
            // Packed ASCII has no lower case and no NUL: both come back as the upper-case letter
            // and as spaces. Bit 6 is restored as the inverse of bit 5, so punctuation and digits
            // (0x20-0x3F) and letters (0x40-0x5F) both survive.
            byte[] text = Encoding.ASCII.GetBytes("pt-101 @[_]?\0\0\0\0");
            // The 16 characters pack into 12 bytes and unpack back into 16 characters. "pt"
            // returns upper case, and the four NULs return as spaces.
            byte[] back = PackedAscii.UnPack(PackedAscii.Pack(text));
            Assert.Equal("PT-101 @[_]?    ", Encoding.ASCII.GetString(back));
        }

        [Fact]
        public void InitOnAnUnknownDdFailsAndLeavesNoItems()
        {
            var manager = new HartManagedManager();
            // This path was never registered in DdFiles, so Init fails.
            manager.Init("/dd/none/0000.fm8", HostThredingModel.iamSTA);
            Assert.NotEqual(0u, manager.ReturnCode);

            IItemBaseInformation item;
            // After a failed Init, a lookup gives a null item and ReturnCode stays non-zero.
            manager.GetItemBaseInformation(TagId, out item);
            Assert.Null(item);
            Assert.NotEqual(0u, manager.ReturnCode);
        }

        [Fact]
        public void DragonXSourceDoesNotOpenADdWithoutTheTagItem()
        {
            var dd = new YddsHDd();
            // Only the collection is registered, with no item 1003, so Open returns false.
            dd.AddItem(CollectionId, "device_collection", (uint)ItemType.COLLECTION, 0);
            string path = "/dd/" + Guid.NewGuid().ToString("N") + "/3760.fm8";
            YddsH.DdFiles[path] = dd;

            Assert.False(new UseHartMangedManager(new HartDragonXManager(), path, 0x37, 0x3760, 1, 0).Open());
        }

        [Fact]
        public void UnknownItemIdGivesNoItemAndAnItemTypeWithoutClassGivesUnknown()
        {
            var manager = OpenDevice(NewDd());

            IItemBaseInformation item;
            // 0x7777 is not in the DD, so the item is null and ReturnCode reports the failure.
            manager.GetItemBaseInformation(0x7777, out item);
            Assert.Null(item);
            Assert.NotEqual(0u, manager.ReturnCode);

            manager.GetItemBaseInformation(CollectionId, out item);
            Assert.IsType<Unknown>(item);
            Assert.Equal(CollectionId, item.id);
        }

        [Fact]
        public void CacheRefusesDataBeforeTheDeviceExistsAndForAnUnknownSymbol()
        {
            var manager = new HartManagedManager();
            // Init without CreateDevice: the cache write that follows is refused.
            manager.Init(NewDd(), HostThredingModel.iamSTA);
            manager.SetDDSCacheData("pv_unit", new byte[] { 12 });
            Assert.NotEqual(0u, manager.ReturnCode);

            manager.CreateDevice("");
            // After CreateDevice the cache still rejects a symbol the DD does not define.
            manager.SetDDSCacheData("no_such_variable", new byte[] { 1 });
            Assert.NotEqual(0u, manager.ReturnCode);
        }

        [Fact]
        public void DragonXSourceGivesAVariableThatHasNoEnumeration()
        {
            // Most variables (a float PV) have no enumeration: the engine gives an empty list.
            var source = new UseHartMangedManager(new HartDragonXManager(), NewDd(withPv: true), 0x37, 0x3760, 1, 0);
            Assert.True(source.Open());

            // PvId is passed as a number, not a name; the source accepts either.
            var items = source.GetItemBaseInformation(new object[] { PvId }, null);

            var variable = Assert.IsType<DragonXVariable>(Assert.Single(items));
            // The buffer has 4 zero bytes, the float's size, even though the enumeration list is
            // empty.
            Assert.Equal(new byte[4], variable.GetDataSource().dataSource);
        }

        [Fact]
        public void DragonXSourceSkipsSymbolsThatAreNotVariablesOrMenus()
        {
            var source = new UseHartMangedManager(new HartDragonXManager(), NewDd(), 0x37, 0x3760, 1, 0);
            Assert.True(source.Open());

            // A collection and an unknown name are both skipped without an error, so the result is
            // empty.
            Assert.Empty(source.GetItemBaseInformation(new object[] { "device_collection", "no_such_symbol" }, null));
        }
    }
}
