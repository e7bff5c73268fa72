// Stands in for the old frame's module host: the id it gives a module for one object of its data set.
namespace ModuleHost
{
    using SDKTYPELIBLib;

    public class DDObjectID : ISDKDDObjectID
    {
        public DDObjectID(int id, string name)
        {
            ID = id;
            Name = name;
        }

        public int ID { get; private set; }

        public string Name { get; private set; }
    }
}
