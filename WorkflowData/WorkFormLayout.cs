/*
 * Holds a named, serializable form layout: a size plus a list of layout entries.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace WorkflowData {
    [Serializable]
    public class WorkFormLayout : BaseData {
        public string Name { get; set; }
        public Size LayoutSize { get; set; }
        public List<WorkFormLayoutData> LayoutData { get; set; }

        /// <summary>
        /// Every property is set, so a new layout never starts with a null list or name.
        /// </summary>
        public WorkFormLayout() {
            LayoutData = new List<WorkFormLayoutData>();
            Name = string.Empty;
            LayoutSize = new Size(0, 0);
        }

        /// <summary>
        /// Runs the default constructor first, so the list exists before Name is replaced.
        /// </summary>
        public WorkFormLayout(string name) : this() { Name = name; }
    }
}
