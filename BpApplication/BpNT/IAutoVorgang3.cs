/*
 * Embedded COM interop view of a dispatch interface, matched to the real type by its GUID; it
 * redeclares IAutoVorgang2 members with new so callers can reach them through this type.
 */
using System;
using System.Runtime.InteropServices;

namespace BpNT
{
    [Guid("02BE8F3A-121F-4095-8AB4-D0612439406B")]
    [TypeIdentifier]
    [ComImport]
    public interface IAutoVorgang3 : IAutoVorgang2
    {
        [DispId(3)]
        new void Post();

        [DispId(4)]
        new void Cancel();

        [DispId(6)]
        new void Edit([In] [MarshalAs(UnmanagedType.BStr)] string BelegNr);

        [DispId(402)]
        new bool Stornieren([In] bool Archiv, [In] bool Gutschrift, [In] int GutschriftArt);

        [DispId(403)]
        [return: MarshalAs(UnmanagedType.BStr)]
        new string PossibleStorno();
    }
}
