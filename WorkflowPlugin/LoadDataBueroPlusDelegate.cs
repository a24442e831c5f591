/*
 * Callback signature: takes a table name, FilterCriteria and field names, returns an XmlDocument.
 */
using System.Xml;

namespace WorkflowPlugin
{
    public delegate XmlDocument LoadDataBueroPlusDelegate(string TableName, FilterCriteria Filter, string[] Fields);
}
