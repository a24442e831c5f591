using System.Drawing;

namespace BraroTro.Properties
{
    /// <summary>
    /// Bilder für die Einträge des Ereignisprotokolls (BpInterfaceEventLog.Picture), aus den Symbolen des Systems
    /// </summary>
    internal static class Resources
    {
        internal static Image Error => SystemIcons.Error.ToBitmap();

        internal static Image WarningHS => SystemIcons.Warning.ToBitmap();

        internal static Image Information => SystemIcons.Information.ToBitmap();
    }
}
