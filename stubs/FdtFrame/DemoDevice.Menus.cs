// Stand-in for the frame's side of the device (continued): the menus of the frame's HART DD that the device DTM's
// parameter views start from (part 111): the root menu 1000 and the enhanced menus 1020, 1018, 1019 and 1026 of the
// online view (function 1), and the offline root 1003 (function 2) with the offline image's variables. Labels and
// the grouping of the variables are chosen (the device's date is in the offline block only).
using System.Linq;
using Welbetor.Dds.Hart;
using Welbetor.DragonX.Hart;
using YDDSHLib;

namespace FdtFrame
{
    public static partial class DemoDevice
    {
        public const uint RootMenuId = 1000, OfflineRootMenuId = 1003;

        /// <summary>The enhanced menus of the online view and the symbols of their variables.</summary>
        private static readonly System.Tuple<uint, string, string[]>[] EnhancedMenus =
        {
            System.Tuple.Create(1020u, "Device identity", new[] { "device_type", "transmitter_revision", "device_id", "tag" }),
            System.Tuple.Create(1018u, "Device setup", new[] { "final_assembly_number", "transducer_serial_number" }),
            System.Tuple.Create(1019u, "Flow configuration", new string[0]),
            System.Tuple.Create(1026u, "Write protection", new[] { "write_protect" }),
        };

        private static void AddMenus(YddsHDd dd, DeviceImage image)
        {
            var block = image == null ? new uint[0] : image.VariableList.Where(v => v.sym_name != "write_protect").Select(v => v.id).ToArray();
            var flow = block.Where(id => id != DateId).ToArray();
            dd.AddItem(RootMenuId, "root_menu", (uint)ItemType.MENU, Menu(RootMenuId, "root_menu", "Root", MenuStyle.MENU, ItemType.MENU, EnhancedMenus.Select(m => m.Item1).ToArray()));
            foreach (var menu in EnhancedMenus)
            {
                var ids = menu.Item3.SelectMany(s => dd.Items.Where(i => i.Value.SymName == s).Select(i => i.Key).Take(1)).Concat(menu.Item1 == 1019u ? flow : new uint[0]).ToArray();
                dd.AddItem(menu.Item1, "menu_" + menu.Item1, (uint)ItemType.MENU, Menu(menu.Item1, "menu_" + menu.Item1, menu.Item2, MenuStyle.WINDOW, ItemType.VARIABLE, ids));
            }
            dd.AddItem(OfflineRootMenuId, "offline_root_menu", (uint)ItemType.MENU, Menu(OfflineRootMenuId, "offline_root_menu", "Offline parameters", MenuStyle.BLOCK, ItemType.VARIABLE, block));
        }

        private static int Menu(uint id, string sym, string label, MenuStyle style, ItemType itemType, uint[] items)
        {
            return YddsHMemory.Struct(new __MIDL___MIDL_itf_yddsH_0001_0064_0018
            {
                id = id, sym_name = YddsHMemory.String(sym), label = YddsHMemory.String(label), help = YddsHMemory.String(label), validity = 1,
                style = (int)style, style_string = YddsHMemory.String(""),
                items = YddsHMemory.List(items.Select(i => new YDDSH_MENU_ITEM { id = i, type = (uint)itemType, user_string = YddsHMemory.String("") }).ToArray()),
            });
        }
    }
}
