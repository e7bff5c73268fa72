/*
 * Serves device items by querying a HartManagedManager instead of an in-memory image. Open builds
 * and initialises that manager for the stored manufacturer, device type, revision, language and
 * file path, installs a communication callback, creates the device and caches its command and unit
 * relation lists; the other methods depend on this state. GetItemBaseInformation turns Menu and
 * Variable items into the same wrapper classes UseDragonX produces, with variables backed by byte
 * buffers in an EmptyDataManager. SetIndex writes index values into both the driver cache and that
 * data manager, and DisposeDeviceImage tears the device down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Welbetor.Dds.Hart;

namespace Welbetor.DragonX.Hart
{
    public class UseHartMangedManager : IDeviceImageChangeable
    {
        private HartDragonXManager Owner;

        private IDataManager dataManager { get; set; }

        private Welbetor.Dds.Hart.HartManagedManager hmManager;

        private string filePath;
        private uint expandedManufacID;
        private uint expandedDeviceType;
        private uint devRev;
        private IList<Welbetor.Dds.Hart.ICommand> commandList { get; set; }
        private IList<Welbetor.Dds.Hart.IUnit> unitList { get; set; }
        private int Language;


        /// <summary>
        /// Installed as the manager's hartCommunication callback in Open; it ignores the command
        /// and request data and answers with a zero-length response and result 0.
        /// </summary>
        private HartCommunication hcomm = new HartCommunication((int CommandNo, short SetDataSize, ref byte[] SetData, ref short GetDataSize, ref byte[] GetData, uint ErrorCode) => {
            GetDataSize = 0;
            GetData = new byte[GetDataSize];
            return 0;
        });

        public UseHartMangedManager(HartDragonXManager Owner, string filePath, uint expandedManufacID, uint expandedDeviceType, uint devRev, int Language)
        {
            this.Owner = Owner;
            this.filePath = filePath;
            this.expandedManufacID = expandedManufacID;
            this.expandedDeviceType = expandedDeviceType;
            this.devRev = devRev;
            this.Language = Language;
        }

        public bool Open()
        {
            // Configuration is applied in this order: language and device identity before Init,
            // then the communication callback before CreateDevice.
            hmManager = new Welbetor.Dds.Hart.HartManagedManager();

            hmManager.SetLanguage(Language);
            hmManager.DeviceInfo = new HartDeviceInfo();
            hmManager.DeviceInfo.expandedManufacID = expandedManufacID;
            hmManager.DeviceInfo.expandedDeviceType = expandedDeviceType;
            hmManager.DeviceInfo.devRev = devRev;
            hmManager.UseNormalyddsHartInproc = true;

            hmManager.Init(filePath, HostThredingModel.iamSTA);
            hmManager.CallBackDefine.hartCommunication = hcomm;
            hmManager.CreateDevice("");

            // The EmptyDataManager is created only once and wraps the manager that existed at the
            // first Open.
            if (dataManager == null)
            {
                dataManager = new EmptyDataManager(hmManager);
            }

            // Cached here and read later by GetCmdList and GetUnitParent, which therefore need
            // Open to have run first.
            commandList = GetCommandList();
            unitList = GetUnitList();

            IItemBaseInformation checker;
            // Success is judged by looking up item 1003: true only if it exists and reports that
            // same id.
            hmManager.GetItemBaseInformation(1003, out checker);
            return checker != null && checker.id == 1003;
        }

        public IItemBaseInformation[] GetItemBaseInformation(object[] idList, Func<XmlItemBaseInformation, object, bool> exp)
        {
            var temp = new List<IItemBaseInformation>();

            // id is shared across iterations; a symbol name that fails to resolve sets it to 0.
            uint id = 0;

            // Before Open there is no manager, so the result is an empty array.
            if (hmManager == null)
                return temp.ToArray();

            foreach (var one in idList)
            {
                // Strings are treated as symbol names and resolved to an id; any other entry must
                // be a boxed uint, since unboxing another numeric type throws
                // InvalidCastException.
                if (one is string)
                {
                    hmManager.GetSymbolName2SymbolId((string)one, out id);
                }
                else
                {
                    id = (uint)one;
                }

                // SetAllData runs before every lookup, once per entry in idList.
                dataManager.SetAllData();

                IItemBaseInformation item;
                hmManager.GetItemBaseInformation(id, out item);

                // Only menus and variables are wrapped; any other item kind, or a null item, adds
                // nothing to the result.
                if (item is IMenu)
                {
                    var x = new XmlMenu();
                    x.Set(item);
                    Menu temp_x = new Menu(x);
                    temp_x.SetOwner(Owner);
                    temp.Add(temp_x);
                }
                else if (item is IVariable)
                {
                    var x = new XmlVariable();
                    x.Set(item);
                    x.SetCommand(hmManager);
                    Variable temp_x = new Variable(x);
                    temp_x.SetOwner(Owner);
                    // A variable seen for the first time gets a zero-filled buffer of
                    // type_size.size bytes; an existing buffer keeps its contents.
                    if (!dataManager.ContainsKey(x.sym_name))
                    {
                        dataManager[x.sym_name] = new byte[x.type_size.size];
                    }

                    dataManager.SetLink(temp_x);
                    temp.Add(temp_x);
                }
            }

            return temp.ToArray();
        }

        public XmlCommand[] GetCmdList(COMMAND cmd)
        {
            var list = new List<XmlCommand>();
            // Filters the commands cached by Open by command number, then fetches each match again
            // from the manager and copies it into a new XmlCommand.
            foreach (var one in commandList)
            {
                if (one.command != cmd.command)
                {
                    continue;
                }

                IItemBaseInformation itemBaseInformation;
                hmManager.GetItemBaseInformation(one.id, out itemBaseInformation);
                if (itemBaseInformation is ICommand)
                {
                    var command = itemBaseInformation as ICommand;

                    var commandx = new XmlCommand();
                    commandx.Set(command);
                    list.Add(commandx);
                }
            }

            return list.ToArray();
        }

        private IList<Welbetor.Dds.Hart.ICommand> GetCommandList()
        {
            // Keeps only ids from the manager's command list whose item is an ICommand; other
            // items are skipped.
            var list = new List<Welbetor.Dds.Hart.ICommand>();

            uint[] commandIDList;
            hmManager.GetCommandList(out commandIDList);
            foreach (var one in commandIDList)
            {
                IItemBaseInformation itemBaseInformation;
                hmManager.GetItemBaseInformation(one, out itemBaseInformation);
                if (itemBaseInformation is ICommand)
                {
                    list.Add(itemBaseInformation as ICommand);
                }
            }

            return list;
        }

        public void SetIndex(ICommandLinkable cLink)
        {
            // For each index of each linked command, the value is converted with
            // BitConverter.GetBytes and resized to the variable's type_size.size; for example, if
            // GetBytes gives 4 bytes and the size is 2, the first two bytes are kept, and with
            // size 8 four zero bytes are appended.
            foreach (var command in cLink.commands)
            {
                foreach (var one in command.indexes)
                {
                    IItemBaseInformation itemBaseInformation;
                    hmManager.GetItemBaseInformation(one.var_id, out itemBaseInformation);

                    var variable = itemBaseInformation as IVariable;

                    var bytes = BitConverter.GetBytes(one.value);
                    System.Array.Resize(ref bytes, (int)variable.type_size.size);

                    // ドライバキャッシュの変更
                    hmManager.SetDDSCacheData(itemBaseInformation.sym_name, bytes);

                    // The same bytes go to the data manager after the driver cache, so both hold
                    // the new index value.
                    dataManager.SetData(itemBaseInformation.sym_name, bytes);

                }
            }
        }

        public IItemBaseInformation GetUnitParent(uint item_id_child)
        {
            // The first unit whose var_units lists the child wins, and its var is resolved through
            // Owner; with no match the result is null.
            foreach (var one in this.unitList)
            {
                var b = one.var_units.Contains(item_id_child);
                if (b)
                {
                    return Owner.GetItemBaseInformation(one.var);
                }
            }

            return null;
        }

        public IList<Welbetor.Dds.Hart.IUnit> GetUnitList()
        {
            // Same pattern as GetCommandList, but over the unit relation ids, keeping only IUnit
            // items.
            var list = new List<Welbetor.Dds.Hart.IUnit>();

            uint[] unitIDList;
            hmManager.GetUnitRelationList(out unitIDList);
            foreach (var one in unitIDList)
            {
                IItemBaseInformation itemBaseInformation;
                hmManager.GetItemBaseInformation(one, out itemBaseInformation);
                if (itemBaseInformation is IUnit)
                {
                    list.Add(itemBaseInformation as IUnit);
                }
            }
            return list;

        }

        public string[] GetProcedure()
        {
            // Always returns an empty array.
            return new string[] { };
        }

        public void DisposeDeviceImage()
        {
            // Runs only after Open has created the manager; the device is deleted before the
            // manager exits.
            if (hmManager != null)
            {
                hmManager.DeleteDevice();
                hmManager.Exit();
            }
        }
    }
}
