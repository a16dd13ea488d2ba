// Replacement for Microsoft's integration kit library for Configuration Manager (IntegrationKitUtilities,
// CustomRebootUtils): the members that the plug-in calls, working on the SMS Provider stand-in.
using System;
using System.Linq;
using System.Xml;
using Microsoft.ConfigurationManagement.AdminConsole.TaskSequenceEditor;
using Microsoft.ConfigurationManagement.ManagementProvider;
using Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine;
using Microsoft.Win32;

namespace Microsoft.ConfigurationManagement.IntegrationDevelopmentKit
{
    public static class IntegrationKitUtilities
    {
        public enum PackageType
        {
            TaskSequence
        }

        public static string GetSafeRegistryStringValue(string hive, string key, string valueName)
        {
            return Registry.GetValue(hive + "\\" + key, valueName, null) as string;
        }

        public static XmlNodeList GetXmlNodeList(XmlDocument document, string xpath)
        {
            XmlNodeList nodes = document.SelectNodes(xpath);
            return nodes.Count > 0 ? nodes : null;
        }

        public static string GetPropertyManagerStringProperty(IResultObject propertyManager, string propertyName)
        {
            return propertyManager[propertyName].StringValue;
        }

        public static string GetROStringProperty(IResultObject resultObject, string propertyName)
        {
            return resultObject[propertyName].StringValue;
        }

        public static IResultObject GetPackageById(WqlConnectionManager connection, string packageId, PackageType packageType)
        {
            return connection.GetInstance("SMS_" + packageType + "Package", "PackageID", packageId);
        }

        public static IResultObject GetPackageByName(WqlConnectionManager connection, string packageName, PackageType packageType)
        {
            return connection.GetInstance("SMS_" + packageType + "Package", "Name", packageName);
        }

        public static string GetModifiedPackageName(ConnectionManagerBase connection, string packageName)
        {
            string siteName = ((WqlConnectionManager)connection).GetInstances("SMS_" + PackageType.TaskSequence + "Package")
                .Select(p => p.GetAttribute("Name"))
                .FirstOrDefault(name => string.Equals(name, packageName, StringComparison.OrdinalIgnoreCase));
            return siteName ?? packageName;
        }

        public static IResultObject GetTaskSequenceOpenInEditor(WqlConnectionManager connection, TaskSequenceEditorDialog editor, TaskSequenceEditorNode node, out IResultObject taskSequencePackage)
        {
            taskSequencePackage = editor?.TaskSequencePackage;
            return editor?.TaskSequence;
        }

        /// <summary>
        /// The task sequence's steps of the class, those inside groups too.
        /// </summary>
        public static IResultObject GetTaskStep(ConnectionManagerBase connection, IResultObject taskSequence, string stepClass, string stepType)
        {
            XmlNodeList steps = ((ResultObject)taskSequence).Element.SelectNodes(".//" + stepClass);
            return new ResultObject(steps.Cast<XmlElement>().ToArray());
        }

        public static bool IsValidDomainUserName(string userName)
        {
            string[] parts = userName.Split('\\');
            return parts.Length == 2 && parts[0].Length > 0 && parts[1].Length > 0;
        }
    }
}

namespace Microsoft.ConfigurationManagement.IntegrationDevelopmentKit.CustomReboot
{
    public class CustomRebootUtils
    {
        /// <summary>
        /// Adds to the step's condition the expression: variable operator value. Returns the condition.
        /// </summary>
        public IResultObject AddVariableCondition(ConnectionManagerBase connection, IResultObject step, string variable, string value, string conditionOperator)
        {
            XmlElement stepElement = (step as ResultObject)?.Element;
            if (stepElement == null)
            {
                return null;
            }
            XmlElement condition = stepElement["Condition"] ?? (XmlElement)stepElement.AppendChild(stepElement.OwnerDocument.CreateElement("Condition"));
            XmlElement expression = (XmlElement)condition.AppendChild(stepElement.OwnerDocument.CreateElement("SMS_TaskSequence_VariableConditionExpression"));
            expression.SetAttribute("Variable", variable);
            expression.SetAttribute("Operator", conditionOperator);
            expression.SetAttribute("Value", value);
            return new ResultObject(condition);
        }
    }
}
