using System;
using System.Drawing;

namespace WorkflowData {
    /// <summary>
    /// Position, Grösse, Text und Schrift eines Controls in einem Layout der WorkForm
    /// </summary>
    [Serializable]
    public class WorkFormLayoutData : BaseData {
        public Guid IdControl { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public string Text { get; set; }
        public string Font { get; set; }

        public WorkFormLayoutData() {
            Text = string.Empty;
            Font = string.Empty;
        }
    }
}
