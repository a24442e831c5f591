/*
 * COM enum with three members numbered 0 to 2, matched across assemblies by its TypeIdentifier
 * scope and name.
 */
using System.Runtime.InteropServices;

namespace BpNT
{
    [Guid("6297315D-9337-404A-A66D-F122C3FD1E61")]
    [TypeIdentifier("c74fb8f0-a6ef-11d2-b95e-004005232b30", "BpNT.PropPropertys")]
    public enum PropPropertys
    {
        propArbeitsdatum,
        propWirtschaftsjahr,
        propPeriode,
    }
}
