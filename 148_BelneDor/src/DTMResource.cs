using System.Resources;

namespace BelneDor
{
    /// <summary>
    /// The module messages (HART response texts and the like), looked up by their IDM_ name in
    /// the DTMResource table of this assembly. An unknown name gives null.
    /// </summary>
    public class DTMResource
    {
        private static ResourceManager m_resManager = new ResourceManager("BelneDor.DTMResource", typeof(DTMResource).Assembly);

        public static string GetString(string name)
        {
            return m_resManager.GetString(name);
        }
    }
}
