/*
 * Same parameters as VorgangPositionAddDelegate plus a trailing XmlData string, returning a bool.
 */
namespace WorkflowPlugin
{
    public delegate bool VorgangPositionAddDelegate2(string Verbindung, string BelegNr, string ArtikelNr, decimal Menge, string Einheit, string XmlData);
}
