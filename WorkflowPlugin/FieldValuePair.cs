/*
 * Pairs a field name with an untyped value; the parameterless constructor leaves the name empty
 * and the value null.
 */
namespace WorkflowPlugin
{
    public class FieldValuePair
    {
        public string FieldName { get; set; }

        public object Value { get; set; }

        public FieldValuePair()
        {
            FieldName = string.Empty;
        }

        public FieldValuePair(string FieldName, object Value)
        {
            this.FieldName = FieldName;
            this.Value = Value;
        }
    }
}
