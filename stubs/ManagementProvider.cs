// Stand-in for the SMS Provider on the Configuration Manager site server (ConnectionManagerBase,
// WqlConnectionManager, IResultObject). The site's objects are kept in one XML file: each object is an element
// named after its WMI class, its properties are the element's attributes, and an embedded object (a package's
// Sequence, a step's Condition) is a child element named after the property.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Microsoft.ConfigurationManagement.ManagementProvider
{
    public interface IResultObject : IEnumerable
    {
        IResultObject this[string propertyName] { get; }
        string StringValue { get; set; }
        int IntegerValue { get; set; }
    }

    public abstract class ConnectionManagerBase
    {
    }

    /// <summary>
    /// An object of the site, one of its properties, or a list of objects to foreach over.
    /// </summary>
    public class ResultObject : IResultObject
    {
        private readonly XmlElement[] objects;
        private readonly string propertyName;

        public ResultObject(params XmlElement[] objects) : this(objects, null)
        {
        }

        private ResultObject(XmlElement[] objects, string propertyName)
        {
            this.objects = objects;
            this.propertyName = propertyName;
        }

        public XmlElement Element
        {
            get { return objects[0]; }
        }

        public IResultObject this[string propertyName]
        {
            get { return new ResultObject(objects, propertyName); }
        }

        public string StringValue
        {
            get { return Element[propertyName]?.OuterXml ?? Element.GetAttribute(propertyName); }
            set { Element.SetAttribute(propertyName, value); }
        }

        public int IntegerValue
        {
            get { return int.Parse(StringValue); }
            set { StringValue = value.ToString(); }
        }

        public IEnumerator GetEnumerator()
        {
            return objects.Select(o => new ResultObject(o)).GetEnumerator();
        }
    }
}

namespace Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine
{
    public class WqlConnectionManager : ConnectionManagerBase
    {
        private readonly XmlDocument site = new XmlDocument();
        private string siteFile;

        public void Connect(string siteFile)
        {
            this.siteFile = siteFile;
            site.Load(siteFile);
        }

        public void Save()
        {
            site.Save(siteFile);
        }

        public IEnumerable<XmlElement> GetInstances(string className)
        {
            return site.DocumentElement.ChildNodes.OfType<XmlElement>().Where(o => o.Name == className);
        }

        public IResultObject GetInstance(string className, string propertyName, string value)
        {
            XmlElement found = GetInstances(className).FirstOrDefault(o => o.GetAttribute(propertyName) == value);
            return found == null ? null : new ResultObject(found);
        }
    }
}
