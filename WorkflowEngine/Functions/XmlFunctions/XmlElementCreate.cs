/*
 * Engine function that builds an XML element from a string, or an empty <Root /> element when
 * called without an argument.
 */
using System;
using System.Xml;
using WorkflowData;
using BraroTro;

namespace WorkflowEngineNS.Functions.XmlFunctions
{
    public class XmlElementCreate : BaseFunction, IWorkflowFunction
    {
        public string Description { get { return "Erstellt ein neues XML Element aufgrund eines XML Strings"; } }
        public string FunctionName { get { return "XmlElementCreate"; } }
        public string[] Overloads { get { return new string[] { "XmlElementCreate()", "XmlElementCreate(XmlString)" }; } }
        public VarType ReturnType { get { return VarType.XmlElement; } }
        public DateTime ValidDate { get { return DateTime.MinValue; } }

        public XmlElementCreate()
        {
            SetMinMaxParameterCount(0, 1);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // Bare or unclosed text is completed into a tag, e.g. "Item" becomes "<Item" and then
            // "<Item/>"; invalid characters are removed before parsing.
            string xml = Parameter.Length == 0 ? "<Root />" : GetString(Parameter[0]).Trim();
            if (!xml.StartsWith("<")) xml = "<" + xml;
            if (!xml.EndsWith("/>") && !xml.EndsWith(">")) xml += "/>";
            xml = Utility.XmlRemoveInvalidCharacters(xml);
            XmlDocument doc = new XmlDocument();
            // No resolver is set, so external references in the XML are not resolved. Malformed
            // XML makes LoadXml throw to the caller.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }
    }
}
