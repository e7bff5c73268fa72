using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.UI.ViewModel;

namespace Welbetor.IA.DRS.UI.ViewModel.Tanks
{
    /// <summary>
    /// Pressure Unit Option Item
    /// </summary>
    public class PressureUnitOptionItem
    {
        /// <summary>
        /// Gets or sets the Condition Units Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Condition Units value
        /// </summary>
        public PressureUnits Value { get; set; }

        /// <summary>
        /// 单位制度
        /// </summary>
        public UnitSystems UnitSystem { get; set; }
    }

    /// <summary>
    /// PressureUnitOptions
    /// </summary>
    public class PressureUnitOptions
    {
        /// <summary>
        /// Gets the PressureUnit item source
        /// </summary>
        public static List<PressureUnitOptionItem> ItemSource
        {
            get { return ConditionUnitItemSource; }
        }

        /// <summary>
        /// 获取指定单位制对应的Pressure单位
        /// </summary>
        /// <param name="sys"></param>
        /// <returns></returns>
        public static List<PressureUnitOptionItem> GetItems(UnitSystems sys)
        {
            List<PressureUnitOptionItem> items = new List<PressureUnitOptionItem>();
            foreach(PressureUnitOptionItem i in ItemSource)
            {
                if(i.UnitSystem == sys)
                {
                    items.Add(i);
                }
            }
            return items;
        }

        #region Attributes

        private static List<PressureUnitOptionItem> ConditionUnitItemSource =
            new List<PressureUnitOptionItem>();

        #endregion Attributes

        #region Static Constructor

        /// <summary>
        /// Each pressure unit is tagged with its unit system here, so GetItems depends on
        /// EnumHelper.GetUnitSystemType for grouping; a unit mapped to the wrong system shows under
        /// the wrong choice.
        /// </summary>
        static PressureUnitOptions()
        {
            foreach (PressureUnits pu in Enum.GetValues(typeof(PressureUnits)))
            {
                ConditionUnitItemSource.Add(new PressureUnitOptionItem()
                {
                    Name = EnumHelper.GetDisplayName(pu),
                    Value = pu,
                    UnitSystem = EnumHelper.GetUnitSystemType(pu)
                });
            }
        }

        #endregion Static Constructor

    }
}
