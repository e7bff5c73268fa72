// Stand-in for the FDT 2 standard library type Fdt.Deployment.DtmUserInterfaceFunctionControlAttribute: declares the control type of a DTM user interface function class and whether the frame shows it modally.
using System;

namespace Fdt.Deployment
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class DtmUserInterfaceFunctionControlAttribute : Attribute
    {
        public DtmUserInterfaceFunctionControlAttribute(UiControlType controlType)
        {
            ControlType = controlType;
        }

        public UiControlType ControlType { get; private set; }

        public bool IsModal { get; set; }
    }
}
