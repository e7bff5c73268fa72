// Stands in for the old frame's module host: the observer of one object of its data set, which hands out one
// observer per standard attribute.
namespace ModuleHost
{
    using System.Collections.Generic;
    using SDKTYPELIBLib;

    public class ObjectObserver : ISDKObjectObserver
    {
        private readonly SdkManager manager;
        private readonly DDObjectID objectID;
        private readonly Dictionary<enumSDKStdAttributeObserver, Observer> observers = new Dictionary<enumSDKStdAttributeObserver, Observer>();

        public ObjectObserver(SdkManager manager, DDObjectID objectID)
        {
            this.manager = manager;
            this.objectID = objectID;
        }

        public ISDKObserver GetStdAttributeObserver(enumSDKStdAttributeObserver attr)
        {
            Observer observer;
            if (!observers.TryGetValue(attr, out observer))
                observers[attr] = observer = new Observer(manager, objectID, attr);
            return observer;
        }
    }
}
