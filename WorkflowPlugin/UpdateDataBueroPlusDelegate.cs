/*
 * Callback signature: takes a table name, an int Id and FieldValuePair array, returns an int.
 */
namespace WorkflowPlugin
{
    public delegate int UpdateDataBueroPlusDelegate(string TableName, int Id, FieldValuePair[] Values);
}
