#region Using directives
using System;
using System.Collections.Generic;
using JalviVel.Common;
#endregion
namespace ShellMenuData
{
  [Serializable]
  /// <summary>
  /// COntains the structure of a data record for passing the menu command and selected files from
  /// the menu anchor to the menu process.
  /// </summary>
  public class ShellMenuDataRec
  {
    CommandLineActions action = CommandLineActions.Unknown;
    public JalviVel.Common.CommandLineActions Action
    {
      get { return action; }
      set { action = value; }
    }
    List<string> inputFiles = new List<string>();
    public List<string> InputFiles
    {
      get { return inputFiles; }
      set { inputFiles = value; }
    }
  }
}
