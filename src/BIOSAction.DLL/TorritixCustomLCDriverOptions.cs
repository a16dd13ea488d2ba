/*
 * Options tab for a custom Configuration Manager task sequence step; the page-data constructor
 * passes data to the base control and titles the tab.
 */
using System.ComponentModel;
using Microsoft.ConfigurationManagement.AdminConsole;
using Microsoft.ConfigurationManagement.AdminConsole.TaskSequenceEditor;
namespace Torritix.LCDriverAction
{
  /// <summary>
  /// Hides this control from the designer toolbox.
  /// </summary>
  [ToolboxItem (false)]
  public class TorritixLCCustomActionOptions : TaskSequenceOptionControl
  {

    public TorritixLCCustomActionOptions()
    {
    }
    

    public TorritixLCCustomActionOptions(Microsoft.ConfigurationManagement.AdminConsole.SmsPageData oData) :base (oData)
    {
      this.Title = "Options";
    }
  }
}
