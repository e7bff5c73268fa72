// Stand-in for the FDT 2 standard library type Fdt.Dtm.DatasetFormatId: the id of a dataset format.
using System;

namespace Fdt.Dtm
{
    public class DatasetFormatId
    {
        public DatasetFormatId(Guid value)
        {
            Value = value;
        }

        public Guid Value { get; set; }
    }
}
