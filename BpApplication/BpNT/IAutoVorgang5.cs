/*
 * COM interop interface extending IAutoVorgang4; Post and Edit keep dispatch ids 3 and 6, as in
 * IAutoVorgang3, so late-bound calls still reach the same entries.
 */
using System.Runtime.InteropServices;

namespace BpNT
{
    [Guid("011E4594-49E0-443C-962F-352323404AE9")]
    [TypeIdentifier]
    [ComImport]
    public interface IAutoVorgang5 : IAutoVorgang4
    {
        [DispId(3)]
        new void Post();

        [DispId(6)]
        new void Edit([In] [MarshalAs(UnmanagedType.BStr)] string BelegNr);

        /// <summary>
        /// The four Calculate methods take no arguments, return nothing and use ids 501 to 504.
        /// </summary>
        [DispId(501)]
        new void CalculateRabatt();

        [DispId(502)]
        new void CalculateSteuer();

        [DispId(503)]
        new void CalculateWaehrung();

        [DispId(504)]
        new void CalculatePreis();
    }
}
