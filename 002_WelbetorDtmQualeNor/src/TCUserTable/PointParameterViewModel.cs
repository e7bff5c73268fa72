/*
 * Holds one user table point: its index, its X and Y values both as entered text and as floats,
 * and a TCTableStates mark for each axis.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using Welbetor.Dtm.UI;
using Welbetor.Dtm.UIComponents;
using Welbetor.Dtm.QualeNor.Communication;

namespace Welbetor.Dtm.QualeNor.TCUserTable
{
    public class PointParameterViewModel
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public int Index
        {
            get;
            set;
        }

        public String ValueXString
        {
            get;
            set;
        }

        public String ValueYString
        {
            get;
            set;
        }

        public float ValueXFloat
        {
            get;
            set;
        }

        public float ValueYFloat
        {
            get;
            set;
        }

        /// <summary>
        /// Starts as TCTableStates.None, the enum's zero value, until a setter assigns another
        /// state; YState works the same way.
        /// </summary>
        public TCTableStates XState
        {
            get;
            set;
        }

        public TCTableStates YState
        {
            get;
            set;
        }
    }
}
