using System.Drawing;

namespace WorkflowCommon.Properties {
    /// <summary>
    /// Bilder der Einstellungsseiten und des Dienst Monitors (leere Platzhalterbilder, die Originalbilder sind nicht vorhanden)
    /// </summary>
    internal static class Resources {
        internal static Bitmap tbBearbeiten => new Bitmap(16, 16);
        internal static Bitmap tbLoeschen => new Bitmap(16, 16);
        internal static Bitmap tbTabelleLaden => new Bitmap(16, 16);
        internal static Bitmap tbEinstellungen => new Bitmap(16, 16);
        internal static Bitmap tbRefresh => new Bitmap(16, 16);
        internal static Bitmap tbOk => new Bitmap(16, 16);
        internal static Bitmap tbAbbruch => new Bitmap(16, 16);
        internal static Bitmap tbStart => new Bitmap(16, 16);
        internal static Bitmap Status_Aborded => new Bitmap(16, 16);
        internal static Bitmap Status_InThreadList => new Bitmap(16, 16);
        internal static Bitmap detail_show => new Bitmap(16, 16);
        internal static Bitmap detail_hide => new Bitmap(16, 16);
        internal static Bitmap Settings_24 => new Bitmap(24, 24);
    }
}

namespace WorkflowEngineNS.Properties {
    /// <summary>
    /// Text für frmLicense (Support-Hinweis bei fehlgeschlagener Registrierung)
    /// </summary>
    internal static class Resources {
        internal static string SupportInfo => "RenleTra";
    }
}
