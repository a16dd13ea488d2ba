// Stand-in for the Configuration Manager console, the host program that loads the plug-in: the page data that it
// hands a page, the base classes of the step's pages, the task sequence editor (a window with the step's pages as
// tabs, and OK, Cancel and Apply) and the step's node in it.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Microsoft.ConfigurationManagement.AdminConsole.TaskSequenceEditor;
using Microsoft.ConfigurationManagement.ManagementProvider;
using Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine;

namespace Microsoft.ConfigurationManagement.AdminConsole
{
    public class SmsPageData
    {
        public SmsPageData(ConnectionManagerBase connectionManager, IResultObject propertyManager, TaskSequenceEditorDialog rootDialog, TaskSequenceEditorNode parentNode)
        {
            ConnectionManager = connectionManager;
            PropertyManager = propertyManager;
            RootDialog = rootDialog;
            ParentNode = parentNode;
        }

        public ConnectionManagerBase ConnectionManager { get; }
        public IResultObject PropertyManager { get; }
        public TaskSequenceEditorDialog RootDialog { get; }
        public TaskSequenceEditorNode ParentNode { get; }
    }
}

namespace Microsoft.ConfigurationManagement.AdminConsole.TaskSequenceEditor
{
    public class SmsOsdEditorPageControl : UserControl
    {
        public SmsOsdEditorPageControl()
        {
        }

        public SmsOsdEditorPageControl(SmsPageData pageData)
        {
            PropertyManager = pageData.PropertyManager;
            RootDialog = pageData.RootDialog;
            ParentNode = pageData.ParentNode;
        }

        protected IResultObject PropertyManager { get; }
        protected TaskSequenceEditorDialog RootDialog { get; }
        protected TaskSequenceEditorNode ParentNode { get; }

        protected virtual bool ApplyChanges(out Control errorControl, out bool showError)
        {
            errorControl = null;
            showError = false;
            SetDirtyFlag(false);
            return true;
        }

        protected void SetDirtyFlag(bool dirty)
        {
            RootDialog.ApplyButton.Enabled = dirty;
        }

        internal bool Apply()
        {
            return ApplyChanges(out _, out _);
        }
    }

    public class TaskSequenceOptionControl : UserControl
    {
        public TaskSequenceOptionControl()
        {
        }

        public TaskSequenceOptionControl(SmsPageData pageData)
        {
        }

        public string Title { get; set; }
    }

    public class TaskSequenceEditorNode
    {
        public Guid NodeId { get; } = Guid.NewGuid();
    }

    /// <summary>
    /// The editor works on a copy of the package's sequence; OK and Apply write it back to the site.
    /// </summary>
    public class TaskSequenceEditorDialog : Form
    {
        private readonly WqlConnectionManager connection;
        private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        internal readonly Button ApplyButton = new Button { Text = "Apply", Enabled = false };

        public TaskSequenceEditorDialog(WqlConnectionManager connection, IResultObject taskSequencePackage)
        {
            this.connection = connection;
            TaskSequencePackage = taskSequencePackage;
            XmlElement package = ((ResultObject)taskSequencePackage).Element;
            TaskSequence = new ResultObject((XmlElement)(package["Sequence"] ?? package.OwnerDocument.CreateElement("Sequence")).CloneNode(true));

            Button ok = new Button { Text = "OK" };
            Button cancel = new Button { Text = "Cancel" };
            ok.Click += (sender, e) => { if (Apply()) Close(); };
            cancel.Click += (sender, e) => Close();
            ApplyButton.Click += (sender, e) => Apply();
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { ApplyButton, cancel, ok });
            Controls.Add(tabs);
            Controls.Add(buttons);
            Text = "Task Sequence Editor - " + package.GetAttribute("Name");
            ClientSize = new System.Drawing.Size(450, 520);
        }

        public List<Guid> AllInvalidReferenceNodes { get; } = new List<Guid>();
        public IResultObject TaskSequencePackage { get; }
        public IResultObject TaskSequence { get; }

        public void AddPage(Control page, string title)
        {
            TabPage tab = new TabPage(title);
            tab.Controls.Add(page);
            tabs.TabPages.Add(tab);
        }

        /// <summary>
        /// Applies every page; when all succeed, writes the sequence back to the package on the site.
        /// </summary>
        public bool Apply()
        {
            foreach (TabPage tab in tabs.TabPages)
            {
                if (tab.Controls[0] is SmsOsdEditorPageControl page && !page.Apply())
                {
                    return false;
                }
            }
            XmlElement package = ((ResultObject)TaskSequencePackage).Element;
            if (package["Sequence"] != null)
            {
                package.RemoveChild(package["Sequence"]);
            }
            package.AppendChild(((ResultObject)TaskSequence).Element.CloneNode(true));
            connection.Save();
            return true;
        }
    }
}
