/*
 * Holds one index definition: its name, an info text and the fields it covers. The field list
 * starts empty instead of null. ToString shows "name - info" for display in lists.
 */
using System.Collections.Generic;

namespace WorkflowData
{
    /// <summary>
    /// Enthï¿½lt die Indexdefinitionen
    /// </summary>
    public class NextIndex
    {
        public string IndexName { get; set; }
        public string IndexInfo { get; set; }
        public List<NextField> IndexFields { get; set; }

        public string IndexNameAndInfo
        {
            get
            {
                return this.IndexName + " - " + this.IndexInfo;
            }
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public NextIndex()
        {
            this.IndexFields = new List<NextField>(10);
        }

        /// <summary>
        /// Repräsentation der Datenklasse
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.IndexNameAndInfo;
        }
    }
}
