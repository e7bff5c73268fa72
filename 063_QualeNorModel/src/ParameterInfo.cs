/*
 * Describes one device parameter: its block tag, parameter and subparameter identifiers, value
 * type and byte size, byte order, access rights, display format and type, unit source and enum
 * items. VariableFactory.CreateVariable picks the Variable subclass from ValueType and attaches
 * the descriptor. Variable reads most of its properties, such as Name, BytesSize, BytesReverse,
 * DisplayFormat, IsReadOnly and EnumList, straight from this object on each access, so changing a
 * descriptor after creation changes what its variable reports. Neither constructor sets EnumList,
 * ParameterAttr or UintParameter; they are filled only through their properties.
 */
using System;
using System.Collections.Generic;

namespace QualeNor.Model
{
    /// <summary>
    /// 参数信息
    /// </summary>
    public class ParameterInfo
    {
        /// <summary>
        /// 数组索引，用于数组类型
        /// 允许设置数组中任一项的索引，不需要按顺序排序
        /// </summary>
        public int ArrayIndex { get; set; }

        /// <summary>
        /// 参数名
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// 模块标识(即Block Tag)
        /// </summary>
        public String BlockTag { get; set; }

        /// <summary>
        /// 参数名标识(即Parameter)
        /// </summary>
        public String Parameter { get; set; }

        /// <summary>
        /// 子参数名（即SubParameter）
        /// </summary>
        public String SubParameter { get; set; }

        /// <summary>
        /// 参数类型
        /// </summary>
        public TValueType ValueType { get; set; }

        /// <summary>
        /// 值所占字节大小
        /// </summary>
        public int ValueBytesSize { get; set; }

        /// <summary>
        /// 是否反转字节序
        /// </summary>
        public bool BytesReverse { get; set; }

        /// <summary>
        /// 显示格式
        /// </summary>
        public String DisplayFormat { get; set; }

        /// <summary>
        /// unit随参数动态变化
        /// </summary>
        public ParameterInfo UintParameter { get; set; }
        /// <summary>
        /// unit固定
        /// </summary>
        public string FixedUnit { get; set; }

        /// <summary>
        /// 参数访问权限
        /// </summary>
        public ParameterAccessibility Access { get; set; }

        /// <summary>
        /// 枚举值信息
        /// </summary>
        public List<EnumInfo> EnumList { get; set; }
       
        /// <summary>
        /// 控件展示类别
        /// </summary>
        public TDisplayType DisplayType { get; set; }

        /// <summary>
        /// 额外属性
        /// </summary>
        public ParameterAttr ParameterAttr { get; set; }

        /// <summary>
        /// 是否需要读取参数的枚举信息
        /// </summary>
        
        private bool needReadEnumItems = true;
        /// <summary>
        /// Defaults to true; VariableFactory copies it onto the VariableEnum it builds for integer
        /// parameters displayed as enums.
        /// </summary>
        public bool NeedReadEnumItems
        {
            get { return needReadEnumItems; }
            set
            {
                needReadEnumItems = value;
            }
        }
        
        
        /// <summary>
        /// Leaves ArrayIndex at 0, DisplayFormat and FixedUnit null and DisplayType at its default
        /// value; with DisplayFormat null, the variables format values in their default way.
        /// </summary>
        public ParameterInfo(String name, String blockTag, String paramName, String subParam,
            TValueType valueType, int valueBytesSize, bool bytesReverse, ParameterAccessibility access)
        {
            this.Name = name;
            this.BlockTag = blockTag;
            this.Parameter = paramName;
            this.SubParameter = subParam;
            this.ValueType = valueType;
            this.ValueBytesSize = valueBytesSize;
            this.BytesReverse = bytesReverse;
            this.Access = access;
        }

        /// <summary>
        /// Fills every settable field except EnumList, ParameterAttr and UintParameter. ArrayIndex
        /// need not follow array order. A non-empty fixedUnit becomes a constant unit string in
        /// VariableFactory.CreateUnitVariable unless UintParameter is set.
        /// </summary>
        public ParameterInfo(int arrayIndex,String name, String blockTag, String paramName, String subParam,
            TValueType valueType, int valueBytesSize, bool bytesReverse, String displayformat,String fixedUnit, ParameterAccessibility access
            ,TDisplayType displayType)
        {
            this.ArrayIndex = arrayIndex;
            this.Name = name;
            this.BlockTag = blockTag;
            this.Parameter = paramName;
            this.SubParameter = subParam;
            this.ValueType = valueType;
            this.ValueBytesSize = valueBytesSize;
            this.BytesReverse = bytesReverse;
            this.DisplayFormat = displayformat;
            this.FixedUnit = fixedUnit;
            this.Access = access;
            this.DisplayType = displayType;
        }
    }
}
