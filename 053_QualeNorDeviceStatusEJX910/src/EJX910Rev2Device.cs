/*
 * Defines the diagnostic items for revision 2 of the device by reusing the revision 1 definitions
 * and rebuilding the category dictionary. The base method fills DefinedDiagnosticItems first. The
 * override then replaces that dictionary with a new one that carries five base categories over by
 * key and adds a new "Diag Status" category. The new category holds thirteen items that read bits
 * of DEVICE_STATUS_7.
 */
using System;
using System.Collections.Generic;
using QualeNor.DeviceStatus.Model;
using QualeNor.DeviceStatus.Model.FF;

namespace QualeNor.DeviceStatus.EJX910
{
    public class EJX910Rev2Device : EJX910Rev1Device
    {
        protected override void LoadDiagnosticListDefine()
        {
            // This call must run first, because it fills the dictionary that the lines below read
            // by key. If the base dictionary lacks any of the five names, the indexer throws
            // KeyNotFoundException.
            base.LoadDiagnosticListDefine();
            // Keeps the base dictionary so its lists can be reused. The revision 2 categories hold
            // the same list objects, not copies.
            var oldCategories = this.DefinedDiagnosticItems;

            // A fresh dictionary is used. Any base category whose key is not added again below is
            // absent for revision 2.
            this.DefinedDiagnosticItems = new Dictionary<string, List<DiagnosticItemDefine>>();

            this.DefinedDiagnosticItems.Add("Hardware Failure", oldCategories["Hardware Failure"]);
            this.DefinedDiagnosticItems.Add("Transducer Status", oldCategories["Transducer Status"]);
            // Each mask, from 0x4000 down to 0x0004, is a distinct single bit, so no two entries
            // share a bit. Bits 0x8000, 0x0002 and 0x0001 of DEVICE_STATUS_7 have no entry.
            this.DefinedDiagnosticItems.Add("Diag Status", new List<DiagnosticItemDefine>{
                new DiagnosticItemDefine("DEVICE_STATUS_7", 0x4000, "Flg Temp High Alarm (AL-87)", "AL-87", "Flange Temperature High Alarm occurs.", Category.None),
                new DiagnosticItemDefine("DEVICE_STATUS_7", 0x2000, "Flg Temp Low Alarm (AL-87)", "AL-87", "Flange Temperature Low Alarm occurs.", Category.None),
                new DiagnosticItemDefine("DEVICE_STATUS_7", 0x1000, "Outside Diagnosis Range (AL-89)", "AL-89", "VALUE_DPAVG is outside range.", Category.None),
                new DiagnosticItemDefine("DEVICE_STATUS_7", 0x0800, "Invalid Ref fDP (AL-88)", "AL-88", "VALUE_FDP under normal conditions is not up to the reference fluctuation level required to blockage detection.", Category.None),
                new DiagnosticItemDefine("DEVICE_STATUS_7", 0x0400, "Invalid Ref fSPl (AL-88)", "AL-88", "VALUE_FSPL under normal conditions is not up to the reference fluctuation level required to blockage detection.", Category.None),
                new DiagnosticItemDefine("DEVICE_STATUS_7", 0x0200, "Invalid Ref fSPh (AL-88)", "AL-88", "VALUE_FSPH under normal conditions is not up to the reference fluctuation level required to blockage detection.", Category.None),
                new DiagnosticItemDefine("DEVICE_STATUS_7", 0x0100, "Invalid Ref BlkF (AL-88)", "AL-88", "VALUE_BLKF under normal conditions is not up to the reference fluctuation level required to blockage detection.", Category.None),
                new DiagnosticItemDefine("DEVICE_STATUS_7", 0x0080, "B Blocking (AL-89)", "AL-89", "B Blocking (both-side blockage) is detected.", Category.None),
                new DiagnosticItemDefine("DEVICE_STATUS_7", 0x0040, "High Side Blocking  (AL-89)", "AL-89", "High-pressure-side blockage is detected.", Category.None),
                new DiagnosticItemDefine("DEVICE_STATUS_7", 0x0020, "Low Side Blocking (AL-89)", "AL-89", "Low-pressure-side blockage is detected.", Category.None),
                new DiagnosticItemDefine("DEVICE_STATUS_7", 0x0010, "Large Fluctuation of High Side (AL-89)", "AL-89", "Pressure fluctuation amplitude of high-pressure side is large.", Category.None),
                new DiagnosticItemDefine("DEVICE_STATUS_7", 0x0008, "Large Fluctuation of Low Side (AL-89)", "AL-89", "Pressure fluctuation amplitude of low-pressure side is large.", Category.None),
                new DiagnosticItemDefine("DEVICE_STATUS_7", 0x0004, "A Blocking (AL-89)", "AL-89", "A Blocking (single-side blockage) is detected.", Category.None),
            });
            // These three base categories are added after "Diag Status", with their lists
            // unchanged.
            this.DefinedDiagnosticItems.Add("Configuration(Mandatory)", oldCategories["Configuration(Mandatory)"]);
            this.DefinedDiagnosticItems.Add("Configuration(Optional)", oldCategories["Configuration(Optional)"]);
            this.DefinedDiagnosticItems.Add("Others", oldCategories["Others"]);
        }
    }
}
