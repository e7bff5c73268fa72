/*
 * Holds a static list with one entry per UnitSystems value, each pairing the value with its
 * display name. ConfigurationsPage uses it as its unit system choices and looks up the entry that
 * matches the parameter's current system. That lookup yields null for a system that has no entry
 * here.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.UI.ViewModel;

namespace Welbetor.IA.DRS.UI.ViewModel.Tanks
{
    public class UnitSystemOptionItem
    {
        /// <summary>
        /// Gets or sets the Unit System Units Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Unit System value
        /// </summary>
        public UnitSystems Value { get; set; }
    }

    public class UnitSystemOptions
    {
        public static List<UnitSystemOptionItem> ItemSource
        {
            get { return itemSource; }
        }

        #region Attributes

        private static List<UnitSystemOptionItem> itemSource =
            new List<UnitSystemOptionItem>();

        #endregion Attributes

        #region Static Constructor

        /// <summary>
        /// Runs once, before the list is first used, and adds the entries in Enum.GetValues order,
        /// which is ascending underlying value.
        /// </summary>
        static UnitSystemOptions()
        {
            foreach (UnitSystems sys in Enum.GetValues(typeof(UnitSystems)))
            {
                itemSource.Add(new UnitSystemOptionItem()
                {
                    Name = EnumHelper.GetDisplayName(sys),
                    Value = sys,
                });
            }
        }

        #endregion Static Constructor
    }
}
