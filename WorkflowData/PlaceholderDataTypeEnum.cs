/*
 * Lists placeholder data types; String is zero, Unknown is the last value.
 */
using System;

namespace WorkflowData {
    public enum PlaceholderDataTypeEnum {
        String = 0,
        Integer,
        Decimal,
        Date,
        Boolean,
        Unknown
    }
}
