/*
 * Extends IAutoVorgang7 and redeclares inherited members, including two read-only object
 * properties and one read-write flag. Each accessor carries the same dispatch id as its property,
 * so a late-bound get and set resolve to one entry.
 */
using System.Runtime.InteropServices;

namespace BpNT
{
    [Guid("C8B909CB-EA86-4FDB-9A0A-5ED16371FD0C")]
    [TypeIdentifier]
    [ComImport]
    public interface IAutoVorgang8 : IAutoVorgang7
    {
        [DispId(1)]
        new void Append([In] int VorgangsArt, [In] [MarshalAs(UnmanagedType.BStr)] string AdressNr);

        [DispId(3)]
        new void Post();

        [DispId(4)]
        new void Cancel();

        /// <summary>
        /// Marshalled as an interface pointer, so the caller gets a runtime wrapper around the COM
        /// object.
        /// </summary>
        [DispId(5)]
        new AutoDataSet DataSet
        {
            [DispId(5)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(6)]
        new void Edit([In] [MarshalAs(UnmanagedType.BStr)] string BelegNr);

        [DispId(7)]
        new AutoVorgangPositionen Positionen
        {
            [DispId(7)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(504)]
        new void CalculatePreis();

        [DispId(601)]
        new void CalculateFracht();

        /// <summary>
        /// Read-write bool; the In attribute on the setter's value marks it as passed to COM only.
        /// </summary>
        [DispId(901)]
        new bool DoCalculateOnPost
        {
            [DispId(901)]
            get;
            [DispId(901)]
            [param: In]
            set;
        }
    }
}
