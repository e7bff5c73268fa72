using System.Resources;

namespace ModuleBaseActiveX
{
    /// <summary>
    /// The messages of the module base classes, looked up by their IDM_ name in the
    /// DTMResourcePool table of this assembly. An unknown name gives null.
    /// </summary>
    public class DTMResourcePool
    {
        private static ResourceManager m_resManager = new ResourceManager("ModuleBaseActiveX.DTMResourcePool", typeof(DTMResourcePool).Assembly);

        public static string GetString(string name)
        {
            return m_resManager.GetString(name);
        }
    }
}
