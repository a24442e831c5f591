using System.Collections.Generic;

namespace WorkflowData {
    /// <summary>
    /// Comparer for sorting the list of WFDataGridViewColumn by Position
    /// </summary>
    public class WFDataGridViewColumnPositionComparer : IComparer<WFDataGridViewColumn> {
        /// <summary>
        /// Sorts ascending by Position; a null column throws, and equal positions compare as 0.
        /// </summary>
        public int Compare(WFDataGridViewColumn x, WFDataGridViewColumn y) {
            return x.Position.CompareTo(y.Position);
        }
    }
}
