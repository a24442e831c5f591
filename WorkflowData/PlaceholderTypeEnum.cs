/*
 * Lists placeholder kinds: a data field or a fixed value.
 */
namespace WorkflowData {
    public enum PlaceholderTypeEnum {
        Field = 0,
        FixedValue
    }
}
