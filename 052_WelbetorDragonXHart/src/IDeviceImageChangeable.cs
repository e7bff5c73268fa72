/*
 * Contract implemented by UseDragonX and UseHartMangedManager: Open prepares the back end, the
 * query methods then read items, commands, units and procedures from it, and DisposeDeviceImage
 * releases it.
 */
using Welbetor.Dds.Hart;

using System;

namespace Welbetor.DragonX.Hart
{
    public interface IDeviceImageChangeable
    {
        /// <summary>
        /// DragonX管理初期化
        /// <para>開く度にDeviceファイルを読み込む必要がある為、Switch時は使用してはならない</para>
        /// </summary>
        /// <returns></returns>
        bool Open();

        /// <summary>
        /// 引数のidListとItemBaseInformationから番号を探して、Listを返す
        /// </summary>
        /// <param name="idList"></param>
        /// <param name="exp"></param>
        /// <returns></returns>
        IItemBaseInformation[] GetItemBaseInformation(object[] idList, Func<XmlItemBaseInformation, object, bool> exp);
        
        XmlCommand[] GetCmdList(COMMAND cmd);

        /// <summary>
        /// Returns the item referenced by the first unit relation that lists item_id_child, or null
        /// when none does.
        /// </summary>
        IItemBaseInformation GetUnitParent(uint item_id_child);

        string[] GetProcedure();

        void DisposeDeviceImage();
        void SetIndex(ICommandLinkable cLink);
    }
}
