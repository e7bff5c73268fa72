/*
 * Gives the 375f01 variant its user-table variable class, which only forwards its communication
 * object to the base. It also defines a data model whose unit map is filled at construction while
 * its variable map starts empty.
 */
using System;
using System.Collections.Generic;
using Welbetor.Dtm.QualeNor.TCUserTable;

namespace Welbetor.Dtm.QualeNor._375f01
{
  public class TCUserTableVariable375f01 : TCUserTableVariableBase
  {
    #region "Constructor"
    public TCUserTableVariable375f01(ITCUserTableCommunicationFunction tcUserTableVM) : base(tcUserTableVM)
    {

    }
    #endregion
  }

  public class TCUserTableDataModel : TCUserTableDataModelBase
  {
    private Dictionary<string, string> preReadVariableUnitList;
    private Dictionary<string, string> variableList;

    #region "Constructor"
    public TCUserTableDataModel()
    {
      // Both maps are created before CreateVariableList runs, because the override adds to
      // preReadVariableUnitList.
      preReadVariableUnitList = new Dictionary<string, string>();
      variableList = new Dictionary<string, string>();
      CreateVariableList();
    }
    #endregion

    #region "Property"
    public Dictionary<string, string> PreReadVariableUnitList { get { return preReadVariableUnitList; } set { preReadVariableUnitList = value; } }
    public Dictionary<string, string> VariableList { get { return variableList; } set { variableList = value; } }
    #endregion

    #region "Action"
    protected override void CreateVariableList()
    {
      preReadVariableUnitList.Add("is_si_unit_limited", "is_si_unit_limited");
      // unit_x takes the same terminalUnits name that the other models use for the terminal unit.
      preReadVariableUnitList.Add("unit_x", "terminalUnits");
    }
    #endregion
  }
}
