/*
 * Attribute naming a resource type and a string key. GetDescriprion builds a ResourceManager for
 * that type and returns the string stored under StringId.
 */
using System;
using System.Resources;

namespace Welbetor.IA.WPF.Toolkit.MVVM.Attributes
{
    [Serializable]
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class LocalizedDescriptionAttribute : Attribute
    {
        public Type ResourceType
        {
            get;
            set;
        }

        public string StringId
        {
            get;
            set;
        }


        public string GetDescriprion(object value = null)
        {
            string localizedValue = null;
            try
            {
                ResourceManager resourceManager = new ResourceManager(this.ResourceType);
                localizedValue = resourceManager.GetString(this.StringId);
            }
            catch
            {
                // Any exception from the lookup, such as one from an unset ResourceType, falls
                // back to the value's ToString, or to null when no value was passed.
                if (value != null)
                    localizedValue = value.ToString();
            }
            return localizedValue;
        }
    }
}
