/*
 * Holds two name tables for write protection: a variable list whose keys equal their values, and a
 * method list whose values are their keys with a fixed prefix added.
 */
using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor._37540c.WriteProtect
{
  public class WriteProtectDataModel
  {
    #region Generated code to support bindings

    public Dictionary<string, string> VariableList { get; set; }
    public Dictionary<string, string> MethodList { get; set; }

    #endregion

    /// <summary>
    /// Each Create method builds a fresh dictionary before adding to it, so the two calls can run
    /// in either order.
    /// </summary>
    public WriteProtectDataModel ()
    {
      CreateVariableList ();
      CreateMethodList ();
    }

    private void CreateVariableList ()
    {
      VariableList = new Dictionary<string, string> ();

      // Initial values
      VariableList.Add ("write_protect", "write_protect");
      VariableList.Add ("enable_write_password", "enable_write_password");
      VariableList.Add("new_password", "new_password");
    }

    private void CreateMethodList()
    {
      MethodList = new Dictionary<string, string>();

      MethodList.Add ("method_change_to_new_password", "ejx_method_change_to_new_password");
      MethodList.Add ("method_write_enable_10min", "ejx_method_write_enable_10min");
    }
  }
}
