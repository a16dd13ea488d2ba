using System.ComponentModel;
using Microsoft.ConfigurationManagement.AdminConsole;
using Microsoft.ConfigurationManagement.AdminConsole.Dialog.Controls;
using Microsoft.ConfigurationManagement.AdminConsole.Dialog.Controls.WizardPages;
using Microsoft.ConfigurationManagement.AdminConsole.SmsWMIWrappers;
using Microsoft.ConfigurationManagement.AdminConsole.TaskSequenceEditor;
using Microsoft.ConfigurationManagement.AdminConsole.UIExtensibility;
using Microsoft.ConfigurationManagement.AdminConsole.UIExtensibility.VisualStudio;
using Microsoft.ConfigurationManagement.AdminConsole.Wizard;
using Microsoft.ConfigurationManagement.AdminConsole.WqlQueryEngine;
using Microsoft.ConfigurationManagement.DialogFramework;
namespace Torritix.LCDriverAction
{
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
