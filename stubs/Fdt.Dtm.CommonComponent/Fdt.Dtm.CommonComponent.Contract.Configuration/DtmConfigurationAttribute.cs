// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.Configuration.DtmConfigurationAttribute: marks the DTM's configuration class and gives its relative path.
using System;

namespace Fdt.Dtm.CommonComponent.Contract.Configuration
{
    [AttributeUsage(AttributeTargets.Class)]
    public class DtmConfigurationAttribute : Attribute
    {
        public DtmConfigurationAttribute(string relativePath)
        {
            RelativePath = relativePath;
        }

        public string RelativePath { get; private set; }
    }
}
