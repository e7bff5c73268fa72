using System;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Variable attribute mask structure definition
    /// 変数属性マスク構造定義
    /// </summary>
    public class MASKS
    {
        /// <summary>
        /// Attribute available mask. The attributes that can be used are specified as "OR".
        /// 属性利用可能マスク。利用可能な属性はORで指定
        /// </summary>
        public uint attr_avail { get; set; }
    }
}
