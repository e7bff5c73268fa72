// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.Configuration.IdentityInfo: id, name, vendor and version of a DTM or device type; the id text is read as a Guid.
using System;

namespace Fdt.Dtm.CommonComponent.Contract.Configuration
{
    public class IdentityInfo
    {
        public IdentityInfo(string id, string name, string vendor)
            : this(id, name, vendor, null)
        {
        }

        public IdentityInfo(string id, string name, string vendor, string version)
        {
            Id = new Guid(id);
            Name = name;
            Vendor = vendor;
            Version = version;
        }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Vendor { get; set; }

        public string Version { get; set; }
    }
}
