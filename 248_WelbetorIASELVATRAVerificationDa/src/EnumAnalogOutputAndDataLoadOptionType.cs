/*
 * Two option lists: which meter reads an analog output, and where data loads from. In each enum,
 * NAN is the first member and so the zero default.
 */
using System;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage;

namespace Welbetor.IA.SELVATRA.Verification.Datatypes
{
    [Serializable]
    public enum EnumAnalogOutputType
    {
        NAN,
        Ammeter,
        Voltmeter
    }

    [Serializable]
    public enum EnumDataLoadOptionType
    {
        NAN,
        Default,
        LoadFromDB
    }
}
