/*
 * Orders NextTable objects by TableName, using the culture-sensitive String.CompareTo;
 * NextTableList uses it to sort loaded tables.
 */
using System;
using System.Collections.Generic;

namespace WorkflowData
{
    /// <summary>
    /// Compared NextTables defintioen
    /// </summary>
    public class NextTableComparer : IComparer<NextTable>
    {
        public int Compare(NextTable x, NextTable y)
        {
            return x.TableName.CompareTo(y.TableName);
        }
    }
}
