/*
 * Records one file that uses a placeholder together with the description or conflict warning it
 * contributed; SourceInfo joins the two as two lines.
 */
using System;

namespace WorkflowData
{
    [Serializable()]
    public class PlaceholderSource
    {
        public string Filename { get; set; }
        public string Description { get; set; }

        public string SourceInfo
        {
            get
            {
                return string.Format("{0}:\r\n{1}", Filename, Description);
            }
        }

        public PlaceholderSource()
        {}

        public PlaceholderSource(string Filename, string Description)
        {
            this.Filename = Filename;
            this.Description = Description;
        }
    }
}
