// Stands in for the old frame's module host: the observer of one attribute of an object of its data set. An enabled
// callback gets the attribute's value (posted, as the frame sent it from its message loop) and every later change
// that the host makes with SdkManager.SetValue.
namespace ModuleHost
{
    using System.Collections.Generic;
    using SDKTYPELIBLib;

    public class Observer : ISDKObserver
    {
        private readonly SdkManager manager;
        private readonly DDObjectID objectID;
        private readonly enumSDKStdAttributeObserver attribute;
        private readonly Dictionary<int, ISDKObserverCallback> callbacks = new Dictionary<int, ISDKObserverCallback>();
        private readonly HashSet<int> enabled = new HashSet<int>();

        public Observer(SdkManager manager, DDObjectID objectID, enumSDKStdAttributeObserver attribute)
        {
            this.manager = manager;
            this.objectID = objectID;
            this.attribute = attribute;
            manager.ValueChanged += OnValueChanged;
        }

        public int Attach(int hObserver, ISDKObserverCallback pCallback)
        {
            callbacks[hObserver] = pCallback;
            return hObserver;
        }

        public void Detach(int hObserver)
        {
            callbacks.Remove(hObserver);
            enabled.Remove(hObserver);
        }

        public void Enable(int hObserver)
        {
            enabled.Add(hObserver);
            Notify(hObserver);
        }

        public void Disable(int hObserver)
        {
            enabled.Remove(hObserver);
        }

        private void OnValueChanged(string name)
        {
            if (name != objectID.Name)
                return;
            foreach (int handle in new List<int>(enabled))
                Notify(handle);
        }

        private void Notify(int handle)
        {
            Completion.Post(() =>
            {
                ISDKObserverCallback callback;
                object value;
                if (enabled.Contains(handle) && callbacks.TryGetValue(handle, out callback)
                    && manager.TryGetAttribute(objectID.Name, attribute, out value))
                    callback.Update(handle, value);
            });
        }
    }
}
