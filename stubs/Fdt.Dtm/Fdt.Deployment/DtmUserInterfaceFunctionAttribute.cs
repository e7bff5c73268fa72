// Stand-in for the FDT 2 standard library type Fdt.Deployment.DtmUserInterfaceFunctionAttribute: declares the function id under which the frame finds a DTM user interface function class.
using System;

namespace Fdt.Deployment
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class DtmUserInterfaceFunctionAttribute : Attribute
    {
        public DtmUserInterfaceFunctionAttribute(int functionId)
        {
            FunctionId = functionId;
        }

        public DtmUserInterfaceFunctionAttribute(long functionId)
        {
            FunctionId = (int)functionId;
        }

        public int FunctionId { get; private set; }
    }
}
