/*
 * Drives the driver step's pages end to end through Program.Open and the site file, then reads
 * back what the step and its pages hold. Each test instance gets its own temporary copy of
 * Site.xml and a registry entry naming the OS list, so anything Apply saves lands only in that
 * copy. Messages captures each message box that opening or applying shows, reading its text and
 * closing it so the call can return. The assertions check the in-memory sequence through Step, the
 * saved file through StoredStep, and the controls by name through Find.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Microsoft.ConfigurationManagement.AdminConsole.TaskSequenceEditor;
using Microsoft.ConfigurationManagement.ManagementProvider;
using Microsoft.Win32;
using Torritix.LCDriverAction;
using Xunit;

/// <summary>
/// Each test opens a copy of the example's site in the editor, as the example does, with the shipped OS list.
/// </summary>
public class LCDriverCustomActionTests : IDisposable
{
    /// <summary>
    /// The test output folder holds Site.xml and the shipped OS list, and SetOSList also writes it
    /// to the registry as the installation directory.
    /// </summary>
    private static readonly string InstallDir = AppDomain.CurrentDomain.BaseDirectory;
    /// <summary>
    /// GetTempFileName creates an empty file with a unique name, which the constructor then
    /// overwrites with Site.xml.
    /// </summary>
    private readonly string site = Path.GetTempFileName();

    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts from an unmodified site copy
    /// and the shipped OS list, even after OSListErrorsAreShown has pointed the registry at another
    /// file.
    /// </summary>
    public LCDriverCustomActionTests()
    {
        File.Copy(Path.Combine(InstallDir, "Site.xml"), site, true);
        SetOSList("LCDriverOSList.xml");
    }

    /// <summary>
    /// Runs after each test and removes only the site copy; the registry values stay until the next
    /// constructor resets them.
    /// </summary>
    public void Dispose()
    {
        File.Delete(site);
    }

    [Fact]
    public void NewStepTakesTheDefaultsAndConditionsTheApplyDriverPackageSteps()
    {
        // TTX00002 holds no LCDriverCustomAction, so Program.Open appends a new one and the pages
        // fill it with their defaults.
        TaskSequenceEditorDialog editor = Open("TTX00002", out List<string> messages);

        Assert.Equal(new[] { "Any other TorritixLCDriver Install Status is considered a success in the Task Sequence." }, messages);
        Assert.Equal(new[] { "window", "Windows 10", "Windows 11", "Windows Server 2022" }, Find<ComboBox>(editor, "comboBoxOSNames").Items.Cast<string>());
        Assert.Equal("Apply Torritix Drivers", Step(editor).GetAttribute("Name"));
        Assert.StartsWith("If Torritix systems are detected", Find<TextBox>(editor, "textBoxDescription").Text);
        Assert.Equal("Enter an account to use for {0}.", Find<TextBox>(editor, "textBoxAccount").Text);
        Assert.Equal("Enter a secure password to be used for {0}.", Find<TextBox>(editor, "textBoxPassword1").Text);
        Assert.Equal("Verify secure password by entering same password again for {0}.", Find<TextBox>(editor, "textBoxPassword2").Text);
        // Only the editor's in-memory copy is checked here; nothing has been applied, so the site
        // file is still unchanged.
        XmlElement sequence = ((ResultObject)editor.TaskSequence).Element;
        Assert.Equal(2, sequence.SelectNodes(".//SMS_TaskSequence_ApplyDriverPackageAction").Count);
        Assert.Equal(2, sequence.SelectNodes(".//SMS_TaskSequence_ApplyDriverPackageAction/Condition/SMS_TaskSequence_VariableConditionExpression[@Variable='LCAppliedPackages' and @Operator='equals' and @Value='1']").Count);
    }

    [Fact]
    public void HelpLinkShowsTheRequirement()
    {
        LinkLabel link = Find<LinkLabel>(Open("TTX00002", out _), "linkUserAccountHelp");

        // OnLinkClicked is protected, so reflection calls it with the label's first link to raise
        // LinkClicked the way a mouse click would.
        List<string> messages = Messages(() => typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) }));

        Assert.Equal(new[] { "{0} can include lower case letters, uppercase letters, numbers and the allowable special characters [!, @, #, $, %, ^, *]. This is a mandatory field and may not be left blank." }, messages);
    }

    /// <summary>
    /// Each row changes one input of the valid set used in OkWithValidFieldsStoresTheStep: an
    /// account with no backslash, password boxes left untouched, blank passwords, unequal
    /// passwords, an empty name, and no OS chosen.
    /// </summary>
    [Theory]
    [InlineData("admin", "secret", "secret", null, "Windows 10")]
    [InlineData(@"CORP\admin", null, null, null, "Windows 10")]
    [InlineData(@"CORP\admin", " ", " ", null, "Windows 10")]
    [InlineData(@"CORP\admin", "secret", "other", null, "Windows 10")]
    [InlineData(@"CORP\admin", "secret", "secret", "", "Windows 10")]
    [InlineData(@"CORP\admin", "secret", "secret", null, null)]
    public void OkWithAFailingCheckShowsTheErrorAndStoresNothing(string account, string password, string verify, string name, string os)
    {
        TaskSequenceEditorDialog editor = Open("TTX00002", out _);
        Fill(editor, account, password, verify, name, os);
        // The variable starts as true so that Assert.False passes only if Apply actually returned
        // false.
        bool applied = true;

        List<string> messages = Messages(() => applied = editor.Apply());

        Assert.False(applied);
        Assert.Equal(new[] { "  Password does not match Password Verification. Please make sure to re-enter the password in the 'Password Verification' Field" }, messages);
        // StoredStep reloads the file from disk, so null shows that Apply returned before
        // connection.Save wrote anything.
        Assert.Null(StoredStep("TTX00002"));
    }

    [Fact]
    public void OkWithValidFieldsStoresTheStep()
    {
        TaskSequenceEditorDialog editor = Open("TTX00002", out _);
        Fill(editor, @"CORP\admin", "secret", "secret", null, "Windows 10");

        // Apply writes the editor's sequence into the package and saves the site copy, which
        // StoredStep then reloads from disk.
        Assert.True(editor.Apply());

        XmlElement step = StoredStep("TTX00002");
        // The OS name is stored inside double quotes: choosing Windows 10 gives the attribute
        // value "Windows 10" with the quotes included.
        Assert.Equal("\"Windows 10\"", step.GetAttribute("OSName"));
        Assert.Equal("TTX00001", step.GetAttribute("PackageID"));
        Assert.Equal("Apply Torritix Drivers", step.GetAttribute("Name"));
        Assert.StartsWith("If Torritix systems are detected", step.GetAttribute("Description"));
        Assert.Equal("3000", step.GetAttribute("Timeout"));
        Assert.Equal(@"CORP\admin", step.GetAttribute("UserAccount"));
        Assert.Equal("secret", step.GetAttribute("UserPassword"));
    }

    [Fact]
    public void ExistingStepShowsItsValuesAndTakesTheDefaultPackageForAnUnknownPackageID()
    {
        // TTX00003 already holds a step, so the pages load its stored attributes instead of
        // defaults, and no message box is expected.
        TaskSequenceEditorDialog editor = Open("TTX00003", out List<string> messages);

        Assert.Empty(messages);
        Assert.Equal("Apply Torritix Drivers (Windows 11)", Find<TextBox>(editor, "textBoxName").Text);
        Assert.Equal("Stored step", Find<TextBox>(editor, "textBoxDescription").Text);
        Assert.Equal(@"CORP\deploy", Find<TextBox>(editor, "textBoxAccount").Text);
        Assert.Equal("Deploy1!", Find<TextBox>(editor, "textBoxPassword1").Text);
        Assert.Equal("Deploy1!", Find<TextBox>(editor, "textBoxPassword2").Text);
        Assert.Equal("Windows 11", Find<ComboBox>(editor, "comboBoxOSNames").SelectedItem);
        Assert.Equal("TTX00001", Step(editor).GetAttribute("PackageID"));
        Assert.Empty(editor.AllInvalidReferenceNodes);
    }

    [Fact]
    public void OptionsIsTheStepsSecondTab()
    {
        // Takes the editor's only TabControl; tab 0 is the Properties page, which Program.Open
        // adds before the options page.
        TabPage tab = Open("TTX00002", out _).Controls.OfType<TabControl>().Single().TabPages[1];

        Assert.Equal("Options", tab.Text);
        Assert.IsType<TorritixLCCustomActionOptions>(tab.Controls[0]);
    }

    [Theory]
    [InlineData(null, "Unable to get the Operating Systems List")]
    [InlineData("<DriverPackList />", "There are no Operating Systems available in the configuration XML file")]
    public void OSListErrorsAreShown(string osList, string message)
    {
        // GetTempFileName creates the file, so it is deleted at once. The null row then names a
        // path with no file behind it, and the other row rewrites the file with a list that has no
        // OS entries.
        string file = Path.GetTempFileName();
        File.Delete(file);
        if (osList != null)
        {
            File.WriteAllText(file, osList);
        }
        SetOSList(file);

        Open("TTX00002", out List<string> messages);

        Assert.Contains(message, messages);
        File.Delete(file);
    }

    [Fact]
    public void EmptyTaskSequenceIsNotMerged()
    {
        Open("TTX00001", out List<string> messages);

        Assert.Contains("Current task sequence is empty. Cannot merge", messages);
    }

    /// <summary>
    /// Writes under HKEY_LOCAL_MACHINE, so the test process needs write access there. The OS list
    /// is either the bare file name passed by the constructor or a full temporary path, and the
    /// other two values are reset each time.
    /// </summary>
    private static void SetOSList(string osList)
    {
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Torritix\LCDriverAction"))
        {
            key.SetValue("LC OS List XML", osList);
            key.SetValue("InstallationDirectory", InstallDir);
            key.SetValue("Install Drivers Application", "Torritix Driver Installation");
        }
    }

    /// <summary>
    /// Captures every message box shown while Program.Open builds the editor and its pages. The
    /// editor is never shown or run, so the tests read and set its controls directly.
    /// </summary>
    private TaskSequenceEditorDialog Open(string packageId, out List<string> messages)
    {
        TaskSequenceEditorDialog editor = null;
        messages = Messages(() => editor = Program.Open(site, packageId));
        return editor;
    }

    /// <summary>
    /// Runs the action, reading and closing each message box that it shows.
    /// </summary>
    private static List<string> Messages(Action action)
    {
        List<string> messages = new List<string>();
        // Reaches the private MessageBoxForm type nested in this WinForms implementation's
        // MessageBox, and its msgbox_text field. If either is absent, GetNestedType or GetField
        // returns null and this line throws.
        FieldInfo text = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic).GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
        // A WinForms timer ticks through the thread's message loop, and a modal box keeps that
        // loop running. So every 50 ms the tick finds the open boxes, records their text in order
        // and closes them, which lets the action continue.
        using (Timer timer = new Timer { Interval = 50 })
        {
            timer.Tick += (sender, e) =>
            {
                // ToList copies OpenForms first, because closing a box changes that collection
                // during enumeration.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(form => form.GetType().DeclaringType == typeof(MessageBox)).ToList())
                {
                    messages.Add((string)text.GetValue(box));
                    box.Close();
                }
            };
            timer.Start();
            // The timer is disposed when the using block ends, so no tick fires after the action
            // returns.
            action();
        }
        return messages;
    }

    private static void Fill(Control editor, string account, string password, string verify, string name, string os)
    {
        Find<TextBox>(editor, "textBoxAccount").Text = account;
        // A null password leaves both boxes at the page's texts. For a new step these are
        // different prompts, "Enter a secure password…" and "Verify secure password…", so the two
        // boxes do not match.
        if (password != null)
        {
            Find<TextBox>(editor, "textBoxPassword1").Text = password;
            Find<TextBox>(editor, "textBoxPassword2").Text = verify;
        }
        // A null name or OS leaves whatever the page put in that control when it opened.
        if (name != null)
        {
            Find<TextBox>(editor, "textBoxName").Text = name;
        }
        if (os != null)
        {
            Find<ComboBox>(editor, "comboBoxOSNames").SelectedItem = os;
        }
    }

    /// <summary>
    /// Searches the whole control tree by Name. Single throws when a name matches no control or
    /// more than one, so a renamed control fails the test at once.
    /// </summary>
    private static T Find<T>(Control editor, string name) where T : Control
    {
        return (T)editor.Controls.Find(name, true).Single();
    }

    /// <summary>
    /// Reads the editor's in-memory copy of the sequence, which has not necessarily been written to
    /// the site yet.
    /// </summary>
    private static XmlElement Step(TaskSequenceEditorDialog editor)
    {
        return (XmlElement)((ResultObject)editor.TaskSequence).Element.SelectSingleNode(".//LCDriverCustomAction");
    }

    /// <summary>
    /// Loads the site copy fresh from disk, so it sees only what connection.Save wrote. The result
    /// is null when that package has no stored step.
    /// </summary>
    private XmlElement StoredStep(string packageId)
    {
        XmlDocument stored = new XmlDocument();
        stored.Load(site);
        return (XmlElement)stored.SelectSingleNode("//SMS_TaskSequencePackage[@PackageID='" + packageId + "']//LCDriverCustomAction");
    }
}
