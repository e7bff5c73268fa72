using System;

namespace QualeNor.Model
{
    /// <summary>
    /// 枚举类型的描述
    /// </summary>
    public class EnumInfo
    {
        /// <summary>
        /// 值，比如 3030
        /// </summary>
        public Object Value { get; private set; }

        /// <summary>
        /// 显示值，比如 kbps
        /// </summary>
        public String Label { get; private set; }

        /// <summary>
        /// Value holds the raw device value and Label the text shown for it.
        /// </summary>
        public EnumInfo(String label, Object value)
        {
            this.Label = label;
            this.Value = value;
        }
    }
}
