/*
 * Serializable enums for data-locker state, per-check verification results shown through localized
 * descriptions, and where a run's data is loaded from.
 */
using System;
using Welbetor.IA.WPF.Toolkit.MVVM.Attributes;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel
{
    [Serializable]
    public enum DataLocker
    {
        /// <summary>
        /// NAN is -1, so OFF and ON take 0 and 1, and default(DataLocker) is OFF.
        /// </summary>
        NAN = -1,
        OFF,
        ON,
    }

    [Serializable]
    public enum VerificationResults
    {
        /// <summary>
        /// Each value's LocalizedDescription names a resource string ID; Blank, at 0, is the type's
        /// default and the starting result of VFResult's lazily built checks.
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources), StringId = "Label_Result_Blank")]
        Blank = 0,

        [LocalizedDescription(ResourceType = typeof(Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources), StringId = "Label_Result_NA")]
        NA,

        [LocalizedDescription(ResourceType = typeof(Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources), StringId = "Label_Result_Unknown")]
        Unknown,

        [LocalizedDescription(ResourceType = typeof(Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources), StringId = "Label_Result_Failed")]
        Failed,

        [LocalizedDescription(ResourceType = typeof(Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources), StringId = "Label_Result_Passed")]
        Passed,
    }

    [Serializable]
    public enum EnumDataLoadOptionType
    {
        /// <summary>
        /// NAN is 0 and so the type's default; Default is 1 and LoadFromDB follows as 2.
        /// </summary>
        NAN = 0,
        Default = 1,

        LoadFromDB,
    }
}
