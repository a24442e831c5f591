/*
 * Orders NextField objects by FieldName, using the culture-sensitive String.CompareTo.
 */
using System;
using System.Collections.Generic;

namespace WorkflowData
{
    /// <summary>
    /// Compared NextField defintioen
    /// </summary>
    public class NextFieldComparer : IComparer<NextField>
    {
        public int Compare(NextField x, NextField y)
        {
            return x.FieldName.CompareTo(y.FieldName);
        }
    }
}
