/*
 * COM enum whose four members take the implicit values 0 to 3, which must match the numbers the
 * COM side uses.
 */
using System.Runtime.InteropServices;

namespace BpNT
{
    [Guid("C8BEEB49-856B-45C5-BBCD-35327060BCB8")]
    [TypeIdentifier("c74fb8f0-a6ef-11d2-b95e-004005232b30", "BpNT.LieferMengeSchluessel")]
    public enum LieferMengeSchluessel
    {
        lmsNBeachten,
        lmsBeachtenNAendern,
        lmsBeachtenBerechnen,
        lmsBeachtenBeiNullBerechnen,
    }
}
