/*
 * Builds a static list pairing each BodyShapes value with its display name, for use as a selection
 * source. The list is filled once, when the class is first used, and is handed out directly, so
 * every reader shares the same instance.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Welbetor.IA.DRS.Datatypes.DataTypes;

namespace Welbetor.IA.DRS.UI.ViewModel.Tanks
{
    /// <summary>
    /// 形状Options
    /// </summary>
    public class BodyShapeOptions
    {
        #region Properties

        /// <summary>
        /// Body形状ItemSource
        /// </summary>
        public static List<BodyShapeOptionItem> ItemSource
        {
            get { return itemSource; }
        }

        #endregion Properties

        #region Attributes

        private static List<BodyShapeOptionItem> itemSource = 
            new List<BodyShapeOptionItem>();

        #endregion Attributes

        #region Static Constructor

        static BodyShapeOptions()
        {
            // Enum.GetValues returns the values sorted by their underlying numbers, which sets the
            // order of the list.
            foreach (BodyShapes e in Enum.GetValues(typeof(BodyShapes)))
            {
                itemSource.Add(new BodyShapeOptionItem { Name = EnumHelper.GetDisplayName(e), Value = e });
            }
        }

        #endregion Static Constructor

    }
}
