/*
 * Gives ArrayList a name, and PardisArea and PardisGroup each add a write-menu string on top of
 * that name; every setter trims non-null text and stores null unchanged.
 */
using System;
using System.Collections;


namespace BelneDor
{
    public class NamedArrayList : ArrayList
    {
        private string _name;

        public NamedArrayList()
        {
            // The name starts empty, but the setter can still make it null, so readers must handle
            // both.
            _name = String.Empty;
        }

        public string Name 
        {
            get { return  _name; }
            set 
            {
                // Surrounding whitespace is removed, so " Main " is stored as "Main".
                if (value != null) 
                    _name = value.Trim() ;
                else
                    _name = null;
            }
        }
    }

    public class PardisArea : NamedArrayList
    {
        private string _writeMenu;

        public PardisArea()
        {
            // WriteMenu starts as an empty string, while setting null keeps null.
            _writeMenu = "";
        }

        public string WriteMenu
        { 
            get { return _writeMenu; } 
            set 
            {
                if (value != null)
                    _writeMenu = value.Trim() ;
                else
                    _writeMenu = null;
            }
        }
    }

    public class PardisGroup : NamedArrayList
    {
        private string _writeMenu;
        
        public PardisGroup()
        {
            _writeMenu = "";
        }

        public string WriteMenu 
        { 
            get { return _writeMenu; } 
            set 
            {
                if (value != null)
                    _writeMenu = value.Trim() ;
                else
                    _writeMenu = null;
            }
        }
    }

} // of namespace BelneDor
