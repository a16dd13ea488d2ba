// The start: does the console's part. Opens the task sequence editor on the "Apply Torritix Drivers" step of a
// task sequence package of the site, the step that the sequence holds or else a new one.
// Usage: Example.exe SITE_FILE PACKAGE_ID
using System;
using System.Windows.Forms;
using System.Xml;
using Microsoft.ConfigurationManagement.AdminConsole;
using Microsoft.ConfigurationManagement.AdminConsole.TaskSequenceEditor;
using Microsoft.ConfigurationManagement.ManagementProvider;
using Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine;
using Torritix.LCDriverAction;

public static class Program
{
    [STAThread]
    public static void Main(string[] args)
    {
        Application.Run(Open(args[0], args[1]));
    }

    public static TaskSequenceEditorDialog Open(string siteFile, string packageId)
    {
        WqlConnectionManager connection = new WqlConnectionManager();
        connection.Connect(siteFile);
        TaskSequenceEditorDialog editor = new TaskSequenceEditorDialog(connection, connection.GetInstance("SMS_TaskSequencePackage", "PackageID", packageId));

        XmlElement sequence = ((ResultObject)editor.TaskSequence).Element;
        XmlElement step = (XmlElement)sequence.SelectSingleNode(".//LCDriverCustomAction")
            ?? (XmlElement)sequence.AppendChild(sequence.OwnerDocument.CreateElement("LCDriverCustomAction"));
        TaskSequenceEditorNode node = new TaskSequenceEditorNode();
        if (step.HasAttribute("PackageID") && connection.GetInstance("SMS_TaskSequencePackage", "PackageID", step.GetAttribute("PackageID")) == null)
        {
            editor.AllInvalidReferenceNodes.Add(node.NodeId);
        }

        SmsPageData pageData = new SmsPageData(connection, new ResultObject(step), editor, node);
        editor.AddPage(new LCDriverCustomAction(pageData), "Properties");
        TorritixLCCustomActionOptions options = new TorritixLCCustomActionOptions(pageData);
        editor.AddPage(options, options.Title);
        return editor;
    }
}
