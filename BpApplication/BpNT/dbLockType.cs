/*
 * COM enum with dbLockNone explicitly 0, then dbLockWrite 1 and dbLockRead 2.
 */
using System.Runtime.InteropServices;

namespace BpNT
{
    [Guid("C1E7C104-A65C-4663-BFCC-806D51567779")]
    [TypeIdentifier("c74fb8f0-a6ef-11d2-b95e-004005232b30", "BpNT.dbLockType")]
    public enum dbLockType
    {
        dbLockNone = 0,
        dbLockWrite,
        dbLockRead,
    }
}
