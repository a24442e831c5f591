/*
 * COM interop interface extending IAutoVorgang6, redeclaring Post, Edit and Buchen with the
 * dispatch ids that late-bound calls use.
 */
using System.Runtime.InteropServices;

namespace BpNT
{
    [Guid("99F15304-480C-4407-ACCB-8F2D84BBF04F")]
    [TypeIdentifier]
    [ComImport]
    public interface IAutoVorgang7 : IAutoVorgang6
    {
        [DispId(3)]
        new void Post();

        [DispId(6)]
        new void Edit([In] [MarshalAs(UnmanagedType.BStr)] string BelegNr);

        [DispId(401)]
        new bool Buchen();
    }
}
