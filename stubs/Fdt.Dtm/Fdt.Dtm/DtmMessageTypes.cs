// Stand-in for the FDT 2 standard library type Fdt.Dtm.DtmMessageTypes: the message types a DTM user interface channel supports.
using System;
using System.Collections.Generic;

namespace Fdt.Dtm
{
    public class DtmMessageTypes : List<Type>
    {
    }
}
