/*
 * Edits one task sequence step through the Configuration Manager console's property manager: the
 * constructor loads the step's stored properties into the controls, handlers check them as the
 * user types, and ApplyChanges writes them back only when every check passes. The order in the
 * constructor matters: controls are built, then the registry keys are read and the OS list filled,
 * then the error providers are created, then properties are loaded, all while isFormInitialized is
 * false so that TextChanged events raised by the loading do not mark the page dirty. Validity is
 * shared between handlers through the isValidAccount and isValidPassword flags and the error text
 * on the name and OS providers. A step with no stored OS name counts as new, and for it
 * RunFirstLoadActions adds a variable condition to each apply-driver-package step of the task
 * sequence open in the editor.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Microsoft.ConfigurationManagement.AdminConsole;
using Microsoft.ConfigurationManagement.AdminConsole.TaskSequenceEditor;
using Microsoft.ConfigurationManagement.ManagementProvider;
using Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Reflection;
using Microsoft.ConfigurationManagement.IntegrationDevelopmentKit;
using Microsoft.ConfigurationManagement.IntegrationDevelopmentKit.CustomReboot;
using System.ComponentModel;
using System.Resources;
using Torritix.LCDriverAction.Properties;
using Microsoft.Win32;

namespace Torritix.LCDriverAction
{
    [ToolboxItem(false)]
    public partial class LCDriverCustomAction : SmsOsdEditorPageControl
    {
        private const string DUMMY_LC_PACKAGE_ID = "XXX00010";
        /// <summary>
        /// Operator passed to AddVariableCondition for the condition that RunFirstLoadActions adds
        /// to the driver steps.
        /// </summary>
        private const string operatorEquals = "equals";
        #region Class Members

        /// <summary>
        /// Set by LoadPackage or RunFirstLoadActions and written to the PackageID property by
        /// SetProperties; stays empty when neither lookup finds a package.
        /// </summary>
        private string packageID = string.Empty;
        /// <summary>
        /// Raw OSName property as read by GetProperties; when it is empty the step is handled as
        /// newly added.
        /// </summary>
        private string osName = string.Empty;
        /// <summary>
        /// Set only by PopulateOSList, when the OS list path from the registry does not exist as
        /// given.
        /// </summary>
        private string installDir = string.Empty;
        /// <summary>
        /// Filled by LoadConfigXml; if any file or registry value is missing it keeps its earlier
        /// content.
        /// </summary>
        private XmlDataDocument configXml = new XmlDataDocument();
        private CustomRebootUtils RebootUtils = new CustomRebootUtils();
        /// <summary>
        /// Set only by ValidateAccountName and read by ApplyChanges; handlers re-run the validator
        /// before reading it, so it tracks the current text.
        /// </summary>
        private bool isValidAccount;
        /// <summary>
        /// Set only by ValidatePassword; ApplyChanges needs it true, together with isValidAccount,
        /// to save.
        /// </summary>
        private bool isValidPassword;
        /// <summary>
        /// Taken from the page data; every package lookup casts it to WqlConnectionManager.
        /// </summary>
        private ConnectionManagerBase connection;
        /// <summary>
        /// The step's property manager; every read of a step property goes through it, and most
        /// writes (SetProperties, plus the Name and PackageID fixes during load).
        /// </summary>
        private IResultObject propMgr;
        private IResultObject taskSequence;
        private IResultObject taskSequencePackage;
        /// <summary>
        /// False while the constructor runs, so SetMyDirtyFlag ignores the TextChanged and
        /// SelectedIndexChanged events raised when controls are filled.
        /// </summary>
        private bool isFormInitialized;

        protected string BaseRegistryKey;
        protected string BaseRegistryKey64;
        protected string TaskStepName;
        protected string LCDriverCustomActionWmiClassName;
        
        #endregion

        #region Initializations

        /// <summary>
        /// Leaves every control and field at its default; the page is built only by the SmsPageData
        /// overload below.
        /// </summary>
        public LCDriverCustomAction()
        {
        }

        public LCDriverCustomAction(SmsPageData oData)
            : base(oData)
        {
            // Cleared before any control is filled so that dirty marking is suppressed until
            // loading ends.
            isFormInitialized = false;
            connection = oData.ConnectionManager;
            propMgr = PropertyManager;

            InitializeComponent();
            // Must follow InitializeComponent because PopulateOSList fills comboBoxOSNames.
            SetUpProperties();
            // Must precede GetProperties: setting text there raises TextChanged handlers and
            // validators that call SetError on these providers.
            SetupErrorProvider();
            GetProperties();
            // Marks the page dirty once, after loading, then lifts the suppression for later user
            // edits.
            SetMyDirtyFlag(true);
            isFormInitialized = true;
        }

        private void SetUpProperties()
        {
            BaseRegistryKey64 = Torritix.LCDriverAction.Properties.Resources.Registry_BaseVendorRegKey64bit;
            BaseRegistryKey = Torritix.LCDriverAction.Properties.Resources.Registry_BaseVendorRegKey64bitforLC;
            LCDriverCustomActionWmiClassName = Torritix.LCDriverAction.Properties.Resources.LCDriverCustomActionWmiClassName;

            // Runs after the key fields above are set, because it reads its file path under
            // BaseRegistryKey.
            PopulateOSList();
        }

        private void PopulateOSList()
        {
            XmlDocument xmlOSList = new XmlDocument();
            string osListFile = string.Empty;
            // Value may be a full path or a path relative to the install directory; the branch
            // below tries the second form when the first does not exist.
            osListFile = IntegrationKitUtilities.GetSafeRegistryStringValue("HKEY_LOCAL_MACHINE", BaseRegistryKey, "LC OS List XML");

            
            if (!File.Exists(osListFile))
            {
                // Stored in the field installDir, not a local.
                installDir = IntegrationKitUtilities.GetSafeRegistryStringValue("HKEY_LOCAL_MACHINE", BaseRegistryKey, Torritix.LCDriverAction.Properties.Resources.Registry_InstallationDirectory);

                if (string.IsNullOrEmpty(installDir))
                {
                    // No install directory recorded: the combo box is left as the designer built
                    // it, with no items and no message.
                    return;
                }
                else
                {
                    // Plain concatenation with no separator added; for example installDir
                    // "C:\Kit\" and value "OSList.xml" give "C:\Kit\OSList.xml".
                    osListFile = installDir + osListFile;
                    if (!File.Exists(osListFile))
                    {

                        MessageBox.Show("Unable to get the Operating Systems List");
                      return;
                    }
                }            
            }
         try
            {
                // With no resolver, Load does not fetch external DTDs or entities referenced by
                // the file.
                xmlOSList.XmlResolver = null;
                xmlOSList.Load(osListFile);

                comboBoxOSNames.Items.Clear();
                // The placeholder is always the first item; comboBoxOSNames_SelectedIndexChanged
                // treats it as an error, so a listed OS must be chosen before ApplyChanges
                // succeeds.
                comboBoxOSNames.Items.Add(Torritix.LCDriverAction.Properties.Resources.Text_DefaultOSName);
                // Each OSName element under a DriverPackList element adds one item, in document
                // order.
                XmlNodeList xmlNodes = IntegrationKitUtilities.GetXmlNodeList(xmlOSList, "//DriverPackList/OSName");
                if (xmlNodes != null)
                {
                    foreach (XmlNode xmlNode in xmlNodes)
                    {
                        comboBoxOSNames.Items.Add(xmlNode.InnerText);
                    }
                }
                else
                {
                    MessageBox.Show("There are no Operating Systems available in the configuration XML file");
                }
            }
            catch (Exception ex)
            {
                // If Load throws, the combo box keeps its earlier items, since Clear has not run
                // yet.
                MessageBox.Show("Error Loading the OS List XML: \n" + ex.Message + ex.StackTrace + ex.InnerException, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Creates one provider per validated control, each showing its icon to the right of the
        /// control with 2 pixels of padding and no blinking. ApplyChanges reads the name and OS
        /// providers back through GetError; account and password use their flags.
        /// </summary>
        protected void SetupErrorProvider()
        {
            tsnameErrorProvider = new ErrorProvider();
            tsnameErrorProvider.SetIconAlignment(textBoxName, ErrorIconAlignment.MiddleRight);
            tsnameErrorProvider.SetIconPadding(textBoxName, 2);
            tsnameErrorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;

            epPassword1 = new ErrorProvider();
            epPassword1.SetIconAlignment(textBoxPassword1, ErrorIconAlignment.MiddleRight);
            epPassword1.SetIconPadding(textBoxPassword1, 2);
            epPassword1.BlinkStyle = ErrorBlinkStyle.NeverBlink;

            epPassword2 = new ErrorProvider();
            epPassword2.SetIconAlignment(textBoxPassword2, ErrorIconAlignment.MiddleRight);
            epPassword2.SetIconPadding(textBoxPassword2, 2);
            epPassword2.BlinkStyle = ErrorBlinkStyle.NeverBlink;

            epAccountName = new ErrorProvider();
            epAccountName.SetIconAlignment(textBoxAccount, ErrorIconAlignment.MiddleRight);
            epAccountName.SetIconPadding(textBoxAccount, 2);
            epAccountName.BlinkStyle = ErrorBlinkStyle.NeverBlink;

            epOSNames = new ErrorProvider();
            epOSNames.SetIconAlignment(comboBoxOSNames, ErrorIconAlignment.MiddleRight);
            epOSNames.SetIconPadding(comboBoxOSNames, 2);
            epOSNames.BlinkStyle = ErrorBlinkStyle.NeverBlink;

        }
        
        protected void GetProperties()
        {
            try
            {
                osName = IntegrationKitUtilities.GetPropertyManagerStringProperty(propMgr, "OSName");

                string name = IntegrationKitUtilities.GetPropertyManagerStringProperty(propMgr, "Name");
                // Culture-sensitive, case-sensitive comparison; a name equal to the WMI class name
                // counts as unset.
                if (string.IsNullOrEmpty(name) || (string.Compare(name, Torritix.LCDriverAction.Properties.Resources.LCDriverCustomActionWmiClassName) ==0))
                {
                    textBoxName.Text = Torritix.LCDriverAction.Properties.Resources.Text_LCDriverStepName;
                    // Written back at once, so the default name is stored even if the user cancels
                    // with no other edit.
                    propMgr["Name"].StringValue = Torritix.LCDriverAction.Properties.Resources.Text_LCDriverStepName;
                }
                else
                {
                    textBoxName.Text = name;
                }

                string description = IntegrationKitUtilities.GetPropertyManagerStringProperty(propMgr, "Description");
                if (string.IsNullOrEmpty(description))
                {
                    // Unlike the name, the default description reaches the property manager only
                    // through SetProperties.
                    textBoxDescription.Text = Torritix.LCDriverAction.Properties.Resources.Text_LCDriverStepDesc;
                }
                else
                {
                    textBoxDescription.Text = description;
                }

                string account = IntegrationKitUtilities.GetPropertyManagerStringProperty(propMgr, "UserAccount");
                if (!string.IsNullOrEmpty(account))
                {
                    textBoxAccount.Text = account;

                    string password = IntegrationKitUtilities.GetPropertyManagerStringProperty(propMgr, "UserPassword");
                    if (!string.IsNullOrEmpty(password))
                    {
                        // Both boxes are masked and filled with the same stored password, so
                        // ValidatePassword finds them equal.
                        textBoxPassword1.UseSystemPasswordChar = true;
                        textBoxPassword2.UseSystemPasswordChar = true;
                        textBoxPassword1.Text = password;
                        textBoxPassword2.Text = password;
                    }
                }
                else
                {
                    // Placeholder texts are shown unmasked so they are readable; the Enter
                    // handlers clear them and restore masking.
                    textBoxAccount.Text = Torritix.LCDriverAction.Properties.Resources.Text_UserAccountDefault;
                    textBoxPassword1.Text = Torritix.LCDriverAction.Properties.Resources.Text_PasswordDefault;
                    textBoxPassword1.UseSystemPasswordChar = false;
                    textBoxPassword2.Text = Torritix.LCDriverAction.Properties.Resources.Text_PasswordVerifyDefault;
                    textBoxPassword2.UseSystemPasswordChar = false;
                }
                // Sets both flags from the text just loaded; with the placeholders above both come
                // out false.
                ValidateAccountName();
                ValidatePassword();

                // Selecting the placeholder first raises SelectedIndexChanged and sets the OS
                // error, which stays until a listed OS is chosen.
                comboBoxOSNames.SelectedItem = Torritix.LCDriverAction.Properties.Resources.Text_DefaultOSName;
                if (string.IsNullOrEmpty(osName))
                {
                    MessageBox.Show(Torritix.LCDriverAction.Properties.Resources.Text_UserNotification,"Information" , MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Runs only when no OS name is stored, after the user acknowledges the
                    // notification.
                    RunFirstLoadActions();
                }
                else
                {
                    LoadPackage();
                    string DefaultOS = propMgr["OSName"].StringValue;
                    // SetProperties stores the OS name wrapped in double quotes; removing them
                    // turns "\"X\"" back into X so it can match a list item.
                    DefaultOS = DefaultOS.Replace("\"", "");
                    // If the stored OS is no longer in the list, the placeholder stays selected
                    // and ApplyChanges refuses to save.
                    if (comboBoxOSNames.Items.Contains(DefaultOS))
                    {
                        comboBoxOSNames.SelectedItem = DefaultOS;
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception occurred while trying to get properties\n" + ex.Message);
            }
        }
        
        /// <summary>
        /// Gets the package ID from PM, if not available will try the registry key
        /// </summary>
        protected void LoadPackage()
        {
            packageID = IntegrationKitUtilities.GetPropertyManagerStringProperty(propMgr, "PackageID");

            // Looks the stored ID up as a task sequence package; an empty or stale ID falls
            // through to the registry default below.
            taskSequence = IntegrationKitUtilities.GetPackageById((WqlConnectionManager)connection, packageID, IntegrationKitUtilities.PackageType.TaskSequence);
            if (taskSequence == null)
            {
                string packageName = IntegrationKitUtilities.GetSafeRegistryStringValue("HKEY_LOCAL_MACHINE", BaseRegistryKey, Torritix.LCDriverAction.Properties.Resources.Registry_DefaultPackageName);
                if (!string.IsNullOrEmpty(packageName))
                {
                    taskSequence = IntegrationKitUtilities.GetPackageByName((WqlConnectionManager)connection, packageName, IntegrationKitUtilities.PackageType.TaskSequence);
                    if (taskSequence != null)
                    {
                        // The ID of the package found by name replaces the stored one in the
                        // property manager right away.
                        packageID = IntegrationKitUtilities.GetROStringProperty(taskSequence, "PackageID");
                        propMgr["PackageID"].StringValue = packageID;
                        if (RootDialog != null && ParentNode != null)
                        {
                            // Removes this step's parent node ID from the root dialog's
                            // invalid-reference collection now that the reference resolves.
                            RootDialog.AllInvalidReferenceNodes.Remove(ParentNode.NodeId);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Gets the package ID from the registry key, and modifies the package ID (references) if successful
        /// </summary>
        protected void RunFirstLoadActions()
        {
            try
            {
                taskSequencePackage = null;
                // Gets the task sequence open in the editor and its package through the out
                // parameter; with no package there is nothing to change.
                taskSequence = IntegrationKitUtilities.GetTaskSequenceOpenInEditor((WqlConnectionManager)connection, RootDialog, ParentNode, out taskSequencePackage);
                if (taskSequencePackage == null)
                {
                    return;
                }

                LoadConfigXml(BaseRegistryKey64);

                string packageName = IntegrationKitUtilities.GetSafeRegistryStringValue("HKEY_LOCAL_MACHINE", BaseRegistryKey, Torritix.LCDriverAction.Properties.Resources.Registry_DefaultPackageName);
                if (!string.IsNullOrEmpty(packageName))
                {
                    // The registry name goes through GetModifiedPackageName before the lookup; if
                    // no package matches, packageID keeps its earlier value.
                    packageName = IntegrationKitUtilities.GetModifiedPackageName(connection, packageName);
                    IResultObject defaultPackage = IntegrationKitUtilities.GetPackageByName((WqlConnectionManager)connection, packageName, IntegrationKitUtilities.PackageType.TaskSequence);
                    if (defaultPackage != null)
                    {
                        packageID = IntegrationKitUtilities.GetROStringProperty(defaultPackage, "PackageID");
                    }
                }

                string currentPackageName = IntegrationKitUtilities.GetROStringProperty(taskSequencePackage, "Name");

                XmlDocument xmlSelectedTS = new XmlDocument();
                xmlSelectedTS.XmlResolver = null;
                string tsXMLString = IntegrationKitUtilities.GetROStringProperty(taskSequencePackage, "Sequence");
                // An empty sequence stops the method before any driver step is changed.
                if (string.IsNullOrEmpty(tsXMLString))
                {
                    MessageBox.Show("Current task sequence is empty. Cannot merge");
                    return;
                }
                // Throws on malformed sequence XML, which lands in the catch below and shows its
                // message.
                xmlSelectedTS.LoadXml(tsXMLString);
                
                // Get all task steps of type: Apply Drivers from CMP on media
                IResultObject applyOSDriversTasks = IntegrationKitUtilities.GetTaskStep(connection, taskSequence, "SMS_TaskSequence_ApplyDriverPackageAction", "Action");

                // Update all task steps of type: Apply Drivers from CMP on media
                if (applyOSDriversTasks != null)
                {
                    // Each apply-driver-package step gets a condition that the driver variable
                    // equals "1".
                    foreach (IResultObject applyDrivers in applyOSDriversTasks)
                    {
                        if (applyDrivers != null)
                        {
                            IResultObject newConditon = RebootUtils.AddVariableCondition(connection, applyDrivers, Torritix.LCDriverAction.Properties.Resources.Variable_DriversAppliedFromLC, "1",operatorEquals);
                            if (newConditon == null)
                            {
                                MessageBox.Show("An error occurred while modifying the task sequence\n");
                                // Stops at the first failure; steps handled before it keep their
                                // new condition.
                                return;
                            }
                        }
                    }
                }

                // Load XML File if it hasn't been already loaded 
                if (configXml == null || configXml.OuterXml == null)
                {
                    LoadConfigXml(BaseRegistryKey64);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while reading the task sequence:\n" + ex.Message);
            }
        }

        /// <summary>
        /// Every failure path returns silently, and the outer catch swallows all exceptions, so
        /// first-load actions continue without the configuration file.
        /// </summary>
        private void LoadConfigXml(string baseRegistryKey)
        {
            try
            {
                // Both values are read under BaseRegistryKey64.
                string xmlConfigFile = IntegrationKitUtilities.GetSafeRegistryStringValue("HKEY_LOCAL_MACHINE", BaseRegistryKey64, Torritix.LCDriverAction.Properties.Resources.Registry_XMLConfigurationFile);
                // This local shadows the installDir field, so the separator added below does not
                // change the field.
                string installDir = IntegrationKitUtilities.GetSafeRegistryStringValue("HKEY_LOCAL_MACHINE", BaseRegistryKey64, Torritix.LCDriverAction.Properties.Resources.Registry_InstallationDirectory);

                if (string.IsNullOrEmpty(installDir))
                {
                    return;
                }

                if (string.IsNullOrEmpty(xmlConfigFile))
                {
                    return;
                }

                if (!Directory.Exists(installDir))
                {
                    return;
                }

                if (!File.Exists(xmlConfigFile))
                {
                    // A value with no backslash is treated as a bare file name inside the install
                    // directory; for example "C:\Kit" and "Config.xml" give "C:\Kit\Config.xml".
                    if (!xmlConfigFile.Contains(@"\")) // Only filename specified?
                    {
                        if (!installDir.EndsWith(@"\"))
                        {
                            installDir = installDir + @"\";
                        }
                        xmlConfigFile = installDir + xmlConfigFile;
                    }
                    if (!File.Exists(xmlConfigFile))
                    {
                        return; // Give up
                    }
                }

                try
                {
                    configXml.XmlResolver = null;
                    // A failed load leaves configXml as it was before the call.
                    configXml.Load(xmlConfigFile);
                }
                catch
                {
                    return;
                }
            }
            catch
            {
            }
        }
        #endregion
        
        #region Control Events

        private void linkUserAccountHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MessageBox.Show(Torritix.LCDriverAction.Properties.Resources.Text_UserAccountRequirementText,"Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Leaving the box rechecks the account; an invalid value shows its error and does not mark
        /// the page dirty.
        /// </summary>
        private void textBoxAccount_Leave(object sender, EventArgs e)
        {
            ValidateAccountName();
            if (isValidAccount)
            {
                SetMyDirtyFlag(true);
            }
        }

        private void textBoxAccount_TextChanged(object sender, EventArgs e)
        {
            ValidateAccountName();
            if (isValidAccount)
            {
                SetMyDirtyFlag(true);
            }
        }

        private void textBoxAccount_Enter(object sender, EventArgs e)
        {
            // Case-insensitive match on the placeholder; clearing it raises TextChanged, which
            // revalidates the now empty box.
            if (string.Compare(textBoxAccount.Text, Torritix.LCDriverAction.Properties.Resources.Text_UserAccountDefault, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                textBoxAccount.Text = string.Empty;
                SetMyDirtyFlag(true);
            }
        }
        
        private void textBoxPassword1_TextChanged(object sender, EventArgs e)
        {
            // Re-enables the verify box, which textBoxPassword2_Leave may have disabled, so a
            // changed password can be retyped.
            textBoxPassword2.Visible = true;
            textBoxPassword2.Enabled = true;

            ValidatePassword();
            if (isValidPassword)
            {
                SetMyDirtyFlag(true);
            }
        }

        private void textBoxPassword1_Enter(object sender, EventArgs e)
        {
            textBoxPassword1.UseSystemPasswordChar = true;
            // Exact, case-sensitive match on the placeholder; typed text equal to something else
            // is kept.
            if (textBoxPassword1.Text == Torritix.LCDriverAction.Properties.Resources.Text_PasswordDefault)
            {
                textBoxPassword1.Text = string.Empty;
            }

            // If the user clicks on the first textbox and the second one has '(verify password)', then clear
            // the second textbox since they need to retype the real password again
            if (textBoxPassword2.Text == Torritix.LCDriverAction.Properties.Resources.Text_PasswordVerifyDefault)
            {
                textBoxPassword2.Text = "";
                textBoxPassword2.UseSystemPasswordChar = true;
            }
        }

        private void textBoxPassword1_Leave(object sender, EventArgs e)
        {
            // If the user clicks off the first textbox and the second one has '(verify password)', then clear
            // the second textbox since they need to retype the real password again
            if (textBoxPassword2.Text == Torritix.LCDriverAction.Properties.Resources.Text_PasswordVerifyDefault)
            {
                textBoxPassword2.Text = "";
                textBoxPassword2.UseSystemPasswordChar = true;
            }
        }

        private void textBoxPassword2_Enter(object sender, EventArgs e)
        {
            // If the user clicks on the second textbox and it has '(verify password)', then clear
            // the textbox since they need to type the real password in
            if (textBoxPassword2.Text == Torritix.LCDriverAction.Properties.Resources.Text_PasswordVerifyDefault)
            {
                textBoxPassword2.Text = "";
                textBoxPassword2.UseSystemPasswordChar = true;
            }
        }

        private void textBoxPassword2_TextChanged(object sender, EventArgs e)
        {
            ValidatePassword();
            if (isValidPassword)
            {
                SetMyDirtyFlag(true);
            }
        }

        private void textBoxPassword2_Leave(object sender, EventArgs e)
        {
            // Whitespace-only input counts as empty and brings back the unmasked placeholder.
            if (textBoxPassword2.Text.Trim().Length == 0)
            {
                textBoxPassword2.Text = Torritix.LCDriverAction.Properties.Resources.Text_PasswordVerifyDefault;
                textBoxPassword2.UseSystemPasswordChar = false;
            }
            ValidatePassword();

            // Disabling depends on the account flag; typing in the first password box enables the
            // verify box again.
            if (isValidAccount)
            {
                textBoxPassword2.Enabled = false;
                SetMyDirtyFlag(true);
            }
        }

        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            // Whitespace-only names count as empty; an empty error string clears the icon, which
            // is what ApplyChanges checks for.
            if (!string.IsNullOrEmpty(textBoxName.Text.Trim()))
            {
                tsnameErrorProvider.SetError(textBoxName, "");
                SetMyDirtyFlag(true);
            }
            else
            {
                tsnameErrorProvider.SetError(textBoxName, "Task Name must not be null");
            }
        }
        
        private void textBoxDescription_TextChanged(object sender, EventArgs e)
        {
            SetMyDirtyFlag(true);
        }

        private void comboBoxOSNames_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Case-insensitive match against the placeholder item that PopulateOSList adds first.
            if (string.Compare(comboBoxOSNames.SelectedItem.ToString(), Torritix.LCDriverAction.Properties.Resources.Text_DefaultOSName, true) ==0)
            {
                epOSNames.SetError(comboBoxOSNames, "Please Select an OS");
            }
            else
            {
                epOSNames.SetError(comboBoxOSNames, "");
                SetMyDirtyFlag(true);
            }
        }
        #endregion

        #region Form Events
        protected void SetProperties()
        {
            try
            {
                // Quotes are added here and stripped again by GetProperties; for example X is
                // stored as "\"X\"".
                propMgr["OSName"].StringValue = "\"" + comboBoxOSNames.SelectedItem.ToString() + "\"";
                propMgr["PackageID"].StringValue = packageID;
                propMgr["Name"].StringValue = textBoxName.Text;
                propMgr["Description"].StringValue = textBoxDescription.Text;
                // Fixed value, written on every save whatever was stored before.
                propMgr["Timeout"].IntegerValue = 3000;
               
                // Only an empty account clears both credentials; otherwise the first box is saved,
                // which matches the second whenever isValidPassword is true.
                if (string.IsNullOrEmpty(textBoxAccount.Text))
                {
                    propMgr["UserPassword"].StringValue = string.Empty;
                    propMgr["UserAccount"].StringValue = string.Empty;
                    
                }
                else
                {
                    propMgr["UserPassword"].StringValue = textBoxPassword1.Text;
                    propMgr["UserAccount"].StringValue = textBoxAccount.Text;
                }
            }
            catch (Exception ex)
            {
                // The exception is only shown, so ApplyChanges still goes on to base.ApplyChanges
                // after a failed write.
                MessageBox.Show("Exception occurred while trying to set properties\n" + ex.Message);
            }
        }

        protected override bool ApplyChanges(out Control errorControl, out bool showError)
        {
            // Name and OS validity are read from their providers' error text, account and password
            // validity from the flags.
            if ((tsnameErrorProvider.GetError(textBoxName) == "") && (isValidAccount == true) && (isValidPassword == true) && (epOSNames.GetError(comboBoxOSNames) == ""))
            {
                SetProperties();
                return base.ApplyChanges(out errorControl, out showError);
            }
            else
            {
                MessageBox.Show(Torritix.LCDriverAction.Properties.Resources.CRA_Error_ApplyNotValid, Torritix.LCDriverAction.Properties.Resources.Text_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // On a failed check no control is returned for focus and the base class is told
                // not to show its own error; returning false keeps the changes from being applied.
                errorControl = null;
                showError = false;
                return false;
            }
        }
        #endregion

        #region Helper Functions

        /// <summary>
        /// Sets the dirty flag which is required for enabling the OK button. If the standard SetDirty method is present,
        /// then the value is set through a reflection call, otherwise it calls the custom SetDirtyFlag method which only
        /// enables the OK button.
        /// </summary>
        /// <param name="myFlag"></param>
        protected void SetMyDirtyFlag(bool myFlag)
        {
            try
            {
                // Blocks dirty marking during the constructor, when filling controls raises change
                // events.
                if (!isFormInitialized) 
                { 
                    return; 
                }

                // If SetDirty is present use reflection to call it
                Type myType = Type.GetType(typeof(SmsOsdEditorPageControl).AssemblyQualifiedName);
                // Searches public and non-public instance methods of the base page type; if the
                // call throws, the catch below leaves the dirty state as it was.
                MethodInfo setDirty = myType.GetMethod("SetDirty", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (setDirty != null)
                {
                    setDirty.Invoke(this, new object[] { myFlag });
                }
                else // Else call the default method
                {
                    this.SetDirtyFlag(myFlag);
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Validates the user account specified in the textbox
        /// </summary>
        private void ValidateAccountName()
        {
            try
            {
                // A disabled box counts as valid and has its error cleared.
                if (textBoxAccount.Enabled)
                {
                    // The placeholder, in any letter case, counts as no account at all.
                    if (string.Compare(textBoxAccount.Text, Torritix.LCDriverAction.Properties.Resources.Text_UserAccountDefault, StringComparison.CurrentCultureIgnoreCase) != 0)
                    {
                        // Any other text is accepted only if IsValidDomainUserName accepts it.
                        if (IntegrationKitUtilities.IsValidDomainUserName(textBoxAccount.Text))
                        {
                            isValidAccount = true;
                            epAccountName.SetError(textBoxAccount, "");
                        }
                        else
                        {
                            isValidAccount = false;
                            epAccountName.SetError(textBoxAccount, "Please specify a user account in the form of 'Domain\\Username'.");
                        }
                    }
                    else
                    {
                        isValidAccount = false;
                        epAccountName.SetError(textBoxAccount, "Please specify a user account.");
                    }
                }
                else
                {
                    isValidAccount = true;
                    epAccountName.SetError(textBoxAccount, "");
                }
            }
            catch
            {
                // Any exception marks the account invalid, so ApplyChanges refuses to save.
                isValidAccount = false;
                epAccountName.SetError(textBoxAccount, "Exception occurred when trying to validate.");
            }
        }

        /// <summary>
        /// Validate the password for the network access account
        /// </summary>
        private void ValidatePassword()
        {
            try
            {
                // A disabled first box counts as valid and clears both errors.
                if (textBoxPassword1.Enabled)
                {
                    // The unchanged placeholder fails and puts the same error on both boxes.
                    if (textBoxPassword1.Text == Torritix.LCDriverAction.Properties.Resources.Text_PasswordDefault)
                    {
                        isValidPassword = false;
                        epPassword1.SetError(textBoxPassword1, "Password must be entered");
                        epPassword2.SetError(textBoxPassword2, "Password must be entered");
                    }
                    else
                    {
                        // This error can be overwritten below: when the first box is not blank,
                        // the comparison sets the verify box's error again.
                        if (textBoxPassword2.Text == Torritix.LCDriverAction.Properties.Resources.Text_PasswordVerifyDefault)
                        {
                            isValidPassword = false;
                            epPassword2.SetError(textBoxPassword2, "Passwords must match");
                        }
                        // Whitespace-only counts as blank; in this case the verify box's error is
                        // left as the steps above set it.
                        if (textBoxPassword1.Text.Trim().Length == 0)
                        {
                            isValidPassword = false;
                            epPassword1.SetError(textBoxPassword1, "Invalid password - cannot be blank");
                        }
                        else
                        {
                            epPassword1.SetError(textBoxPassword1, "");
                            // Culture-sensitive, case-sensitive comparison of the untrimmed texts;
                            // for example "abc" and "abc " differ, so the passwords are invalid.
                            if (string.Compare(textBoxPassword2.Text, textBoxPassword1.Text, StringComparison.CurrentCulture) == 0)
                            {
                                isValidPassword = true;
                                epPassword2.SetError(textBoxPassword2, "");
                            }
                            else
                            {
                                isValidPassword = false;
                                epPassword2.SetError(textBoxPassword2, "Passwords must match");
                            }
                        } 
                    }
                }
                else
                {
                    epPassword1.SetError(textBoxPassword1, "");
                    epPassword2.SetError(textBoxPassword2, "");
                    isValidPassword = true;
                }
            }
            catch
            {
                // Any exception marks the password invalid and leaves the error icons as they
                // were.
                isValidPassword = false;
            }
        }
        #endregion
    }
}
