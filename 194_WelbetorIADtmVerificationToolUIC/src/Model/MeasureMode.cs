/*
 * Defines the two measuring modes with explicit values 0 and 1, each tied to its display text
 * through a LocalizedDescription resource string id.
 */
using System;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.WPF.Toolkit.MVVM.Attributes;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Model
{
    /// <summary>
    /// Enum for Measuring Mode
    /// </summary>
    public enum MeasureMode
    {
        [LocalizedDescription(ResourceType = typeof(Resources), StringId = "MeasureMode_STD")]
        MeasureMode_STD = 0,
        [LocalizedDescription(ResourceType = typeof(Resources), StringId = "MeasureMode_FNR")]
        MeasureMode_FNR = 1,
    }
}
