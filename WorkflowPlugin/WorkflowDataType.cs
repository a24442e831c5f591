/*
 * Value kinds a function plugin reports through ReturnType, ranging from scalars to XML and
 * pictures.
 */
using System;

namespace WorkflowPlugin
{
    public enum WorkflowDataType
    {
        String,
        Integer,
        Decimal,
        Date,
        Boolean,
        Array,
        XmlElement,
        XmlElementList,
        Picture
    }
}
