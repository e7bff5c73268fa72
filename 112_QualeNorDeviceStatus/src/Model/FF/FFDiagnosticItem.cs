/*
 * Combines one definition with the status value named in it and derives Status by masking that
 * value's number; with no definition every text is empty, Mask is 0 and Category is Error.
 */
using System;

namespace QualeNor.DeviceStatus.Model.FF
{
    public class FFDiagnosticItem: DiagnosticItem
    {
        public DiagnosticItemDefine ItemDefine { get; private set; }
        public FFStatusValue StatusValue { get; private set; }
        public override string Label 
        {
            get { return ItemDefine == null ? string.Empty : ItemDefine.Label; }
        }

        public override string Help
        {
            get { return ItemDefine == null ? string.Empty : ItemDefine.Help; }
        }

        public override string Alarm
        {
            get { return ItemDefine == null ? string.Empty : ItemDefine.Alarm; }
        }
        public UInt32 Mask
        {
            get { return ItemDefine == null ? 0 : ItemDefine.Mask; }
        }
        public Category Category
        {
            get { return ItemDefine == null ? Category.Error : ItemDefine.Category; }
        }

        public FFDiagnosticItem(DiagnosticItemDefine itemDefine,FFStatusValue statusValue)
        {
            ItemDefine = itemDefine;
            StatusValue = statusValue;
        }
        public override Status Status
        {
            get {
                // E.g. value 5 (0101) with Mask 4 gives 4, so Warn or Error by Category; Mask 2
                // gives 0, so None; a null status value, unparsable text or Mask 0 also give None.
                Status status = Status.None;
                if (StatusValue != null && StatusValue.Value != null 
                    && (StatusValue.Value.Value&Mask) > 0)
                {
                    status =  Category == Category.Error ? Status.Error : Status.Warn;
                }
                return status;
            }
        }
    }
}
