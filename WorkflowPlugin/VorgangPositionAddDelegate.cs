/*
 * Callback signature: takes Verbindung, BelegNr, ArtikelNr, a decimal Menge and Einheit, returns a
 * bool.
 */
using System;

namespace WorkflowPlugin
{
    public delegate Boolean VorgangPositionAddDelegate(string Verbindung, string BelegNr, string ArtikelNr, decimal Menge, string Einheit);
}
