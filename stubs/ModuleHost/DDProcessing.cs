// Stands in for the old frame's module host: its DD menu processing, through which a module writes a variable (start
// the write menu, enter the variable, execute it with the new value, leave both). The executed value becomes the
// variable's value in the host's data set, which the variable's observers then report.
namespace ModuleHost
{
    using System.Collections.Generic;
    using SDKTYPELIBLib;

    public class DDProcessing : ISDKDDProcessing
    {
        private readonly SdkManager manager;

        public DDProcessing(SdkManager manager)
        {
            this.manager = manager;
        }

        /// <summary>
        /// The menus started and not yet left.
        /// </summary>
        public HashSet<string> OpenMenus { get; } = new HashSet<string>();

        /// <summary>
        /// Every write executed: menu, variable and value.
        /// </summary>
        public List<string> Writes { get; } = new List<string>();

        public void StartMenu(ISDKDDObjectID menuID, ISDKAsyncStatus pStatus)
        {
            OpenMenus.Add(((DDObjectID)menuID).Name);
        }

        public void EnterMenuObject(ISDKDDObjectID menuID, ISDKDDObjectID objectID, ISDKAsyncStatus pStatus)
        {
        }

        public void ExecuteMenuObject(ISDKDDObjectID menuID, ISDKDDObjectID objectID, object varValue, ISDKAsyncStatus pStatus)
        {
            string menu = ((DDObjectID)menuID).Name, name = ((DDObjectID)objectID).Name;
            if (!OpenMenus.Contains(menu))
                return;
            Writes.Add(menu + ": " + name + " = " + varValue);
            manager.SetValue(name, varValue);
        }

        public void ExitMenuObject(ISDKDDObjectID menuID, ISDKDDObjectID objectID, ISDKAsyncStatus pStatus)
        {
        }

        public void ExitMenu(ISDKDDObjectID menuID, ISDKAsyncStatus pStatus)
        {
            OpenMenus.Remove(((DDObjectID)menuID).Name);
        }
    }
}
