using System.Drawing;

namespace WorkflowData.Properties {
    /// <summary>
    /// Bilder für die Konflikt-Anzeige der Platzhalter (Placeholder.ConflictImage)
    /// </summary>
    internal static class Resources {
        internal static Image Warning2 => SystemIcons.Warning.ToBitmap();

        internal static Image Empty => new Bitmap(16, 16);
    }
}
