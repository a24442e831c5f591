/*
 * Lists the value types that workflow variables and function results can take.
 */
namespace WorkflowEngineNS
{
	public enum VarType
	{
		String,
		Integer,
		Decimal,
		Date,
		Boolean,
		Array,
		Dictionary,
		XmlElement,
		XmlElementList,
		Picture,
		OleDbDataClass,
		DataTable,
		Unknown
	}
}
