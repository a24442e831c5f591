using System;

namespace WorkflowData
{
    public class SoftwareRelease
    {
        /// <summary>
        /// Programmversion
        /// </summary>
        public Version ProgramVersion { get; set; }
        /// <summary>
        /// Beschreibung der Programmversion
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Veröffentlichungsdatum der Version
        /// </summary>
        public DateTime VersionDate { get; set; }
        /// <summary>
        /// Link zu den Releasenotes in OPAL
        /// </summary>
        public string ReleaseNoteLink { get; set; }
        /// <summary>
        /// Versionsnummer als string
        /// </summary>
        public string VersionNumber
        {
            get
            {
                // Throws NullReferenceException while ProgramVersion is null.
                return ProgramVersion.ToString();
            }
            set
            {
                // Needs two to four numeric parts: "1.2" parses, "1" throws.
                ProgramVersion = Version.Parse(value);
            }
        }

        public SoftwareRelease()
        {
        }

        public SoftwareRelease(string ProgramVersion, string Description, DateTime ReleaseDate, string ReleaseNotes)
        {
            // Same parsing rule as VersionNumber, so a malformed version string makes the
            // constructor throw.
            this.ProgramVersion = new Version(ProgramVersion);
            this.Description = Description;
            this.VersionDate = ReleaseDate;
            this.ReleaseNoteLink = ReleaseNotes;
        }
    }
}
