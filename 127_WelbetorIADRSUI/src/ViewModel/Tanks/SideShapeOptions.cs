using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.UI.ViewModel;

namespace Welbetor.IA.DRS.UI.ViewModel.Tanks
{
    /// <summary>
    /// Side Shape Options Item
    /// </summary>
    public class SideShapeOptionItem
    {
        /// <summary>
        /// Gets or sets the SideShape Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the SideShape value
        /// </summary>
        public SideShapes Value { get; set; }
    }

    /// <summary>
    /// SideShapeOptions
    /// </summary>
    public class SideShapeOptions
    {
        #region Properties

        /// <summary>
        /// Gets the side shape item source
        /// </summary>
        public static List<SideShapeOptionItem> ItemSource
        {
            // Returns the shared static list, not a copy, so every combo box bound to it sees the
            // same item objects.
            get { return itemSource; }
        }

        #endregion Properties

        #region Attributes

        private static List<SideShapeOptionItem> itemSource =
            new List<SideShapeOptionItem>();

        #endregion Attributes

        #region Static Constructor

        /// <summary>
        /// Fills the list once per AppDomain with one item per SideShapes value, in declaration
        /// order, using the display name as the label.
        /// </summary>
        static SideShapeOptions()
        {
            foreach (SideShapes side in Enum.GetValues(typeof(SideShapes)))
            {
                itemSource.Add(new SideShapeOptionItem()
                {
                    Name = EnumHelper.GetDisplayName(side),
                    Value = side
                });
            }
        }

        #endregion Static Constructor

    }
}
