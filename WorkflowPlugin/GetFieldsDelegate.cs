/*
 * Callback signature: takes a table name and returns a string array.
 */
namespace WorkflowPlugin
{
    public delegate string[] GetFieldsDelegate(string TableName);
}
