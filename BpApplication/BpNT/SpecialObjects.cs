/*
 * COM enum of 21 members numbered implicitly from soLager at 0 to soProjekte at 20; inserting or
 * reordering a member shifts every later value and breaks agreement with the COM side.
 */
using System.Runtime.InteropServices;

namespace BpNT
{
    [Guid("40BEE30A-1D08-4C8C-B221-555D5624A814")]
    [TypeIdentifier("c74fb8f0-a6ef-11d2-b95e-004005232b30", "BpNT.SpecialObjects")]
    public enum SpecialObjects
    {
        soLager,
        soVorgang,
        soDokumente,
        soKontenAnalyse,
        soAppObject,
        soWandeln,
        soDoublette,
        soEvents,
        soNachricht,
        soVariablen,
        soDrucken,
        soBanking,
        soBuchungen,
        soEBilanz,
        soOffenePosten,
        soZahlungsverkehr,
        soAusgabeVerzeichnis,
        soTableDefinition,
        soAdrSpezPr,
        soModificationMonitor,
        soProjekte,
    }
}
