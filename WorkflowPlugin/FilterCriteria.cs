/*
 * Holds an index name plus exactly four field/value slots for filtering. Each constructor overload
 * chains to the one with one pair fewer and then fills the next slot, so slots past the last pair
 * given keep an empty name and a null value. IndexName stays null when the parameterless
 * constructor is used alone.
 */
namespace WorkflowPlugin
{
    public class FilterCriteria
    {
        public string IndexName { get; set; }
        /// <summary>
        /// The private setter stops the array from being swapped from outside, but its elements and
        /// their fields stay writable.
        /// </summary>
        public FieldValuePair[] FieldValues { get; private set; }

        public FilterCriteria()
        {
            // All four slots are created up front so the chained constructors can write into them
            // by index; an unused slot is marked only by its empty FieldName.
            FieldValues = new FieldValuePair[4] { new FieldValuePair(string.Empty, null), new FieldValuePair(string.Empty, null), new FieldValuePair(string.Empty, null), new FieldValuePair(string.Empty, null) };
        }

        public FilterCriteria(string IndexName, string Field1, object Value1)
            : this()
        {
            this.IndexName = IndexName;
            this.FieldValues[0].FieldName = Field1;
            this.FieldValues[0].Value = Value1;
        }

        public FilterCriteria(string IndexName, string Field1, object Value1, string Field2, object Value2)
            : this(IndexName, Field1, Value1)
        {
            this.FieldValues[1].FieldName = Field2;
            this.FieldValues[1].Value = Value2;
        }

        public FilterCriteria(string IndexName, string Field1, object Value1, string Field2, object Value2, string Field3, object Value3)
            : this(IndexName, Field1, Value1, Field2, Value2)
        {
            this.FieldValues[2].FieldName = Field3;
            this.FieldValues[2].Value = Value3;
        }

        /// <summary>
        /// Example: this overload runs the parameterless constructor, then fills slots 0, 1, 2 and
        /// 3 in that order through the chain.
        /// </summary>
        public FilterCriteria(string IndexName, string Field1, object Value1, string Field2, object Value2, string Field3, object Value3, string Field4, object Value4)
            : this(IndexName, Field1, Value1, Field2, Value2, Field3, Value3)
        {
            this.FieldValues[3].FieldName = Field4;
            this.FieldValues[3].Value = Value4;
        }
    }
}
