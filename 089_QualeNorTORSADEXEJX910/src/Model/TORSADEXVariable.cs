using System;
using System.Collections.Generic;
using QualeNor.Model;
using QualeNor.Model.Variables;
using WPF.MVVM.Componets;

namespace QualeNor.TORSADEX.EJX910.Model
{
    /// <summary>
    /// Smart Display Variable
    /// </summary>
    public class TORSADEXVariable : ObservableObject
    {
        /// <summary>
        /// Label for Display
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Variable Information
        /// </summary>
        public Variable Variable { get; set; }

        /// <summary>
        /// Variable read and write property
        /// </summary>
        public TORSADEXAccessType Access { get; set; }

        /// <summary>
        /// Variable name
        /// </summary>
        public string Name
        {
            get
            {
                // Returns an empty name rather than null so name lookups by key simply find no
                // match when no variable is attached.
                if (Variable == null)
                    return string.Empty;

                return Variable.Name;
            }
        }

        /// <summary>
        /// Enumerate Value List
        /// </summary>
        public List<EnumInfo> EnumList 
        { 
            get
            {
                // Returns null, not an empty list, when no variable is attached, so bindings must
                // tolerate a null source.
                if (Variable == null)
                    return null;

                return Variable.EnumList;
            }
        }

        /// <summary>
        /// Variable Display Type
        /// </summary>
        public TORSADEXDisplayType DisplayType { get; set; }
    }
}
