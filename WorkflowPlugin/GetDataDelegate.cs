/*
 * Callback signature: takes a data object name and field names, returns an XmlDocument.
 */
using System.Xml;

namespace WorkflowPlugin
{
    public delegate XmlDocument GetDataDelegate(string DataObjectName, string[] Fields);
}
