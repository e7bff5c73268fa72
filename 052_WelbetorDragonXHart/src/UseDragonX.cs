/*
 * Serves device items from an already-loaded DeviceImage object. Open allocates a zero-filled byte
 * buffer in a DataManager for each declared variable and replaces null item lists with empty
 * arrays. The query methods rely on those lists and that manager, so Open must run first.
 * GetItemBaseInformation wraps matching XML entries in item classes owned by the
 * HartDragonXManager and links most of them to the data manager, while GetCmdList, GetUnitParent
 * and GetProcedure read the image directly. DisposeDeviceImage drops the image, after which no
 * query may be made.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using Welbetor.Dds.Hart;

using System.Linq;

using System.Diagnostics.CodeAnalysis;

namespace Welbetor.DragonX.Hart
{
    public class UseDragonX : IDeviceImageChangeable
    {
        /// <summary>
        /// Handed to every wrapper created here through SetOwner, and used in GetUnitParent to
        /// resolve unit and parent items by id.
        /// </summary>
        private HartDragonXManager Owner;

        private DeviceImage deviceImage;

        /// <summary>
        /// Created by the first Open and kept across later Open calls, so buffers already allocated
        /// for a symbol survive a reopen.
        /// </summary>
        private IDataManager dataManager { get; set; }

        public UseDragonX(HartDragonXManager Owner, DeviceImage deviceImage)
        {
            this.Owner = Owner;
            this.deviceImage = deviceImage;
        }

        /// <summary>
        /// DragonX管理初期化
        /// <para>開く度にDeviceファイルを読み込む必要がある為、Switch時は使用してはならない</para>
        /// </summary>
        /// <returns></returns>
        public bool Open()
        {
            if (dataManager == null)
            {
                dataManager = new DataManager();
            }

            // This loop reads VariableList before the null check below, so a null VariableList
            // is treated as empty here and replaced by an empty array below.
            foreach (var one in deviceImage.VariableList ?? new XmlVariable[0])
            {
                // Existing entries are left alone, keeping their current values; a new entry is a
                // zero-filled array of type_size.size bytes, for example 4 bytes when the size is
                // 4.
                if (!dataManager.ContainsKey(one.sym_name))
                {
                    dataManager[one.sym_name] = new byte[one.type_size.size];
                }
            }

            // Normalising null lists lets GetItemBaseInformation, GetCmdList and GetUnitParent
            // enumerate without null checks; Procedure is not normalised here.
            if (deviceImage.MenuList == null)
            {
                deviceImage.MenuList = new XmlMenu[0];
            }

            if (deviceImage.VariableList == null)
            {
                deviceImage.VariableList = new XmlVariable[0];
            }

            if (deviceImage.CommandList == null)
            {
                deviceImage.CommandList = new XmlCommand[0];
            }

            if (deviceImage.UnitList == null)
            {
                deviceImage.UnitList = new XmlUnit[0];
            }

            if (deviceImage.ImageList == null)
            {
                deviceImage.ImageList = new XmlImage[0];
            }

            if (deviceImage.ChartList == null)
            {
                deviceImage.ChartList = new XmlChart[0];
            }

            if (deviceImage.SourceList == null)
            {
                deviceImage.SourceList = new XmlSource[0];
            }

            if (deviceImage.AxisList == null)
            {
                deviceImage.AxisList = new XmlAxis[0];
            }

            if (deviceImage.GraphList == null)
            {
                deviceImage.GraphList = new XmlGraph[0];
            }

            if (deviceImage.WaveformList == null)
            {
                deviceImage.WaveformList = new XmlWaveform[0];
            }

            // Reports success unconditionally; this method has no failure path.
            return true;
        }

        /// <summary>
        /// 引数のidListとItemBaseInformationから番号を探して、Listを返す
        /// </summary>
        /// <param name="idList"></param>
        /// <param name="exp"></param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1062", Justification = "by ContractEqualTo")]
        public IItemBaseInformation[] GetItemBaseInformation(object[] idList, Func<XmlItemBaseInformation, object, bool> exp)
        {
            // Results are grouped by id in idList order, and within one id by list in a fixed
            // order: menus, variables, commands, charts, sources, images, axes, waveforms, graphs,
            // units. An id given twice yields its items twice, an entry matching several ids
            // appears once per id, and each call builds new wrapper objects.
            var temp = new List<IItemBaseInformation>();

            foreach (var id in idList)
            {
                // exp receives each XML entry with the current id and decides the match; the query
                // is deferred, so exp runs while the following foreach enumerates it.
                var Menu = from one in deviceImage.MenuList where exp(one, id) select one;
                foreach (var one in Menu)
                {
                    // Menus are the only kind that is not passed to SetLink.
                    var item = new Menu(one);
                    item.SetOwner(Owner);
                    temp.Add(item);
                }

                var Variable = from one in deviceImage.VariableList where exp(one, id) select one;
                foreach (var one in Variable)
                {
                    var item = new Variable(one);
                    item.SetOwner(Owner);
                    // SetLink ties the new wrapper to the data manager created in Open, which
                    // therefore must have run before this method.
                    dataManager.SetLink(item);
                    temp.Add(item);
                }

                var Command = from one in deviceImage.CommandList where exp(one, id) select one;
                foreach (var one in Command)
                {
                    var item = new Command(one);
                    item.SetOwner(Owner);
                    dataManager.SetLink(item);
                    temp.Add(item);
                }

                var Chart = from one in deviceImage.ChartList where exp(one, id) select one;
                foreach (var one in Chart)
                {
                    var item = new Chart(one);
                    item.SetOwner(Owner);
                    dataManager.SetLink(item);
                    temp.Add(item);
                }

                var Source = from one in deviceImage.SourceList where exp(one, id) select one;
                foreach (var one in Source)
                {
                    var item = new Source(one);
                    item.SetOwner(Owner);
                    dataManager.SetLink(item);
                    temp.Add(item);
                }

                var Image = from one in deviceImage.ImageList where exp(one, id) select one;
                foreach (var one in Image)
                {
                    var item = new Image(one);
                    item.SetOwner(Owner);
                    dataManager.SetLink(item);
                    temp.Add(item);
                }

                var Axis = from one in deviceImage.AxisList where exp(one, id) select one;
                foreach (var one in Axis)
                {
                    var item = new Axis(one);
                    item.SetOwner(Owner);
                    dataManager.SetLink(item);
                    temp.Add(item);
                }

                var Waveform = from one in deviceImage.WaveformList where exp(one, id) select one;
                foreach (var one in Waveform)
                {
                    var item = new Waveform(one);
                    item.SetOwner(Owner);
                    dataManager.SetLink(item);
                    temp.Add(item);
                }

                var Graph = from one in deviceImage.GraphList where exp(one, id) select one;
                foreach (var one in Graph)
                {
                    var item = new Graph(one);
                    item.SetOwner(Owner);
                    dataManager.SetLink(item);
                    temp.Add(item);
                }

                var Unit = from one in deviceImage.UnitList where exp(one, id) select one;
                foreach (var one in Unit)
                {
                    var item = new Unit(one);
                    item.SetOwner(Owner);
                    dataManager.SetLink(item);
                    temp.Add(item);
                }

            }

            return temp.ToArray();
        }

        public XmlCommand[] GetCmdList(COMMAND cmd)
        {
            // Matches on the command number alone and returns the image's own XmlCommand objects
            // rather than copies; with no match the result is an empty array.
            var Command = from one in deviceImage.CommandList where one.command == cmd.command select one;

            return Command.ToArray();
        }

        public void SetIndex(ICommandLinkable cLink)
        {
            // 未実装
        }

        public IItemBaseInformation GetUnitParent(uint item_id_child)
        {
            // Yields the ids of units whose var_units contain the child; the query is deferred and
            // is evaluated separately by Count and by ToArray.
            var Unit = from one in deviceImage.UnitList where one.var_units.Contains(item_id_child) select one.id;
            if (Unit.Count() == 0)
                return null;

            var UnitArray = Unit.ToArray();
            uint WItemID = 0;
            // For example, if unit 50 lists child 7 and has var 12, GetUnitParent(7) resolves unit
            // 50 through Owner and returns Owner's item 12.
            foreach (var one in UnitArray)
            {
                // 一個目の要素しか使わない
                var unitItem = Owner.GetItemBaseInformation(one) as IUnit;
                WItemID = unitItem.var;
                break;
            }

            return Owner.GetItemBaseInformation(WItemID);
        }

        public string[] GetProcedure()
        {
            // Returned as stored; Open does not replace a null Procedure.
            return deviceImage.Procedure;
        }

        /// <summary>
        /// Finalize Devicecimage
        /// </summary>
        public void DisposeDeviceImage()
        {
            // Only the reference is dropped; no method that reads deviceImage may be called after
            // this.
            deviceImage = null;
        }
    }
}
